// Stand-in for Unity's AudioClip, AudioBehaviour and AudioSource: sound plays nothing; a source counts as playing for the clip's length of game time.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; }
	}

	public class AudioBehaviour : Behaviour { }

	public class AudioSource : AudioBehaviour {
		private bool playing;
		private float startTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public float minDistance { get; set; } = 1;
		public float maxDistance { get; set; } = 500;

		public bool isPlaying {
			get {
				if (!playing) return false;
				float elapsed = Time.time - startTime;
				return loop || elapsed <= 0 || elapsed < (clip != null ? clip.length : 0);
			}
		}

		public void Play() {
			playing = true;
			startTime = Time.time;
		}

		public void Stop() => playing = false;
	}
}
