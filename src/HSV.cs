using UnityEngine;

/// <summary>
/// A colour as hue, saturation and value, each from 0 to 1. Being a struct, a copy can be changed
/// without touching the colour it came from.
/// </summary>
public struct HSV {
	public float H;
	public float S;
	public float V;

	public HSV(float h, float s, float v) {
		H = h;
		S = s;
		V = v;
	}

	public Color ToColor() {
		return Color.HSVToRGB(H, S, V);
	}
}
