// Stand-in for Unity's WebCamDevice, WebCamTexture and WWW: one webcam "Camera" giving a blank texture; WWW reads local files at once and names a missing one in error.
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

	public class WWW : IDisposable {
		public WWW(string url) {
			string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			bool found = File.Exists(path);
			bytes = found ? File.ReadAllBytes(path) : new byte[0];
			error = found ? null : "Couldn't open file " + path;
		}

		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone => true;

		public void Dispose() { }
	}
}
