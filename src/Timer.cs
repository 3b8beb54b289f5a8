using System;
using UnityEngine;

/// <summary>
/// Calls back once its time has passed. It runs on unscaled time, so it goes on while the game is
/// paused.
/// </summary>
public class Timer : MonoBehaviour {
	private float m_time;
	private float m_elapsed;
	private bool m_once;
	private bool m_running;
	private Action m_onComplete;

	public static void DelayedCall(float time, Action onComplete) {
		Timer timer = new GameObject("DelayedCall").AddComponent<Timer>();
		timer.Reset(time, true, true, () => {
			Destroy(timer.gameObject);
			onComplete();
		});
	}

	/// <summary>
	/// Sets the time and the callback; a timer that is not started here waits for StartTimer. A
	/// timer that is not once starts over after each call.
	/// </summary>
	public void Reset(float time, bool start, bool once, Action onComplete) {
		m_time = time;
		m_once = once;
		m_onComplete = onComplete;
		m_elapsed = 0.0f;
		m_running = start;
	}

	/// <summary>
	/// Stops the timer without calling back.
	/// </summary>
	public void Reset() {
		m_elapsed = 0.0f;
		m_running = false;
	}

	public void StartTimer() {
		m_elapsed = 0.0f;
		m_running = true;
	}

	private void Update() {
		if (m_running) {
			m_elapsed += Time.unscaledDeltaTime;
			if (m_elapsed >= m_time) {
				m_elapsed -= m_time;
				m_running = !m_once;
				m_onComplete();
			}
		}
	}
}
