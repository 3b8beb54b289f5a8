// Stand-in for the tween library's ShortcutExtensions: transform tweens, with the transform as their target.
using UnityEngine;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		/// <summary>
		/// Has no optional snapping parameter, unlike DOTween's DOLocalMove; DOLocalMoveY below
		/// lacks it too.
		/// </summary>
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) {
			return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration, Vector3.Lerp, target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) {
			return DOTween.To(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, Mathf.Lerp, target);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration, Vector3.Lerp, target);
		}
	}
}
