// Stand-in for the UI toolkit's UITweener: the base of the tweens, run each frame (on unscaled time) after a delay, with easing and a style.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, PingPong }

	public Method method;
	public Style style;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[NonSerialized] private float m_time;

	public void SetOnFinished(EventDelegate.Callback del) {
		onFinished.Clear();
		onFinished.Add(new EventDelegate(del));
	}

	/// <summary>
	/// Once ends on the final value, disables itself and runs onFinished; PingPong goes back and forth.
	/// </summary>
	private void Update() {
		m_time += Time.unscaledDeltaTime;
		if (m_time < delay) {
			return;
		}
		float f = duration > 0f ? (m_time - delay) / duration : 1f;
		if (style == Style.Once && f >= 1f) {
			Sample(1f);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			f %= 2f;
			Sample(f > 1f ? 2f - f : f);
		}
	}

	private void Sample(float f) {
		const float TAU = Mathf.PI * 2f;
		if (method == Method.EaseInOut) {
			f -= Mathf.Sin(f * TAU) / TAU;
		}
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Gets or adds the tween on the object and restarts it once over the duration, from the current
	/// value that setRange reads; the delay stays as last set. A duration of 0 sets the end at once.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration, Action<T> setRange) where T : UITweener {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.m_time = 0f;
		tween.duration = duration;
		tween.style = Style.Once;
		tween.onFinished.Clear();
		setRange(tween);
		tween.enabled = duration > 0f;
		if (duration <= 0f) {
			tween.Sample(1f);
		}
		return tween;
	}
}
