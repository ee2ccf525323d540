// Stand-in for the Unity engine's audio: nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Host API: a silent clip with a name.
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
