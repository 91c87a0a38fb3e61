// Stand-in for Unity's UnityEngine.Camera: an orthographic camera's plain maths on a 1080x1920 screen; Camera.main falls back to a placeholder.
namespace UnityEngine {
	public class Camera : Behaviour {
		const float SCREEN_WIDTH = 1080f, SCREEN_HEIGHT = 1920f;

		public float aspect { get; set; } = 9f / 16f;
		public float orthographicSize { get; set; } = 5f;
		public Color backgroundColor { get; set; }

		/// <summary>
		/// With no enabled camera tagged MainCamera, this stub creates a placeholder camera; Unity
		/// returns null.
		/// </summary>
		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				var go = new GameObject("Main Camera", true, true) { tag = "MainCamera" };
				return go.AddComponent<Camera>();
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 origin = transform.position;
			return new Vector3(origin.x + (position.x * 2f - 1f) * orthographicSize * aspect,
				origin.y + (position.y * 2f - 1f) * orthographicSize, origin.z + position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(new Vector3(position.x / SCREEN_WIDTH, position.y / SCREEN_HEIGHT, position.z));
		}
	}
}
