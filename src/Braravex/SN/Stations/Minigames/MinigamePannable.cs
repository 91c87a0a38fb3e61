/*
 * Lets the player drag a sprite while keeping it covering a rectangle derived from the main
 * camera's view. OnBeginDrag records the grab offset, and OnDrag moves the sprite so the grab
 * point follows the pointer, then calls ClampToArea. ClampToArea snaps any sprite edge that has
 * moved inside the rectangle back onto it. Awake computes the rectangle once from the camera view
 * at the object's depth, scaled by the padding factors, so later camera moves are not followed.
 * ClampToArea is public and is also called after zooming, and the t-prefixed fields only feed the
 * editor gizmos.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex.SN.Stations.Minigames
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class MinigamePannable : MinigameInteractable, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>
		/// Multiplies the view corner coordinates directly, so a left edge at x = -8 with 0.9
		/// becomes -7.2. A value of 1 leaves the camera view unchanged.
		/// </summary>
		[SerializeField]
		private float xPaddingPercentage = 1;

		[SerializeField]
		private float yPaddingPercentage = 1;

		private Vector2 offset;
		private Vector3 originalPosition;

		private Vector2 originalFrustumMin;
		private Vector2 originalFrustumMax;

		private Vector2 worldFrustumMin;
		private Vector2 worldFrustumMax;
		private SpriteRenderer spriteRenderer;

		private Vector3 tSpriteBoundsMin;
		private Vector3 tSpriteBoundsMax;
		/// <summary>
		/// Number of axes corrected by the latest clamp, from 0 to 2. OnDrag resets it, and the
		/// gizmo colours the sprite box by it.
		/// </summary>
		private int tErrorCount = 0;

		public void OnBeginDrag(PointerEventData eventData)
		{
			Vector2 currentPosition = eventData.GetWorldPositionAtDepth(transform.position.z);
			// Offset from the pointer to the object, held for the whole drag so the object does
			// not jump to centre on the pointer.
			offset = (Vector2)gameObject.transform.position - currentPosition;
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (IsBlocked)
			{
				return;
			}

			tErrorCount = 0;
			Vector2 currentPosition = eventData.GetWorldPositionAtDepth(transform.position.z);
			Vector2 newPosition = currentPosition + offset;

			transform.position = new Vector3(newPosition.x, newPosition.y, gameObject.transform.position.z);
			ClampToArea();
		}

		public void OnEndDrag(PointerEventData eventData)
		{
		}

		/// <summary>
		/// The sprite must keep the area covered. If its left edge lies right of the area's left
		/// edge, it is moved so the two coincide; otherwise, if its right edge lies left of the
		/// area's right edge, it is aligned there. The y axis works the same way. Bounds are read
		/// once before any move, and when the sprite is narrower than the area the left or bottom
		/// alignment wins.
		/// </summary>
		public void ClampToArea()
		{
			var spriteBoundsMin = (Vector2)spriteRenderer.bounds.min;
			var spriteBoundsMax = (Vector2)spriteRenderer.bounds.max;

			tSpriteBoundsMin = spriteBoundsMin;
			tSpriteBoundsMax = spriteBoundsMax;

			if (spriteBoundsMin.x > worldFrustumMin.x)
			{
				tErrorCount++;

				transform.position = new Vector3
				(
					worldFrustumMin.x + spriteRenderer.bounds.extents.x,
					transform.position.y,
					transform.position.z
				);
			}
			else if (spriteBoundsMax.x < worldFrustumMax.x)
			{
				tErrorCount++;

				transform.position = new Vector3
				(
					worldFrustumMax.x - spriteRenderer.bounds.extents.x,
					transform.position.y,
					transform.position.z
				);
			}

			if (spriteBoundsMin.y > worldFrustumMin.y)
			{
				tErrorCount++;
				transform.position = new Vector3
				(
					transform.position.x,
					worldFrustumMin.y + spriteRenderer.bounds.extents.y,
					transform.position.z
				);
			}
			else if (spriteBoundsMax.y < worldFrustumMax.y)
			{
				tErrorCount++;
				transform.position = new Vector3
				(
					transform.position.x,
					worldFrustumMax.y - spriteRenderer.bounds.extents.y,
					transform.position.z
				);
			}
		}

		private void Awake()
		{
			OnAwake();
			spriteRenderer = GetComponent<SpriteRenderer>();

			originalPosition = transform.position;
			// Corners of the camera view, passing the object's z as the viewport z for
			// ViewportToWorldPoint.
			originalFrustumMin = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z));
			originalFrustumMax = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, transform.position.z));

			Debug.Log("WorldFrustumMin before Padding: " + originalFrustumMin);

			worldFrustumMin = new Vector2(originalFrustumMin.x * xPaddingPercentage, originalFrustumMin.y * yPaddingPercentage);
			worldFrustumMax = new Vector2(originalFrustumMax.x * xPaddingPercentage, originalFrustumMax.y * yPaddingPercentage);

			Debug.Log("WorldFrustumMin after Padding: " + worldFrustumMin);
		}

		private void Start()
		{
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.green;

			Gizmos.DrawLine(new Vector3(originalFrustumMin.x, originalFrustumMin.y, transform.position.z), new Vector3(originalFrustumMin.x, originalFrustumMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(originalFrustumMin.x, originalFrustumMax.y, transform.position.z), new Vector3(originalFrustumMax.x, originalFrustumMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(originalFrustumMax.x, originalFrustumMax.y, transform.position.z), new Vector3(originalFrustumMax.x, originalFrustumMin.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(originalFrustumMax.x, originalFrustumMin.y, transform.position.z), new Vector3(originalFrustumMin.x, originalFrustumMin.y, transform.position.z));

			Gizmos.DrawLine(new Vector3(worldFrustumMin.x, worldFrustumMin.y, transform.position.z), new Vector3(worldFrustumMin.x, worldFrustumMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(worldFrustumMin.x, worldFrustumMax.y, transform.position.z), new Vector3(worldFrustumMax.x, worldFrustumMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(worldFrustumMax.x, worldFrustumMax.y, transform.position.z), new Vector3(worldFrustumMax.x, worldFrustumMin.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(worldFrustumMax.x, worldFrustumMin.y, transform.position.z), new Vector3(worldFrustumMin.x, worldFrustumMin.y, transform.position.z));

			// Blue for no correction, yellow for one axis, red for both.
			Gizmos.color = Color.blue;
			if (tErrorCount == 1)
			{
				Gizmos.color = Color.yellow;
			}
			else if (tErrorCount == 2)
			{
				Gizmos.color = Color.red;
			}
			Gizmos.DrawLine(new Vector3(tSpriteBoundsMin.x, tSpriteBoundsMin.y, transform.position.z), new Vector3(tSpriteBoundsMin.x, tSpriteBoundsMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(tSpriteBoundsMin.x, tSpriteBoundsMax.y, transform.position.z), new Vector3(tSpriteBoundsMax.x, tSpriteBoundsMax.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(tSpriteBoundsMax.x, tSpriteBoundsMax.y, transform.position.z), new Vector3(tSpriteBoundsMax.x, tSpriteBoundsMin.y, transform.position.z));
			Gizmos.DrawLine(new Vector3(tSpriteBoundsMax.x, tSpriteBoundsMin.y, transform.position.z), new Vector3(tSpriteBoundsMin.x, tSpriteBoundsMin.y, transform.position.z));
		}
	}
}
