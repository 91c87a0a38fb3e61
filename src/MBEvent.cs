/*
 * Holds at most one pointer-event callback: TrySet refuses to replace an existing one unless
 * allowOverwrite is true, and TryExecute returns false when none is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MBEvent
{
	private System.Action<PointerEventData> action;

	public bool TrySet(System.Action<PointerEventData> action, bool allowOverwrite = false)
	{
		if (this.action != null && !allowOverwrite)
		{
			Debug.Log("New Action " + action + " would overwrite existing Action " + this.action + ". If you want to allow this, set allowOverwrite to true.");
			
			return false;
		}
		
		// With allowOverwrite, passing null clears the callback.
		this.action = action;

		return true;
	}

	public bool TryExecute(PointerEventData eventData)
	{
		if (action == null)
		{
			return false;
		}

		action(eventData);

		return true;
	}
}
