/*
 * Sets the color of the Image on this GameObject, or with includeChildren of every Image on it and
 * its descendants including inactive ones, to the palette color for colorIdentifier.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorSetter : ColorSetter
{
	public override void UpdateColor(ColorPalette palette)
	{
		Image[] images = null;

		if (includeChildren)
		{
			images = this.gameObject.GetComponentsInChildren<Image>(true);
		}
		else
		{
			var image = this.gameObject.GetComponent<Image>();

			if (image != null)
			{
				images = new Image[] { image };
			}
		}

		if (images != null)
		{
			foreach (var image in images)
			{
				image.color = palette.GetColor(colorIdentifier);
			}
		}
	}
}
