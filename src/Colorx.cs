using UnityEngine;

/// <summary>
/// Colour blending through hue, saturation and value rather than red, green and blue, so red to
/// green passes through yellow instead of brown.
/// </summary>
public static class Colorx
{
	public static Color Slerp(Color a, Color b, float t)
	{
		float ha, sa, va, hb, sb, vb;
		Color.RGBToHSV(a, out ha, out sa, out va);
		Color.RGBToHSV(b, out hb, out sb, out vb);

		// A grey has no hue of its own and takes the other's; otherwise hue goes the short way round.
		if (sa <= 0f)
			ha = hb;
		else if (sb <= 0f)
			hb = ha;
		else if (hb - ha > 0.5f)
			ha += 1f;
		else if (ha - hb > 0.5f)
			hb += 1f;

		float h = Mathf.Lerp(ha, hb, t);
		if (h >= 1f)
			h -= 1f;

		Color col = Color.HSVToRGB(h, Mathf.Lerp(sa, sb, t), Mathf.Lerp(va, vb, t));
		col.a = Mathf.Lerp(a.a, b.a, t);
		return col;
	}
}
