/*
 * Small extensions used across the game: a random list element, recursive layers, joined
 * strings, pointer positions in world space, and transform paths and state copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex
{
	public static class BraravexExtensions
	{
		/// <summary>
		/// A uniformly chosen element; the list must not be empty.
		/// </summary>
		public static T Random<T>(this IList<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		public static void SetLayerRecursively(this GameObject gameObject, string layerName)
		{
			int layer = LayerMask.NameToLayer(layerName);
			foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(true))
			{
				child.gameObject.layer = layer;
			}
		}

		/// <summary>
		/// The elements' ToString joined with separator, e.g. "a, b" for separator ", ".
		/// </summary>
		public static string ToString<T>(this IEnumerable<T> enumerable, string separator)
		{
			return string.Join(separator, enumerable);
		}

		/// <summary>
		/// The pointer's screen position on the main camera, projected to world space at world
		/// depth z.
		/// </summary>
		public static Vector3 GetWorldPositionAtDepth(this PointerEventData eventData, float z)
		{
			Camera camera = Camera.main;
			Vector3 screenPosition = new Vector3(eventData.position.x, eventData.position.y, z - camera.transform.position.z);
			return camera.ScreenToWorldPoint(screenPosition);
		}

		/// <summary>
		/// The names from below root down to transform, joined with '/', e.g. "Body/Arm"; with
		/// includeRoot the root's name comes first.
		/// </summary>
		public static string GetPath(this Transform transform, Transform root, bool includeRoot)
		{
			string path = transform.name;
			Transform current = transform.parent;
			while (current != null && current != root)
			{
				path = current.name + "/" + path;
				current = current.parent;
			}
			if (includeRoot && root != null)
			{
				path = root.name + "/" + path;
			}
			return path;
		}

		/// <summary>
		/// Copies the local position, rotation, scale and active state onto other.
		/// </summary>
		public static void CopyStateTo(this Transform transform, Transform other)
		{
			other.localPosition = transform.localPosition;
			other.localEulerAngles = transform.localEulerAngles;
			other.localScale = transform.localScale;
			other.gameObject.SetActive(transform.gameObject.activeSelf);
		}
	}
}
