// Stand-in for Unity's UnityEngine.EventSystems classes (event data, UIBehaviour, raycaster and input modules): no event system runs; the host builds PointerEventData for its clicks.
namespace UnityEngine.EventSystems {
	public class BaseEventData { }

	public class PointerEventData : BaseEventData {
		public Vector2 position { get; set; }
		public bool dragging { get; set; }
	}

	public abstract class UIBehaviour : MonoBehaviour { }

	public abstract class BaseRaycaster : UIBehaviour { }

	public abstract class BaseInputModule : UIBehaviour { }

	public abstract class PointerInputModule : BaseInputModule { }

	public class StandaloneInputModule : PointerInputModule { }

	public class TouchInputModule : PointerInputModule { }
}
