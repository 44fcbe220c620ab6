using UnityEngine;

// Density independent pixels: sizes given for a 160 dpi screen, scaled to the screen's dpi
public static class DipUtil
{
	public static int Dip(int dip)
	{
		if (Screen.dpi <= 0)
			return dip;
		return Mathf.RoundToInt(dip * Screen.dpi / 160f);
	}

	public static Rect CreateRect(int x, int y, int width, int height)
	{
		return new Rect(Dip(x), Dip(y), Dip(width), Dip(height));
	}
}
