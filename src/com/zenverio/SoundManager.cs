/*
 * Static helpers that play clips loaded by key from Resources on a caller-supplied AudioSource,
 * keeping loaded clips in a shared dictionary unless told not to. Each successful play overwrites
 * the source's clip, pitch, volume and loop settings and returns the clip length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.zenverio
{

    public class SoundManager
    {

        private SoundManager(){

        }

        /// <summary>
        /// A coroutine the caller must run with StartCoroutine; changePitch is passed on as
        /// playSound's randomPitch.
        /// </summary>
        public static IEnumerator playSoundDelayed(float delay, string key, AudioSource audioSource, bool changePitch = true, bool loop = false, float volume = 1f, bool cache = true)
        {
            yield return new WaitForSeconds(delay);
            playSound(key, audioSource, changePitch, loop, volume, cache);
        }

        /// <summary>
        /// Shared for the app's lifetime; with cache on, a key whose load failed is stored as null
        /// and later calls for it play nothing.
        /// </summary>
        static Dictionary<string, AudioClip> Sounds = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Fixed-pitch overload with no loop, full volume and caching.
        /// </summary>
        public static float playSound(string key, AudioSource audioSource, float pitch){
            return playSound(key, audioSource, false, false, 1f, true, pitch);
        }

        public static float playSound(string key, AudioSource audioSource, bool randomPitch = true, bool loop = false, float volume = 1f, bool cache = true, float pitch = 1)
        {
            AudioClip s;
            if (Sounds.ContainsKey(key) == false) {
                AudioClip _s = Resources.Load<AudioClip>(key);
                if (cache) {
                    Sounds.Add(key, _s);
                }

                s = _s;
            } else {
                s = Sounds[key];
            }

            if (s != null) {
                // Random pitch spans 0.7 to 1.2; the pitch argument applies only when randomPitch
                // is false.
                if (randomPitch) {
                    audioSource.pitch = UnityEngine.Random.Range(0.7f, 1.2f);
                } else {
                    audioSource.pitch = pitch;
                }

                audioSource.clip = s;
                audioSource.Play();
                audioSource.volume = volume;
                audioSource.loop = loop;
                // Clip length in seconds; 0 is returned when no clip was found.
                return s.length;
            }
            return 0;
        }

        public static void stopSound(AudioSource audioSource){
            audioSource.Stop();
        }

        public static float playMusic(string key, AudioSource audioSource, float volume){
            // Music is read from the music/ folder, loops and is not cached.
            return playSound("music/" + key, audioSource, false, true, volume, false);
        }

        /// <summary>
        /// Raises pitch by incAmount every 0.3 seconds until the source stops playing; a looping
        /// source keeps rising until stopped.
        /// </summary>
        public static IEnumerator changePitchUp(AudioSource audioSource, float incAmount){
            while (audioSource.isPlaying){
                audioSource.pitch += incAmount;
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
}
