using UnityEngine;

/// <summary>
/// Holds the level colour: a base colour, set at each level, and a brightness value that the low
/// time warning pulses. The grid shows the base colour at the current brightness.
/// </summary>
public class ColourController {
	public const float INITIAL_HUE = 0.55f;
	public const float SATURATION = 0.8f;
	public const float VALUE = 0.7f;

	public Color BaseColour { get; set; }
	public float Value { get; set; }

	public Color GridColour {
		get {
			HSV hsv = BaseColour.ToHSV();
			hsv.V = Value;
			return hsv.ToColor();
		}
	}

	public ColourController() {
		BaseColour = new HSV(INITIAL_HUE, SATURATION, VALUE).ToColor();
		Value = VALUE;
	}
}
