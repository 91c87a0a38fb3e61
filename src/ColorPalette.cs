/*
 * Named color lookup that returns a fixed fallback for unknown ids; subclasses fill it through
 * AddColor and AddAlias.
 */
using System.Collections.Generic;

using UnityEngine;

public class ColorPalette
{
	private readonly Color32 fallback;

	private readonly Dictionary<string, Color32> colors;

	public ColorPalette(Color32 fallback)
	{
		this.fallback = fallback;
		
		colors = new Dictionary<string, Color32>();
	}

	public Color32 GetColor(string id)
	{
		if (colors.ContainsKey(id))
		{
			return colors[id];
		}

		return fallback;
	}

	protected void AddColor(string id, Color32 color)
	{
		colors.Add(id, color);
	}

	/// <summary>
	/// Copies the target's color at call time and is skipped if the target is absent, so aliases
	/// must follow their targets.
	/// </summary>
	protected void AddAlias(string alias, string target)
	{
		if (colors.ContainsKey(target))
		{
			var color = colors[target];

			colors.Add(alias, color);
		}
	}
}
