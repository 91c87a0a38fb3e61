/*
 * Built-in palette used when GameController has none; any id not added here resolves to opaque
 * 255, 0, 255.
 */
using UnityEngine;

public class DefaultColorPalette : ColorPalette
{
	/// <summary>
	/// Hex and decimal arguments are the same Color32 bytes in red, green, blue, alpha order, each
	/// 0 to 255.
	/// </summary>
	public DefaultColorPalette() : base(new Color32(255, 0, 255, 255))
	{
		this.AddColor("Black", new Color32(0x00, 0x00, 0x00, 0xFF));
		this.AddColor("White", new Color32(0xFF, 0xFF, 0xFF, 0xFF));

		this.AddColor("Red", new Color32(0xFF, 0x00, 0x00, 0xFF));
		this.AddColor("Green", new Color32(0x00, 0xFF, 0x00, 0xFF));
		
		this.AddColor("TextColor", new Color32(71, 71, 66, 255));
		
		this.AddColor("PaperBrown", new Color32(232, 218, 190, 255));
		this.AddColor("PaperBrownLight", new Color32(221, 207, 179, 255));
		this.AddColor("PaperBrownDark", new Color32(163, 153, 132, 255));

		
		// Alpha 180 of 255 leaves this color partly transparent, as does the 120 on
		// PhonecallTextboxShadow below.
		this.AddColor("ShadowBrown", new Color32(32, 19, 13, 180));

		this.AddColor("DarkBrown", new Color32(232, 218, 190, 255));

		this.AddColor("CoffeeStain", new Color32(232, 201, 158, 255));

		this.AddColor("Checkmark", new Color32(123, 157, 161, 255));
		this.AddColor("Strike", new Color32(167, 61, 36, 255));
		
		this.AddColor("PhonecallTextboxBG", new Color32(237, 234, 219, 255));
		this.AddColor("PhonecallTextboxAnswerLeftBG", new Color32(120, 108, 98, 255));
		this.AddColor("PhonecallTextboxAnswerRightBG", new Color32(237, 194, 125, 255));

		// Aliases copy the target's value when added; the target must come first, or AddAlias
		// skips silently and the alias falls back to 255, 0, 255.
		this.AddAlias("PhonecallTextboxAnswerLeftFG", "White");
		this.AddColor("PhonecallTextboxAnswerRightFG", new Color32(71, 63, 56, 255));

		this.AddColor("PhonecallTextboxShadow", new Color32(0x00, 0x00, 0x00, 120));

		this.AddAlias("PhonecallTextboxArrow", "PhonecallTextboxAnswerLeftBG");
		
		this.AddColor("PhonecallEntryBG", new Color32(67, 73, 56, 255));
		this.AddColor("PhonecallEntryFG", new Color32(158, 185, 118, 255));

		this.AddColor("MapBG", new Color32(140, 138, 99, 255));

		this.AddAlias("Dark", "Black");
		this.AddAlias("QuestionnaireTabActive", "PaperBrownLight");
		this.AddAlias("QuestionnaireTabInactive", "PaperBrownDark");
	}
}
