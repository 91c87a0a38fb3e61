/*
 * RectTransform helpers.
 */
using UnityEngine;

public static class RectTransformExtensions
{
	/// <summary>
	/// Makes the rect fill its anchors exactly: no offset and no extra size.
	/// </summary>
	public static void StretchToAnchoredPosition(this RectTransform rectTransform)
	{
		rectTransform.anchoredPosition = Vector2.zero;
		rectTransform.sizeDelta = Vector2.zero;
	}
}
