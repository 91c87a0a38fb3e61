/*
 * Wraps the RectTransform of one instantiated UI prefab for showing, hiding and destroying it.
 * CreateRectTransform must be called first, since the other members dereference rectTransform.
 */
using UnityEngine;

public class UIElement 
{
	protected RectTransform rectTransform;

	public RectTransform RectTransform
	{
		get 
		{
			return rectTransform;	
		}
	}

	protected virtual RectTransform CreateRectTransform( GameObject prefab )
	{
		rectTransform = MonoBehaviour.Instantiate(prefab).GetComponent<RectTransform>();
		return rectTransform;
	}

	public virtual void Show()
	{
		rectTransform.gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		rectTransform.gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		
	}

	public virtual void Destroy()
	{
		GameObject.Destroy(rectTransform.gameObject);
	}
}
