/*
 * Sets the color of the UI Text on this GameObject, or with includeChildren of every Text on it
 * and its descendants including inactive ones, to the palette color for colorIdentifier.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorSetter : ColorSetter
{
	public override void UpdateColor(ColorPalette palette)
	{
		Text[] texts = null;

		if (includeChildren)
		{
			texts = this.gameObject.GetComponentsInChildren<Text>(true);
		}
		else
		{
			var text = this.gameObject.GetComponent<Text>();

			if (text != null)
			{
				texts = new Text[] { text };
			}
		}

		if (texts != null)
		{
			foreach (var text in texts)
			{
				text.color = palette.GetColor(colorIdentifier);
			}
		}
	}
}
