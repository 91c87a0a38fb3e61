// Stand-in for Unity's WebCamDevice, WebCamTexture and WWW: one webcam "Camera" giving a blank texture; WWW reads local files at once.
using System;
using System.IO;

namespace UnityEngine {
	public struct WebCamDevice {
		public WebCamDevice(string name) { this.name = name; }

		public string name { get; }
	}

	public class WebCamTexture : Texture {
		public static WebCamDevice[] devices => new[] { new WebCamDevice("Camera") };

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) {
			width = requestedWidth;
			height = requestedHeight;
		}

		public bool isPlaying { get; private set; }
		public int videoRotationAngle => 0;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class WWW {
		public WWW(string url) {
			string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}

		public byte[] bytes { get; }
		public bool isDone => true;
	}
}
