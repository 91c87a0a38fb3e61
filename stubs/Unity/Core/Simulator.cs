// Stand-in for what the Unity player does around the scripts: the frame loop, pointer clicks, drags and the mouse wheel, key presses, GPS, device settings and scene loads, driven by the host.
using System;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Simulator {
		public static string PersistentDataPath { get; set; } = DefaultDataPath;
		public static bool WebCamAuthorized { get; set; } = true;
		// Builds the objects of the scene with the given name (called by LoadScene and by the game's level loads).
		public static Action<string> SceneBuilder { get; set; }
		public static string CurrentScene { get; internal set; }
		public static bool QuitRequested { get; internal set; }

		static string DefaultDataPath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CityTrail"); } }

		// One frame: time, Start, FixedUpdate (once), Update, coroutines, Invoke timers, end of frame, then a requested scene load.
		public static void Step(float seconds) { EngineState.Step(seconds); }

		// A tap on the object: its Button's onClick when active, enabled and interactable, else every enabled IPointerClickHandler on it.
		public static bool Click(GameObject go) {
			if (go == null || !go.activeInHierarchy) return false;
			Vector3 position = go.transform.position;
			Input.mousePosition = position;
			var button = (Button)go.Get(typeof(Button));
			if (button != null && button.enabled && button.interactable) {
				Guard(() => button.onClick.Invoke());
				return true;
			}
			bool handled = false;
			foreach (Component c in go.components.ToArray()) {
				if (!(c is IPointerClickHandler handler) || c is Button || (c is Behaviour b && !b.enabled)) continue;
				handled = true;
				Guard(() => handler.OnPointerClick(new PointerEventData { position = position }));
			}
			return handled;
		}

		// A drag on the object from one screen point to another (Drag and Scroll serve the minigame gestures): OnBeginDrag, one OnDrag and
		// OnEndDrag on each enabled drag handler of the object; false if it has none.
		public static bool Drag(GameObject go, Vector2 from, Vector2 to) {
			if (go == null || !go.activeInHierarchy) return false;
			var handlers = go.components.FindAll(c => (c is IBeginDragHandler || c is IDragHandler || c is IEndDragHandler) && !(c is Behaviour b && !b.enabled));
			var data = new PointerEventData { position = from, dragging = true };
			foreach (Component c in handlers) if (c is IBeginDragHandler h) Guard(() => h.OnBeginDrag(data));
			data.position = to;
			Input.mousePosition = to;
			foreach (Component c in handlers) if (c is IDragHandler h) Guard(() => h.OnDrag(data));
			foreach (Component c in handlers) if (c is IEndDragHandler h) Guard(() => h.OnEndDrag(data));
			return handlers.Count > 0;
		}

		// Input.GetAxis("Mouse ScrollWheel") is delta during the next Step only.
		public static void Scroll(float delta) { Input.Scroll(delta); }

		static void Guard(Action action) {
			try { action(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}

		// Input.GetKeyDown(key) is true during the next Step only.
		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void SetLocation(float latitude, float longitude, float horizontalAccuracy = 5f) {
			Input.SetLocation(latitude, longitude, horizontalAccuracy);
		}

		// Destroys the scene's objects (except DontDestroyOnLoad ones), then SceneBuilder builds the named scene.
		public static void LoadScene(string name) { EngineState.LoadScene(name); }

		// Destroys everything and forgets frames, keys, location, scene and device settings; keeps PersistentDataPath and SceneBuilder.
		public static void Reset() {
			EngineState.Reset();
			CurrentScene = null;
			QuitRequested = false;
			WebCamAuthorized = true;
		}
	}
}
