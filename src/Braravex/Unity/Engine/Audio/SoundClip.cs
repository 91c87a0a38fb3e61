/*
 * Wraps an AudioClip, given directly or loaded from Resources under Sounds/, with a volume, an
 * optional pitch range and a completion event that AudioController raises when it stops the clip.
 */
using System;
using UnityEngine;

namespace Braravex.Unity.Engine.Audio
{
    public class SoundClip {
        public event Action OnClipCompleted;

        const string PATH = "Sounds/";

        private float volume;
        private AudioClip clip;
        private floatRange pitchRange;
        private bool definesPitch;
        private bool doLoop;
        const float DEFAULT_VOLUME = 1f;

        public SoundClip(AudioClip audioClip) {
            this.clip = audioClip;
            this.volume = DEFAULT_VOLUME;
            this.pitchRange = new floatRange(1f, 1f);
        }

        public SoundClip(string resourceName) {
            // Resources.Load returns null when no AudioClip exists at the path; the clip then
            // stays null and only an error is logged.
            this.clip = UnityEngine.Resources.Load<AudioClip>(PATH + resourceName);
            this.volume = DEFAULT_VOLUME;
            this.pitchRange = new floatRange(1f, 1f);
            if (this.clip == null) {
                Debug.LogError("ERROR: no sound found at path " + PATH + resourceName + ", please make sure it exists!");
            }
        }

        public SoundClip(string resourceName, float volume) : this(resourceName) {
            this.volume = volume;
        }

		/// <summary>
		/// Only this constructor sets definesPitch, so AudioController applies Pitch only for clips
		/// built with a range.
		/// </summary>
		public SoundClip(string resourceName, floatRange pitchRange) : this(resourceName) {
			this.pitchRange = pitchRange;
            definesPitch = true;
		}

        public float Volume {
			get {
				return volume;
			}
        }

        public AudioClip Clip {
            get {
                return clip;
            }
        }

        /// <summary>
        /// Calls GetRandom on every read instead of storing a value, so each play that reads it
        /// gets its own evaluation.
        /// </summary>
        public float Pitch {
            get {
                return pitchRange.GetRandom();
             }
        }

        public bool DefinesPitch {
            get {
                return definesPitch;
            }
        }

        public bool DoLoop {
            get {
                return doLoop;
            }
        }

        public void InvokeOnClipComplete() {
            if (OnClipCompleted != null) {
                OnClipCompleted();
            }
        }

        public override string ToString()
        {
            return "Sound: " + clip.ToString();
        }
    }
}
