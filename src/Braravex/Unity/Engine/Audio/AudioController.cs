/*
 * Plays SoundClips through a pool of sixteen AudioSources kept under a persistent root object,
 * which is created on the first Play call. Every Play and PlayLooped overload funnels into
 * Play(soundClip, position, looping, pitch). That method takes the first idle source, configures
 * it from the SoundClip and, for one-shots, schedules a Stop on SlaveMB after the clip's
 * pitch-adjusted length. Stop finds sources by AudioClip, raises the SoundClip's completion event
 * and drops the source from soundClipMap, which StopAll reads to recover the SoundClip behind each
 * playing source. All state is static and shared across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Braravex.Unity.Engine.Audio
{
    public class AudioController 
    {
        private const float MASTER_VOLUME = 2;

		const int NUM_AUDIOSOURCES = 16; //should match max number of simultaneously playing sounds allowed
        static List<AudioSource> audioSources = new List<AudioSource>();
        /// <summary>
        /// Every PlayLooped call appends here, including repeats of the same clip; StopAllLooped
        /// walks this list.
        /// </summary>
        static List<SoundClip> loopingSoundClips = new List<SoundClip>();
        static Dictionary<AudioSource, SoundClip> soundClipMap = new Dictionary<AudioSource, SoundClip>();
        /// <summary>
        /// Keyed by AudioClip rather than SoundClip, so two SoundClips sharing one AudioClip share
        /// one pending stop timer.
        /// </summary>
        static Dictionary<AudioClip, Coroutine> stopClipCoroutines = new Dictionary<AudioClip, Coroutine>();


        /// <summary>
        /// Caches Camera.main's transform on first use and falls back to the origin while there is
        /// no main camera; overloads without a position pass this on.
        /// </summary>
        private static Vector3 universalPosition 
        {
            get {
                if (audioListener == null) {
                    if (Camera.main == null) {
                        return Vector3.zero;
                    }
                    audioListener = Camera.main.transform;
                }
                return audioListener.position; 
            }
        }
        static Transform audioListener;

        private static Transform root;

        private static void Initialize() {
            root = new GameObject("AudioSystem").transform;
            GameObject.DontDestroyOnLoad(root);

            for (int i = 0; i < NUM_AUDIOSOURCES; i++) {
                audioSources.Add(InstantiateAudioSource("AudioSource_" + i, root));
            }
			Debug.Log("<color=green>AudioSystem initialized!</color>");
        }

        public static void PlayLooped(SoundClip soundClip, float pitch) {
            PlayLooped(soundClip, universalPosition, pitch);
        }

        public static void PlayLooped (SoundClip soundClip) {
            PlayLooped(soundClip, universalPosition, 1);
        }

        /// <summary>
        /// Does nothing if any pool source is already playing this clip's AudioClip.
        /// </summary>
        public static void PlayLoopedOnce (SoundClip soundClip) {
            if (isPlaying(soundClip)) {
                return;
            }
            PlayLooped(soundClip, universalPosition, 1);
        }

        public static void PlayLooped(SoundClip soundClip, Transform tf, float pitch = 1) {
            PlayLooped(soundClip, tf.position, pitch);
        }

        public static void PlayLooped(SoundClip soundClip, Vector3 position, float pitch = 1) {
            loopingSoundClips.Add(soundClip);
            Play(soundClip, position, true, pitch);
        }

        public static void Play(SoundClip soundClip, float pitch) {
            Play(soundClip, universalPosition, false, pitch);
        }

        public static void Play (SoundClip soundClip) {
            Play(soundClip, universalPosition, false, 1);
        }

        public static void Play(SoundClip soundClip, Transform tf) {
            Play(soundClip, tf.position, false, 1);
        }

        public static void Play(SoundClip soundClip, Vector3 position) {
            Play(soundClip, position, false, 1);
        }

        public static void Play(SoundClip soundClip, Vector3 position, bool looping, float pitch = 1) {
            // The pool exists only after the first call reaching here, so before then isPlaying,
            // Stop and StopAll iterate an empty list.
            if (root == null) {
                Initialize();
            }
            Debug.Log("Play@AudioController" + ":" + soundClip);
            AudioSource source = GetFreeAudioSource();
            // With all sixteen sources busy, the request is dropped without error.
            if (source == null) {
                return;
            }
            // Height comes from the listener, so only the horizontal offset of the given position
            // separates source and listener.
            source.transform.position = new Vector3(position.x, universalPosition.y, position.z);
            source.clip = soundClip.Clip;
            source.loop = looping;
            source.pitch = pitch;
			// Random pitch multiplies the caller's: a pitch of 1.5 with a range of 0.9 to 1.1
			// yields 1.35 to 1.65.
			if (soundClip.DefinesPitch) {
				source.pitch *= soundClip.Pitch;
			}
			source.volume = soundClip.Volume * MASTER_VOLUME;
            if (!looping) {
                // Replaying a clip cancels its earlier timer; the delay is the clip length over
                // pitch, so a 2 s clip at pitch 2 is stopped after 1 s.
                if (stopClipCoroutines.ContainsKey(soundClip.Clip)) {
                    SlaveMB.Self.StopCoroutine(stopClipCoroutines[soundClip.Clip]);
                }
                stopClipCoroutines[soundClip.Clip] = SlaveMB.Self.StartCoroutine(StopClipCo(soundClip, soundClip.Clip.length / source.pitch));
            }
            source.Play();
            if (soundClipMap.ContainsKey(source)) {
                soundClipMap[source] = soundClip;
            } else {
                soundClipMap.Add(source, soundClip);
            }
        }

        public static void StopAllLooped () {
            foreach (SoundClip soundClip in loopingSoundClips) {
                Stop(soundClip);
            }
        }

        public static void Stop (SoundClip soundClip) {
            foreach (AudioSource source in audioSources) {
                if (source.isPlaying && source.clip == soundClip.Clip) {
                    source.Stop();
                    // Completion is raised once per source stopped, so a clip playing on three
                    // sources raises it three times.
                    soundClip.InvokeOnClipComplete();
                    soundClipMap.Remove(source);
                }
            }
        }

        public static void StopAll() {
            foreach (AudioSource source in audioSources) {
                if (source.isPlaying) {
                    SoundClip soundClip = soundClipMap[source];
                    Stop(soundClip);
                }
            }
        }

        /// <summary>
        /// Sets the volume as given, without the MASTER_VOLUME factor that Play applies, on the
        /// first source whose clip matches, whether or not it is playing.
        /// </summary>
        public static void SetVolume(SoundClip soundClip, float volume) {
            AudioSource source = GetAudioSource(soundClip);
            if (source != null) {
                source.volume = volume;
            }
        }

        public static bool isPlaying(SoundClip soundClip) {
            foreach (AudioSource source in audioSources) {
                if (source.isPlaying && source.clip == soundClip.Clip) {
                    return true;
                }
            }
            return false;
        }

        private static AudioSource GetAudioSource(SoundClip soundClip) {
            for (int i = 0; i < audioSources.Count; i++) {
                AudioSource source = audioSources[i];
                if (source.clip == soundClip.Clip) {
                    return source;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the lowest-index idle source, or null when all sixteen are playing.
        /// </summary>
        static AudioSource GetFreeAudioSource() {
            for (int i = 0; i < audioSources.Count; i++) {
                AudioSource source = audioSources[i];
                if (!source.isPlaying) {
                    return source;
                }
            }
            return null;
        }

        private static IEnumerator StopClipCo(SoundClip soundClip, float delay) {
            yield return new WaitForSeconds(delay);
			Stop(soundClip);
        }

        static AudioSource InstantiateAudioSource(string label, Transform parent) {
            GameObject sourceGO = new GameObject(label);
            GameObject.DontDestroyOnLoad(sourceGO);
            sourceGO.transform.parent = parent;
            AudioSource source = sourceGO.AddComponent<AudioSource>();
            source.minDistance = 15;
            source.maxDistance = 25; 
            return source;
        }

    }
}
