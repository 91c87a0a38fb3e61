/*
 * Base for components that recolor their own or child components from a ColorPalette. The color is
 * applied in Start and on every OnValidate, using GameController.Self's palette when it has one
 * and the shared DefaultColorPalette otherwise.
 */
using UnityEngine;

using Braravex.Engine.Core;

public abstract class ColorSetter : MonoBehaviour
{
	protected static ColorPalette defaultColorPalette = new DefaultColorPalette();

	public string colorIdentifier;
	
	public bool includeChildren;

	public abstract void UpdateColor(ColorPalette palette);

	public void OnValidate()
	{
		UpdateColor(GetPalette());
	}

	private void Start()
	{
		UpdateColor(GetPalette());
	}

	private ColorPalette GetPalette()
	{
		if (GameController.Self != null && GameController.Self.Palette != null)
		{
			return GameController.Self.Palette;
		}
		else
		{
			return defaultColorPalette;
		}
	}
}
