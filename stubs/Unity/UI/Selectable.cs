// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Slider): values only; the host's click invokes Button.onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable {
		private float min, max = 1, current;

		public float minValue { get => min; set { min = value; this.value = current; } }
		public float maxValue { get => max; set { max = value; this.value = current; } }
		public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
	}
}
