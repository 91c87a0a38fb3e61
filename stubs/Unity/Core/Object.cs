// Stand-in for Unity's UnityEngine.Object: name, hideFlags, Destroy (a destroyed object equals null), find and instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	[Flags]
	public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }

	public class Object {
		string objectName;
		internal bool isDestroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }

		static bool Dead(Object o) { return (object)o == null || o.isDestroyed; }

		public static bool operator ==(Object a, Object b) {
			bool deadA = Dead(a), deadB = Dead(b);
			return deadA || deadB ? deadA && deadB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		// Equal to itself, and to null once destroyed; distinct objects never equal, so the hash stays the reference's.
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && isDestroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity defers the destruction to the end of the frame; here it is immediate.
		public static void Destroy(Object obj) {
			if (obj is GameObject go) go.DestroyHierarchy();
			else if (obj is Component c) { if (!(c is Transform)) c.DestroyComponent(); }
			else if ((object)obj != null) obj.isDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go != null) go.transform.Root.gameObject.keepOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (GameObject go in EngineState.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (go is T t) found.Add(t);
				foreach (Component c in go.components) if (c is T tc) found.Add(tc);
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			if (original is GameObject go) return (T)(Object)Cloner.Clone(go, map);
			if (original is Component c) { Cloner.Clone(c.gameObject, map); return (T)map[c]; }
			var copy = (T)((Object)original).MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
