// Stand-in for Unity's UnityEngine.Input: keys and the mouse wheel (axis "Mouse ScrollWheel") set by the host for one frame, no touches or other axes, GPS position set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape, P, F1 }

	public struct Touch {
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
	}

	public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2 }

	public struct LocationInfo {
		internal float lat, lon, accuracy;
		internal double time;

		public float latitude { get { return lat; } }
		public float longitude { get { return lon; } }
		public float horizontalAccuracy { get { return accuracy; } }
		public double timestamp { get { return time; } }
	}

	public class LocationService {
		bool running, hasFix;
		LocationInfo data;

		public LocationServiceStatus status {
			get { return !running ? LocationServiceStatus.Stopped : hasFix ? LocationServiceStatus.Running : LocationServiceStatus.Initializing; }
		}
		public LocationInfo lastData { get { return data; } }

		public void Start() { running = true; }
		/// <summary>
		/// The desired accuracy is ignored in this stub, unlike Unity.
		/// </summary>
		public void Start(float desiredAccuracyInMeters) { running = true; }
		public void Stop() { running = false; }

		internal void Set(LocationInfo info) { data = info; hasFix = true; }
		internal void Clear() { running = hasFix = false; data = default(LocationInfo); }
	}

	public static class Input {
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly LocationService locationService = new LocationService();
		static float wheel, pendingWheel;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Any other axis name gives 0 in this stub; Unity throws an ArgumentException for an axis
		/// not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? wheel : 0f; }
		public static Touch GetTouch(int index) { return default(Touch); }
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get; internal set; }
		public static LocationService location { get { return locationService; } }

		internal static void Press(KeyCode key) { pressed.Add(key); }
		internal static void Scroll(float delta) { pendingWheel += delta; }
		internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); wheel = pendingWheel; pendingWheel = 0; }
		internal static void EndFrame() { down.Clear(); wheel = 0; }

		internal static void SetLocation(float latitude, float longitude, float horizontalAccuracy) {
			locationService.Set(new LocationInfo {
				lat = latitude, lon = longitude, accuracy = horizontalAccuracy, time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0
			});
		}

		internal static void Reset() {
			pressed.Clear();
			down.Clear();
			wheel = pendingWheel = 0;
			mousePosition = Vector3.zero;
			locationService.Clear();
		}
	}
}
