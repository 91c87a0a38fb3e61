// Stand-in for Unity's UnityEngine.Transform and RectTransform: parent/children, local values, world position = parent's + local (no rotation or scale maths).
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { Self = 1 }

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = (object)parentT == null ? value : value - parentT.position; }
		}

		public Vector3 eulerAngles {
			get { return (object)parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
			set { localEulerAngles = (object)parentT == null ? value : value - parentT.eulerAngles; }
		}

		/// <summary>
		/// The Space argument is ignored and angles are added unwrapped; Unity applies the rotation
		/// as a quaternion and reports angles in 0 to 360.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo) { localEulerAngles += eulers; }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		internal Transform Root { get { Transform t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, parentT)) return;
			GameObject g = gameObject;
			bool was = g.activeInHierarchy, inScene = Root.gameObject.sceneRoot;
			Vector3 pos = position, rot = eulerAngles;
			Detach();
			if ((object)p != null) { parentT = p; p.children.Add(this); }
			else if (inScene) EngineState.AddRoot(g);
			if (worldPositionStays) { position = pos; eulerAngles = rot; }
			EngineState.ActiveChanged(g, was);
		}

		internal void Detach() {
			if ((object)parentT != null) { parentT.children.Remove(this); parentT = null; }
			else if (gameObject.sceneRoot) EngineState.RemoveRoot(gameObject);
		}

		// Finds a child by name or "a/b" path; a missing part becomes a placeholder child of that name.
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				// Unity's Find returns null for a missing child; here it is created.
				if (next == null) {
					next = new GameObject(part, false, true).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}

		internal virtual void CopyFrom(Transform other) {
			localPosition = other.localPosition;
			localEulerAngles = other.localEulerAngles;
			localScale = other.localScale;
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
		public Vector2 offsetMax { get; set; } = new Vector2(50, 50);
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

		internal override void CopyFrom(Transform other) {
			base.CopyFrom(other);
			if (other is RectTransform r) {
				anchorMin = r.anchorMin; anchorMax = r.anchorMax; anchoredPosition = r.anchoredPosition;
				offsetMax = r.offsetMax; sizeDelta = r.sizeDelta;
			}
		}
	}
}
