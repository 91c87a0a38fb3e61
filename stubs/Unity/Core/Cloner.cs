// Stand-in for Unity's Instantiate: copies a hierarchy with its components and their serialized fields, remapping references inside the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Cloner {
		internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			EngineState.AddRoot(copy);
			EngineState.ActiveChanged(copy, false);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name, false, original.placeholder) {
				layer = original.layer, tag = original.tag, hideFlags = original.hideFlags, active = original.activeSelf
			};
			copy.transform.CopyFrom(original.transform);
			map[original] = copy;
			map[original.transform] = copy.transform;
			if ((object)parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				if (cc is MonoBehaviour mb) EngineState.behaviours.Add(mb);
				if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Project classes: public and [SerializeField] fields up to MonoBehaviour. Engine stand-ins keep their state in
		// private fields that the real engine serializes, so all of theirs are copied except plain object references.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object value = f.GetValue(from);
					if (Copy(ref value, map) || !engine) f.SetValue(to, value);
				}
			}
		}

		// Gives the copy of a value; false for a plain object reference (kept as is).
		static bool Copy(ref object value, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) return true;
			if (value is Object o) { value = Remap(o, map); return true; }
			if (value is Array array) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				value = copy;
				return true;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				value = copy;
				return true;
			}
			return false;
		}

		static object Remap(object item, Dictionary<Object, Object> map) {
			return item is Object o && map.TryGetValue(o, out Object copy) ? copy : item;
		}
	}
}
