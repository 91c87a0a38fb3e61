/*
 * Logs the pointer and drag events that reach this GameObject, with one public switch per event
 * type so the Inspector can choose which ones reach the console. Each message names the GameObject
 * and passes it as the log context, so selecting the console entry highlights it in the hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Braravex {

	/// <summary>
	/// Because this component handles drag events itself, a drag started on this object is
	/// delivered here and not to a ScrollRect or other drag handler higher in the hierarchy.
	/// </summary>
	public class ScrollListEventsHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
	{
		/// <summary>
		/// Unity serializes these public fields, so values saved in the Inspector replace these
		/// initial ones. Begin drag, end drag and click are on by default.
		/// </summary>
		public bool onBeginDrag = true;
		public bool onDrag;
		public bool onEndDrag = true;
		public bool onPointerClick = true;
		public bool onPointerDown;
		public bool onPointerEnter;
		public bool onPointerExit;
		public bool onPointerUp;

		void Log( string msg )
		{
            Debug.Log(msg + " @ " + this.name, this.gameObject);
		}

		#region IBeginDragHandler implementation

		public void OnBeginDrag (PointerEventData eventData)
		{
			if( onBeginDrag == false ) return;
			Log( "OnBeginDrag" );
		}

		#endregion

		#region IDragHandler implementation

		public void OnDrag (PointerEventData eventData)
		{
			if( onDrag == false ) return;
		}

		#endregion

		#region IEndDragHandler implementation

		public void OnEndDrag (PointerEventData eventData)
		{
			if( onEndDrag == false ) return;
		}

		#endregion

		#region IPointerClickHandler implementation

		public void OnPointerClick (PointerEventData eventData)
		{
			if( onPointerClick == false ) return;
			Log( "OnPointerClick" );
		}

		#endregion

		#region IPointerDownHandler implementation

		public void OnPointerDown (PointerEventData eventData)
		{
			if( onPointerDown == false ) return;
			Log( "OnPointerDown" );
		}

		#endregion

		#region IPointerEnterHandler implementation

		public void OnPointerEnter (PointerEventData eventData)
		{
			if( onPointerEnter == false ) return;
			Log( "OnPointerEnter" );
		}

		#endregion

		#region IPointerExitHandler implementation

		public void OnPointerExit (PointerEventData eventData)
		{
			if( onPointerExit == false ) return;
			Log( "OnPointerExit" );
		}

		#endregion

		#region IPointerUpHandler implementation

		public void OnPointerUp (PointerEventData eventData)
		{
			if( onPointerUp == false ) return;
			Log( "OnPointerUp" );
		}

		#endregion

	}

}
