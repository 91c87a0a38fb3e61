/*
 * Lets the player spin an object by dragging, with inertia after release. Each OnDrag turns it by
 * the pointer movement since the last event. OnEndDrag lets FixedUpdate keep applying the last
 * step's rotation, shrinking it by TORQUE_DRAG every physics step until it reaches zero. A new
 * drag stops the coasting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex.SN.Stations.Minigames
{
	public class MinigameRotatable : MinigameInteractable, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[SerializeField]
		private bool resetRotationOnShow = true;

		private const float SENSITIVITY = 0.3f;
		private const float TORQUE_DRAG = 0.9f;
		private const float RESET_TRESHOLD = 0.1f;

		private Vector2 lastPosition;
		private Vector3 torque;

		private Vector3 originalRotation;

		private bool enableFreeMovement;

		public override void OnShow ()
		{
			base.OnShow();

			// Clearing torque stops any coasting left over from before the object was shown.
			torque = Vector3.zero;

			if (resetRotationOnShow)
			{
				transform.localEulerAngles = originalRotation;
			}
		}

		public void OnBeginDrag (PointerEventData eventData)
		{
			lastPosition = eventData.position;
			enableFreeMovement = false;
		}

		private void Awake ()
		{			
			OnAwake();
			originalRotation = transform.localEulerAngles;
		}

		private void FixedUpdate ()
		{
			if (!enableFreeMovement)
			{
				return;
			}

			torque = new Vector3(
				ApplyDrag(torque.x),
				ApplyDrag(torque.y),
				ApplyDrag(torque.z)
			);

			transform.Rotate(torque, Space.Self);
		}

		/// <summary>
		/// Values inside plus or minus RESET_TRESHOLD after scaling become zero, which ends the
		/// coasting. A 3 degree step decays by 0.9 each step and reaches zero on the 33rd.
		/// </summary>
		private float ApplyDrag(float value)
		{
			float newValue = value * TORQUE_DRAG;
			if ((newValue > 0f) && (newValue < RESET_TRESHOLD) ||
				(newValue < 0f) && (newValue > -RESET_TRESHOLD))
			{
				return 0f;
			}
			else
			{
				return newValue;
			}
		}

		public void OnDrag (PointerEventData eventData)
		{
			var newPosition = eventData.position;
			var difference = newPosition - lastPosition;
			lastPosition = newPosition;

			// Vertical movement turns the object about local x and horizontal movement about local
			// y. A 10 pixel move to the right gives (0, -3, 0) degrees.
			torque = new Vector3(difference.y, -difference.x, 0) * SENSITIVITY;

			transform.Rotate(torque, Space.Self);
		}

		public void OnEndDrag (PointerEventData eventData)
		{
			enableFreeMovement = true;
		}
	}
}
