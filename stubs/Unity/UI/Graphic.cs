// Stand-in for Unity's UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text): they keep their values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		private CanvasRenderer renderer;

		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform => transform as RectTransform;

		public CanvasRenderer canvasRenderer {
			get {
				if (renderer == null) renderer = GetComponent<CanvasRenderer>();
				if (renderer == null) renderer = gameObject.AddComponent<CanvasRenderer>();
				return renderer;
			}
		}

		/// <summary>
		/// Sets the alpha at once and ignores duration and ignoreTimeScale; Unity fades over
		/// duration seconds.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class RawImage : MaskableGraphic {
		public Texture texture { get; set; }
	}

	public class Text : MaskableGraphic {
		private string value = "";

		public string text { get => value; set => this.value = value ?? ""; }
	}
}
