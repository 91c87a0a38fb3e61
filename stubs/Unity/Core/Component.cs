// Stand-in for Unity's UnityEngine.Component and Behaviour: a part of a GameObject; lookups go through the GameObject.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject host;

		public GameObject gameObject { get { return host; } }
		public Transform transform { get { return host.transform; } }
		public override string name { get { return host.name; } set { host.name = value; } }

		/// <summary>
		/// On a placeholder GameObject a missing component is added here; Unity returns null.
		/// </summary>
		public T GetComponent<T>() { return host.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return host.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return host.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { host.SendMessage(methodName, value, options); }

		internal void DestroyComponent() {
			if (isDestroyed) return;
			host.components.Remove(this);
			Kill();
		}

		internal void Kill() {
			isDestroyed = true;
			if (this is MonoBehaviour mb) EngineState.Forget(mb);
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}
}
