// Stand-in for Unity's UnityEngine.LayerMask: Unity's builtin layers, then the project's from 8 on.
using System;

namespace UnityEngine {
	public struct LayerMask {
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Map", "World", "DetailObjects", "DetailObjectsBackground" };

		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(layers, layerName); }
	}
}
