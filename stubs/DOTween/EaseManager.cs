// Stand-in for the tween library's EaseManager: the ease curves, from a position in 0 to 1.
using UnityEngine;

namespace DG.Tweening.Core.Easing {
	public static class EaseManager {
		/// <summary>
		/// Takes a position from 0 to 1, unlike DOTween's Evaluate, which takes elapsed time and
		/// duration plus overshoot and period.
		/// </summary>
		public static float Evaluate(Ease ease, float t) {
			switch (ease) {
			case Ease.InOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case Ease.InOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (1f + Mathf.Sqrt(1f - 4f * (1f - t) * (1f - t))) / 2f;
			case Ease.OutBounce:
				return OutBounce(t);
			default:
				return t * (2f - t);
			}
		}

		private static float OutBounce(float t) {
			const float N = 7.5625f;
			const float D = 2.75f;
			if (t < 1f / D) {
				return N * t * t;
			}
			if (t < 2f / D) {
				t -= 1.5f / D;
				return N * t * t + 0.75f;
			}
			if (t < 2.5f / D) {
				t -= 2.25f / D;
				return N * t * t + 0.9375f;
			}
			t -= 2.625f / D;
			return N * t * t + 0.984375f;
		}
	}
}
