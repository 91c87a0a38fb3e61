/*
 * Logs Unity EventSystem pointer and drag callbacks received by this GameObject, one message per
 * callback, each gated by its own inspector toggle. The EventSystem delivers these only when a
 * raycast hits the object, for example a UI Graphic with raycast target on. Because the component
 * implements the handlers itself, adding it can also capture clicks and drags that would otherwise
 * bubble up to a parent's handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex
{
	public class EventSystemDebug : MonoBehaviour,
	IBeginDragHandler, 
	IDragHandler, 
	IEndDragHandler, 
	IPointerClickHandler, 
	IPointerDownHandler, 
	IPointerEnterHandler, 
	IPointerExitHandler, 
	IPointerUpHandler
	{
		/// <summary>
		/// Begin drag, end drag and click log by default; the rest start off, and OnDrag is sent on
		/// every pointer move during a drag.
		/// </summary>
		public bool onBeginDrag = true;
		public bool onDrag;
		public bool onEndDrag = true;
		public bool onPointerClick = true;
		public bool onPointerDown;
		public bool onPointerEnter;
		public bool onPointerExit;
		public bool onPointerUp;

		private void Log(string msg)
		{
			// Passing gameObject as context lets a click on the console entry highlight the
			// sender; appending name tells several instances apart.
			Debug.Log(msg + " @ " + name, gameObject);
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (!onBeginDrag)
			{
				return;
			}

			Log("OnBeginDrag");
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!onDrag)
			{
				return;
			}

			Log("OnDrag");
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (!onEndDrag)
			{
				return;
			}

			Log("OnEndDrag");
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!onPointerClick)
			{
				return;
			}

			Log("OnPointerClick");
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!onPointerDown)
			{
				return;
			}

			Log("OnPointerDown");
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (!onPointerEnter)
			{
				return;
			}

			Log("OnPointerEnter");
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (!onPointerExit)
			{
				return;
			}

			Log("OnPointerExit");
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (!onPointerUp)
			{
				return;
			}

			Log("OnPointerUp");
		}
	}
}
