/*
 * Zooms a sprite by scaling it about a screen point: mouse wheel on desktop, two-finger pinch on
 * mobile, and a double tap that jumps between minimum and maximum zoom. Every change goes through
 * UpdateZoomAbsolute, which keeps the point under the cursor or pinch fixed. It then asks a
 * MinigamePannable on the same object, if there is one, to clamp the sprite back into its area.
 * The pannable is looked up in Start, so its own Awake has already run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex.SN.Stations.Minigames
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class MinigameZoomable : MinigameInteractable, IPointerClickHandler
	{
		private const float ZOOM_SENSITIVITY_STANDALONE = 0.5f;
		private const float ZOOM_SENSITIVITY_MOBILE = 0.002f;

		[SerializeField]
		private float minZoomLevel = 1;

		[SerializeField]
		private float maxZoomLevel = 2;

		[SerializeField]
		private float startZoomLevel = 1;

		private float currentZoom;
		private Vector3 originalScale;

		private MinigamePannable pannable;

		public float CurrentZoom { get { return currentZoom; } }

		private const float DOUBLE_TAP_MAX_INTERVAL = 0.5f;
		private const float DOUBLE_TAP_MAX_DISTANCE = 30f;
		private float lastTouchTime = 0;
		private Vector2 lastTouchPosition;

		private SpriteRenderer spriteRenderer;

		private void Awake()
		{
			OnAwake();

			// Zoom is a multiplier on the scale found here, so startZoomLevel must not be zero, or
			// the first zoom ratio divides by zero.
			originalScale = transform.localScale;
			currentZoom = startZoomLevel;
			transform.localScale = originalScale * currentZoom;
			spriteRenderer = GetComponent<SpriteRenderer>();
		}

		private void Start()
		{
			pannable = gameObject.GetComponent<MinigamePannable>();
		}

		private void Update()
		{
			if (Application.isMobilePlatform)
			{
				UpdatePinch();
			}
			else
			{
				var axisDelta = Input.GetAxis("Mouse ScrollWheel");

				if (axisDelta == 0)
				{
					return;
				}

				var zoomPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

				// A wheel step of 0.1 becomes a zoom change of 0.05.
				axisDelta *= ZOOM_SENSITIVITY_STANDALONE;

				UpdateZoom(axisDelta, zoomPosition);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.dragging)
			{
				// A click that ends a drag cancels any pending first tap.
				lastTouchTime = float.MinValue;

				return;
			}


			var currentTime = Time.time;

			// Two clicks within 0.5 seconds and 30 pixels count as a double tap. Both trackers are
			// then set to extreme values, so a third tap starts a new pair.
			if ((currentTime - lastTouchTime) < DOUBLE_TAP_MAX_INTERVAL && (eventData.position - lastTouchPosition).magnitude < DOUBLE_TAP_MAX_DISTANCE)
			{
				OnDoubleClick(eventData);

				lastTouchTime = float.MinValue;
				lastTouchPosition = Vector3.one * float.MinValue;
			}
			else
			{
				lastTouchPosition = eventData.position;
				lastTouchTime = currentTime;
			}
		}

		private void OnDoubleClick(PointerEventData eventData)
		{
			var zoomPosition = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));

			var midZoom = (minZoomLevel + maxZoomLevel) * 0.5f;

			float targetZoom = 0;

			// With a zoom range of 1 to 2 the midpoint is 1.5, so a double tap at 1.2 zooms to 2
			// and one at 1.8 zooms back to 1.
			if (currentZoom > midZoom)
			{
				targetZoom = minZoomLevel;
			}
			else
			{
				targetZoom = maxZoomLevel;
			}

			UpdateZoomAbsolute(targetZoom, zoomPosition);
		}

		private void UpdatePinch()
		{
			if (Input.touchCount == 2)
			{
				// Blocking holds while two fingers are down and is released only once all fingers
				// lift. A single finger leaves it unchanged.
				IsBlocking = true;

				var touchZero = Input.GetTouch(0);
				var touchOne = Input.GetTouch(1);

				// These are the finger positions in the previous frame.
				var touchZeroDelta = touchZero.position - touchZero.deltaPosition;
				var touchOneDelta = touchOne.position - touchOne.deltaPosition;

				var pinchPosition = (touchZero.position + touchOne.position) / 2;

				float deltaMagnitude = (touchZeroDelta - touchOneDelta).magnitude;
				float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

				// Previous finger distance minus current distance. Spreading the fingers from 100
				// to 150 pixels gives -50, which the negative sensitivity turns into +0.1 zoom.
				float deltaZoom = deltaMagnitude - currentMagnitude;

				var zoomPosition = Camera.main.ScreenToWorldPoint(new Vector3(pinchPosition.x, pinchPosition.y, 0));

				deltaZoom *= -ZOOM_SENSITIVITY_MOBILE;

				UpdateZoom(deltaZoom, zoomPosition);
			}
			else if (Input.touchCount == 0)
			{
				IsBlocking = false;
			}
		}

		private void UpdateZoom(float delta, Vector3 zoomPosition)
		{
			var newZoom = Mathf.Clamp(currentZoom + delta, minZoomLevel, maxZoomLevel);

			UpdateZoomAbsolute(newZoom, zoomPosition);
		}

		private void UpdateZoomAbsolute(float zoom, Vector3 zoomPosition)
		{
			var oldZoom = currentZoom;
			currentZoom = zoom;

			var delta = transform.position - zoomPosition;
			// Scales the offset from the zoom point by the zoom ratio. An object at (2, 0) zooming
			// from 1 to 2 about the origin moves to (4, 0), so the spot under the pointer stays
			// put. The z coordinate is set to 5 every time.
			var newDelta = delta * (currentZoom / oldZoom);

			transform.position = new Vector3(zoomPosition.x + newDelta.x, zoomPosition.y + newDelta.y, 5);
			transform.localScale = originalScale * currentZoom;

			if (pannable != null)
			{
				pannable.ClampToArea();
			}
		}

		private void OnDrawGizmos()
		{
			if (spriteRenderer == null)
			{
				spriteRenderer = GetComponent<SpriteRenderer>();
			}

			var bounds = spriteRenderer.bounds;

			BraravexGizmo.DrawRect(bounds.center, bounds.extents * startZoomLevel, Color.green);
			BraravexGizmo.DrawRect(bounds.center, bounds.extents * minZoomLevel, Color.red);
			BraravexGizmo.DrawRect(bounds.center, bounds.extents * maxZoomLevel, Color.red);
		}
	}
}
