// Stand-in for Unity's leaf components (Canvas, CanvasGroup, CanvasRenderer, Collider, Renderer, Rigidbody, ParticleSystem, Skybox): they keep their values, nothing is drawn or simulated.
namespace UnityEngine {
	public class Canvas : Behaviour {
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1;
	}

	public class CanvasRenderer : Component {
		private float alpha = 1;

		public void SetAlpha(float alpha) => this.alpha = alpha;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component {
		// A blank sprite is one unit wide: the bounds are the object's scale around its position.
		public Bounds bounds => new Bounds(transform.position, transform.localScale);
	}

	public class SpriteRenderer : Renderer {
		public Color color { get; set; } = Color.white;
		public int sortingOrder { get; set; }
		public Sprite sprite { get; set; }
	}

	public class Rigidbody : Component {
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void Sleep() => velocity = Vector3.zero;
	}

	public class ParticleSystem : Component {
		public void Play() { }
	}

	public class Skybox : Behaviour {
		public Material material { get; set; } = new Material();
	}
}
