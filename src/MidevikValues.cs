using UnityEngine;

/// <summary>
/// Colours the game's labels and backgrounds from one tint: a label's gradient runs from its base
/// colour toward the tint and its outline is the tint darkened; a background takes the tint at the
/// given alpha.
/// </summary>
public static class MidevikValues
{
	const float TEXT_GRADIENT_TINT	= 0.45f;
	const float TEXT_OUTLINE_TINT	= 0.125f;

	public static void ApplyTextColor(UILabel label, Color col)
	{
		ApplyTextColor(label, col, Color.white, label.alpha);
	}

	public static void ApplyTextColor(UILabel label, Color col, Color baseCol, float alpha)
	{
		label.gradientBottom	= Color.Lerp(baseCol, col, TEXT_GRADIENT_TINT);
		label.effectColor		= Color.Lerp(Color.black, col, TEXT_OUTLINE_TINT);
		label.alpha				= alpha;
	}

	public static void ApplyBkgColor(UISprite sprite, Color col, float alpha)
	{
		sprite.color = new Color(col.r, col.g, col.b, alpha);
	}
}
