// Stand-in for the tween library's DOTween: makes tweens and sequences, kills them by target or id, and advances them once a frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening {
	public static class DOTween {
		internal static List<Tween> s_tweens = new List<Tween>();
		private static DOTweenComponent s_driver;

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			return To(getter, setter, endValue, duration, Mathf.Lerp, null);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
			return To(getter, setter, endValue, duration, Color.Lerp, null);
		}

		public static Sequence Sequence() {
			return Add(new Sequence());
		}

		/// <summary>
		/// Kills the running tweens whose id or target is the given object, and counts them.
		/// </summary>
		public static int Kill(object targetOrId) {
			int count = 0;
			foreach (Tween tween in s_tweens) {
				if (!tween.m_killed && targetOrId != null && (targetOrId.Equals(tween.m_id) || targetOrId.Equals(tween.m_target))) {
					tween.m_killed = true;
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The start value is read from the getter when the tween starts, after its delay.
		/// </summary>
		internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target) {
			T start = default(T);
			Tweener tween = Add(new Tweener(duration, () => start = getter(), f => setter(lerp(start, endValue, f))));
			tween.m_target = target;
			return tween;
		}

		private static T Add<T>(T tween) where T : Tween {
			if (s_driver == null) {
				s_driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			tween.m_frame = Time.frameCount;
			s_tweens.Add(tween);
			return tween;
		}

		/// <summary>
		/// A tween made during a frame first moves on the next one, whatever the order of the scripts.
		/// </summary>
		internal static void Update() {
			foreach (Tween tween in s_tweens.ToArray()) {
				float dt = tween.m_unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				if (!tween.m_killed && tween.m_frame < Time.frameCount) {
					tween.Advance(ref dt);
				}
			}
			s_tweens.RemoveAll(t => t.m_killed);
		}
	}
}
