/*
 * Component lookups over a hierarchy, inactive objects included. FindComponent with a name takes
 * the first object of that name, depth-first from the object itself, and falls back to
 * Transform.Find; without a name it takes the first component of the type on the object or its
 * descendants. GetComponent(bool) and TryGetComponent(bool) search the whole hierarchy too.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Braravex.Extensions
{
	public static class UnityExtensions
	{
		public static T FindComponent<T>(this Transform transform, string name = null) where T : Component
		{
			return transform.gameObject.FindComponent<T>(name);
		}

		/// <summary>
		/// logErrorIfMissing: logs an error when no component is found; callers that expect a
		/// miss pass false.
		/// </summary>
		public static T FindComponent<T>(this GameObject gameObject, string name = null, bool logErrorIfMissing = true) where T : Component
		{
			T component;
			if (string.IsNullOrEmpty(name))
			{
				T[] components = gameObject.GetComponentsInChildren<T>(true);
				component = components.Length > 0 ? components[0] : gameObject.GetComponent<T>();
			}
			else
			{
				Transform found = FindByName(gameObject.transform, name);
				if (found == null)
				{
					found = gameObject.transform.Find(name);
				}
				component = found == null ? null : found.GetComponent<T>();
			}

			if (component == null && logErrorIfMissing)
			{
				Debug.LogError("FindComponent: no " + typeof(T).Name + " named '" + name + "' under " + gameObject.name);
			}
			return component;
		}

		/// <summary>
		/// Every T on the object and its descendants, only those on objects called name when one
		/// is given.
		/// </summary>
		public static T[] FindComponents<T>(this Transform transform, string name = null) where T : Component
		{
			T[] components = transform.gameObject.GetComponentsInChildren<T>(true);
			if (string.IsNullOrEmpty(name))
			{
				return components;
			}

			List<T> named = new List<T>();
			foreach (T component in components)
			{
				if (component.gameObject.name == name)
				{
					named.Add(component);
				}
			}
			return named.ToArray();
		}

		/// <summary>
		/// The first T in the hierarchy, else the object's own GetComponent.
		/// </summary>
		public static T GetComponent<T>(this Transform transform, bool includeInactive) where T : Component
		{
			T component = transform.TryGetComponent<T>(includeInactive);
			return component != null ? component : transform.GetComponent<T>();
		}

		/// <summary>
		/// The first T in the hierarchy, or null.
		/// </summary>
		public static T TryGetComponent<T>(this Transform transform, bool includeInactive) where T : Component
		{
			T[] components = transform.gameObject.GetComponentsInChildren<T>(includeInactive);
			return components.Length > 0 ? components[0] : null;
		}

		private static Transform FindByName(Transform transform, string name)
		{
			if (transform.gameObject.name == name)
			{
				return transform;
			}
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform found = FindByName(transform.GetChild(i), name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
