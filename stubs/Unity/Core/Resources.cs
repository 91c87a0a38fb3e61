// Stand-in for Unity's UnityEngine.Resources: placeholder prefabs, blank art, text assets read from the build output's Resources folder;
// like Unity, it hands out one prefab or art object a path until that is unloaded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object {
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(T) == typeof(TextAsset)) return (T)(Object)LoadText(path, last);
			string key = typeof(T).Name + ":" + path;
			// A path with no asset still gets a new placeholder here, where Unity's Load returns
			// null.
			if (!assets.TryGetValue(key, out Object asset) || asset == null)
				assets[key] = asset = typeof(T) == typeof(GameObject) ? new GameObject(last, false, true) : Blank(typeof(T), last);
			return (T)asset;
		}

		public static T[] LoadAll<T>(string path) where T : Object {
			string last = path.Substring(path.LastIndexOf('/') + 1);
			// Ten blanks for any art type whatever the path, where Unity returns only what exists
			// there.
			var loaded = new T[Blank(typeof(T), last) == null ? 0 : 10];
			for (int i = 0; i < loaded.Length; i++) loaded[i] = (T)Blank(typeof(T), last + "_" + i);
			return loaded;
		}

		public static void UnloadAsset(Object assetToUnload) {
			foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(assets))
				if (entry.Value == assetToUnload) assets.Remove(entry.Key);
		}

		/// <summary>
		/// Done at once; Unity unloads asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }

		static Object Blank(Type type, string name) {
			if (type == typeof(Texture)) type = typeof(Texture2D);
			if (type != typeof(Sprite) && type != typeof(Texture2D) && type != typeof(AudioClip) && type != typeof(Material)) return null;
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		static TextAsset LoadText(string path, string last) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder)) return null;
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				if (Path.GetFileNameWithoutExtension(file) == last) return new TextAsset(File.ReadAllText(file)) { name = last };
			return null;
		}
	}
}
