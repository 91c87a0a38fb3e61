// Stand-in for Unity's asset classes (Sprite, Texture, Texture2D, Cubemap, TextAsset, Material): blank, no pixel data.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object { }

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		/// <summary>
		/// Unity's Texture2D needs a width and height; this one takes neither and reports 0 by 0.
		/// </summary>
		public Texture2D() { }
	}

	public class Cubemap : Texture { }

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class Material : Object {
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
		public void SetTexture(string name, Texture value) => textures[name] = value;
	}
}
