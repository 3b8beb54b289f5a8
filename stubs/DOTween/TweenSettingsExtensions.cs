// Stand-in for the tween library's TweenSettingsExtensions: the chain calls that set up a tween and build a sequence.
using UnityEngine;

namespace DG.Tweening {
	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.m_ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween {
			t.m_delay = delay;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
			t.m_loops = loops;
			t.m_loopType = loopType;
			return t;
		}

		/// <summary>
		/// True runs the tween on unscaled time, so it goes on while the time scale is 0.
		/// </summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
			t.m_unscaled = isIndependentUpdate;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween {
			t.m_id = id;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween {
			t.m_onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.m_onComplete = action;
			return t;
		}

		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.m_onStepComplete = action;
			return t;
		}

		/// <summary>
		/// The sequence drives the tween from now on, after what it already holds.
		/// </summary>
		public static Sequence Append(this Sequence s, Tween t) {
			DOTween.s_tweens.Remove(t);
			s.m_items.Add(t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval) {
			s.m_items.Add(new Tweener(Mathf.Max(0f, interval), null, null));
			return s;
		}
	}
}
