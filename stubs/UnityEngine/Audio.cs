// Stand-in for the Unity engine's audio: nothing is heard; an AudioSource keeps the last clip it played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Host API: a silent clip with a name.
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        // Host API: the clip played last, if any.
        public AudioClip LastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip) => LastPlayed = clip;
    }
}
