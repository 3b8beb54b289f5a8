// Stand-in for the tween library's TweenExtensions: play and kill a tween.
namespace DG.Tweening {
	public static class TweenExtensions {
		/// <summary>
		/// Tweens play from their creation, so this only returns the tween.
		/// </summary>
		public static T Play<T>(this T t) where T : Tween {
			return t;
		}

		/// <summary>
		/// Accepts a null or finished tween; complete first runs it to its end.
		/// </summary>
		public static void Kill(this Tween t, bool complete = false) {
			if (t != null && !t.m_killed) {
				float rest = float.MaxValue;
				if (complete) {
					t.Advance(ref rest);
				}
				t.m_killed = true;
			}
		}
	}
}
