using UnityEngine;

public static class ColorExtension {

	/// <summary>
	/// The alpha is dropped.
	/// </summary>
	public static HSV ToHSV(this Color colour) {
		HSV hsv;
		Color.RGBToHSV(colour, out hsv.H, out hsv.S, out hsv.V);
		return hsv;
	}
}
