/*
 * Plays a named sound once through a single AudioSource, which is created on a new GameObject the
 * first time it is needed and reused afterwards. The clip is loaded from Resources by enum name on
 * each call.
 */
using Game.Enums;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Проигрывает звуки игры без позиции в пространстве
    /// </summary>
    public static class SoundController
    {
        private static AudioSource audioSource;

        public static void Play2D(SoundName soundName)
        {
            if (audioSource == null)
                audioSource = new GameObject("SoundController").AddComponent<AudioSource>();

            audioSource.PlayOneShot(Resources.Load<AudioClip>(soundName.ToString()));
        }
    }
}
