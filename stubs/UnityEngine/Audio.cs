// Stand-in for the Unity engine's audio and Resources: nothing is heard; the game's sounds are silent clips.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public static class Resources
    {
        // The assets are not here: an audio clip asked for is a silent one with the asked name.
        public static T Load<T>(string path) where T : Object => new AudioClip { name = path } as T;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
