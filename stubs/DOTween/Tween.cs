// Stand-in for the tween library's Tween: the base of tweeners and sequences, with the chain's settings, a start delay and the callbacks.
namespace DG.Tweening {
	public abstract class Tween {
		internal object m_id;
		internal object m_target;
		internal float m_delay;
		internal int m_loops = 1;
		internal LoopType m_loopType;
		internal Ease m_ease = Ease.OutQuad;
		internal bool m_unscaled;
		internal bool m_killed;
		internal int m_frame;
		internal TweenCallback m_onStart;
		internal TweenCallback m_onComplete;
		internal TweenCallback m_onStepComplete;
		private float m_waited;
		private bool m_started;

		/// <summary>
		/// Runs dt seconds, the delay first; true once complete (then killed), with dt set to the
		/// time left over.
		/// </summary>
		internal bool Advance(ref float dt) {
			if (!m_started) {
				m_waited += dt;
				if (m_waited < m_delay) {
					return false;
				}
				dt = System.Math.Min(dt, m_waited - m_delay);
				m_started = true;
				Startup();
				m_onStart?.Invoke();
			}
			if (!Run(ref dt) || m_killed) {
				return false;
			}
			m_killed = true;
			m_onComplete?.Invoke();
			return true;
		}

		internal virtual void Startup() {
		}

		internal abstract bool Run(ref float dt);
	}
}
