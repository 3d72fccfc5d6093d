/*
 * Loads the clip by its Resources path on every call and plays it as a one-shot on the channel's
 * source. Because PlayOneShot does not stop earlier clips, sounds on one channel overlap instead
 * of cutting each other off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorroMex.Sound
{
    /// <summary>
    /// Plays clips from Resources, one AudioSource per channel, all on one object that is made
    /// again if it was destroyed.
    /// </summary>
    public class FmAudioPlayer
    {
        /// <summary>
        /// Unity's == makes a destroyed object compare equal to null, and GetSource uses this to
        /// notice that the player is gone.
        /// </summary>
        private static GameObject player;
        private static readonly Dictionary<EFmAudioChannel, AudioSource> sources = new Dictionary<EFmAudioChannel, AudioSource>();

        public static void Play(EFmAudioChannel channel, string clipName)
        {
            Play(channel, clipName, 1f);
        }

        public static void Play(EFmAudioChannel channel, string clipName, float volume)
        {
            var clip = Resources.Load<AudioClip>(clipName);
            // A missing clip only logs a warning, and nothing plays.
            if (clip == null)
            {
                Debug.LogWarning(string.Format("FmAudioPlayer: Sound '{0}' wurde nicht gefunden", clipName));
                return;
            }
            GetSource(channel).PlayOneShot(clip, volume);
        }

        private static AudioSource GetSource(EFmAudioChannel channel)
        {
            if (player == null)
            {
                player = new GameObject("FmAudioPlayer");
                // The cached sources belonged to the destroyed object, so they are dropped before
                // new ones are added.
                sources.Clear();
            }

            AudioSource source;
            if (!sources.TryGetValue(channel, out source))
            {
                source = player.AddComponent<AudioSource>();
                sources[channel] = source;
            }
            return source;
        }
    }
}
