// Stand-in for the tween library's Tweener: takes one value from what it reads at its start to the end value, eased, in one or more loops.
using System;
using DG.Tweening.Core.Easing;

namespace DG.Tweening {
	public class Tweener : Tween {
		private float m_duration;
		private Action m_capture;
		private Action<float> m_apply;
		private float m_time;
		private int m_step;

		internal Tweener(float duration, Action capture, Action<float> apply) {
			m_duration = duration;
			m_capture = capture;
			m_apply = apply;
		}

		internal override void Startup() {
			m_capture?.Invoke();
		}

		/// <summary>
		/// Each loop is a step, with OnStepComplete after it; a yoyo runs its odd steps backwards.
		/// </summary>
		internal override bool Run(ref float dt) {
			m_time += dt;
			while (m_step != m_loops && m_time >= m_duration && !m_killed) {
				m_time -= m_duration;
				Apply(1f);
				m_step++;
				m_onStepComplete?.Invoke();
			}
			if (m_step == m_loops || m_killed) {
				dt = m_time;
				return true;
			}
			Apply(m_time / m_duration);
			return false;
		}

		private void Apply(float position) {
			m_apply?.Invoke(EaseManager.Evaluate(m_ease, m_loopType == LoopType.Yoyo && m_step % 2 == 1 ? 1f - position : position));
		}
	}
}
