// Stand-in for Unity's UnityEngine.UI ScrollRect, LayoutElement and GraphicRaycaster: values only, no layout or raycasting.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ScrollRect : UIBehaviour {
		public float verticalNormalizedPosition { get; set; }
	}

	public class LayoutElement : UIBehaviour {
		public float preferredHeight { get; set; } = -1;
	}

	public class GraphicRaycaster : BaseRaycaster { }
}
