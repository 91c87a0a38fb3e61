// Stand-in for Unity's UnityEngine.GameObject: an in-memory hierarchy node with components and active state; scene placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, placeholder, keepOnLoad, sceneRoot;
		readonly Transform trans;

		public GameObject(string name) : this(name, true, false) { }

		internal GameObject(string name, bool inScene, bool placeholder) {
			this.name = name;
			this.placeholder = placeholder;
			// Every object gets a RectTransform here; Unity gives a new GameObject a plain
			// Transform.
			trans = new RectTransform();
			Attach(trans);
			if (inScene) EngineState.AddRoot(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return !isDestroyed && active && ((object)trans.parentT != null ? trans.parentT.gameObject.activeInHierarchy : sceneRoot); }
		}

		public void SetActive(bool value) {
			if (active == value || isDestroyed) return;
			bool was = activeInHierarchy;
			active = value;
			EngineState.ActiveChanged(this, was);
		}

		// Finds an active object of the scene by name; none found gives a placeholder root of that name.
		public static GameObject Find(string name) {
			// Unity gives null when no active object has the name.
			foreach (GameObject go in EngineState.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return new GameObject(name, true, true);
		}

		internal void Attach(Component c) {
			c.host = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type) {
			// Unity refuses the base class itself and gives null.
			if (type == typeof(MonoBehaviour)) {
				Debug.LogError("AddComponent with MonoBehaviour is not allowed. Create a class that derives from MonoBehaviour and add it instead.");
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && Get(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb) {
				EngineState.behaviours.Add(mb);
				if (activeInHierarchy) EngineState.Awake(mb);
			}
			return c;
		}

		internal Component Get(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			// Unity returns null for a missing component; only a placeholder differs here.
			return PlaceholderAdd<T>();
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : PlaceholderAdd<T>();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.active) return;
			foreach (Component c in go.components) if (c is T t) found.Add(t);
			foreach (Transform child in go.trans.children) Collect(child.gameObject, includeInactive, found);
		}

		// A placeholder answers a request for a component it lacks by adding it.
		T PlaceholderAdd<T>() {
			Type t = typeof(T);
			if (!placeholder || isDestroyed || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return default(T);
			return (T)(object)AddComponent(t);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, new[] { value }, options); }

		void Send(string methodName, object[] args, SendMessageOptions options) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && EngineState.SendTo(mb, methodName, args)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void DestroyHierarchy() {
			if (isDestroyed) return;
			trans.Detach();
			MarkDestroyed();
		}

		void MarkDestroyed() {
			foreach (Transform child in trans.children.ToArray()) child.gameObject.MarkDestroyed();
			foreach (Component c in components.ToArray()) c.Kill();
			components.Clear();
			isDestroyed = true;
		}
	}
}
