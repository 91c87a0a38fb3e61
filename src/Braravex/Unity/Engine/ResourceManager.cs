/*
 * Caches assets loaded from Resources in one lazily created shared instance, keyed by their path,
 * and unloads them on request. Get fills the cache on the first request for a path. Both
 * UnloadAsset overloads first check that the asset or path is cached, then share UnloadResource,
 * which removes the cache entry before unloading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Braravex.Unity.Engine
{
	public class ResourceManager
	{
		private static ResourceManager self;

		private readonly BiDictionary<string, UnityEngine.Object> objects;

		private ResourceManager ()
		{
			objects = new BiDictionary<string, UnityEngine.Object> ();
		}

		public static ResourceManager Self
		{
			get {
				if (self == null) {
					self = new ResourceManager ();
				}

				return self;
			}
		}

		public T Get<T> (string path) where T : UnityEngine.Object {

			UnityEngine.Object obj = null;

			// Only a miss triggers a load; later calls for the same path return the cached object
			// without touching Resources again.
			if (!objects.TryGetValue(path, out obj))
			{
				obj = Resources.Load<T>(path);
				objects.Add(path, obj);
			}

			// The cache stores plain Objects, so asking for a path under a different type than it
			// was first loaded with fails at this cast.
			return (T)obj;
		}

		public void UnloadAsset<T> (T asset) where T : UnityEngine.Object
		{
			if (asset == null) {
				throw new System.ArgumentNullException("asset");
			}

			if (!objects.ContainsValue(asset)) {
				throw new System.Exception("ValueNotFoundException:" + asset.ToString());
			}

			UnloadResource(asset);
		}

		public void UnloadAsset (string assetPath)
		{
			if (assetPath == null) {
				throw new System.ArgumentNullException("assetPath");
			}

			if (!objects.ContainsKey(assetPath)) {
				throw new System.Collections.Generic.KeyNotFoundException(assetPath.ToString());
			}

			UnityEngine.Object obj = objects [assetPath];

			UnloadResource (obj);
		}

		public void UnloadUnusedAssets ()
		{
			Resources.UnloadUnusedAssets();
		}

		private void UnloadResource<T> (T asset) where T : UnityEngine.Object
		{
			objects.Remove(asset);

			// Resources.UnloadAsset cannot take a GameObject, so a prefab instead triggers
			// unloading of every asset no longer referenced.
			if (asset.GetType() == typeof(UnityEngine.GameObject)) {
				Resources.UnloadUnusedAssets();

			} else {
				Resources.UnloadAsset(asset);
			}
		}
	}
}
