// Stand-in for the engine's Color, with its RGB and HSV conversions.
using System;

namespace UnityEngine {
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f); } }

		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		/// <summary>
		/// Hue, saturation and value, each in 0 to 1.
		/// </summary>
		public static void RGBToHSV(Color colour, out float h, out float s, out float v) {
			float max = Math.Max(colour.r, Math.Max(colour.g, colour.b));
			float min = Math.Min(colour.r, Math.Min(colour.g, colour.b));
			float delta = max - min;
			v = max;
			s = max > 0f ? delta / max : 0f;
			h = 0f;
			if (delta > 0f) {
				if (max == colour.r) {
					h = (colour.g - colour.b) / delta;
				} else if (max == colour.g) {
					h = 2f + (colour.b - colour.r) / delta;
				} else {
					h = 4f + (colour.r - colour.g) / delta;
				}
				h = (h / 6f + 1f) % 1f;
			}
		}

		public static Color HSVToRGB(float h, float s, float v) {
			float sector = (h % 1f + 1f) % 1f * 6f;
			int i = (int)Math.Floor(sector);
			float f = sector - i;
			float p = v * (1f - s);
			float q = v * (1f - s * f);
			float t = v * (1f - s * (1f - f));
			switch (i % 6) {
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}
	}
}
