/*
 * Sets the background color of the Camera on this GameObject, or with includeChildren of every
 * Camera on it and its descendants including inactive ones, to the palette color for
 * colorIdentifier.
 */
using UnityEngine;

public class CameraColorSetter : ColorSetter
{
	public override void UpdateColor(ColorPalette palette)
	{
		Camera[] cameras = null;

		if (includeChildren)
		{
			cameras = this.gameObject.GetComponentsInChildren<Camera>(true);
		}
		else
		{
			var camera = this.gameObject.GetComponent<Camera>();

			if (camera != null)
			{
				cameras = new Camera[] { camera };
			}
		}

		if (cameras != null)
		{
			foreach (var camera in cameras)
			{
				camera.backgroundColor = palette.GetColor(colorIdentifier);
			}
		}
	}
}
