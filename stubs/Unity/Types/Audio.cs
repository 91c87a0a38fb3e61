// Stand-in for Unity's AudioClip, AudioBehaviour and AudioSource: sound plays nothing. As in Unity, a source starts its clip with the frame after Play
// (the stand-in's frames keep their length) and counts as playing from Play until the clip's length, at its pitch (length / |pitch|), of game time has run from that start.
namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; set; }
	}

	public class AudioBehaviour : Behaviour { }

	public class AudioSource : AudioBehaviour {
		private bool playing;
		private int startFrame;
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
				return loop || Time.frameCount <= startFrame || Time.time - startTime < (clip != null ? clip.length / Mathf.Abs(pitch) : 0);
			}
		}

		public void Play() {
			playing = true;
			startFrame = Time.frameCount;
			startTime = Time.time + Time.deltaTime;
		}

		public void Stop() => playing = false;
	}
}
