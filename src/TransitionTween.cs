/*
 * Slides NGUI widgets between a resting (in) position and an offset (out) position. The widget's
 * anchor is removed during a slide and restored when a slide in finishes. TransitionTween.Add
 * attaches or reuses the component and sets the offset. TransitionTweenCollection builds one per
 * initialiser, keyed by widget, and starts them all together. Refresh recomputes the in position
 * from the anchor after the layout changes, and keeps the same offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransitionTween : MonoBehaviour
{
	public Vector3 InPosition { get { return m_inPosition; } }
	private UIWidget m_widget;
	private Transform m_target;
	private Vector3 m_inPosition = Vector3.zero;
	private Vector3 m_outPosition = Vector3.zero;

	public static TransitionTween Add(UIWidget widget, Vector3 outOffset)
	{
		TransitionTween tween = widget.gameObject.GetComponent<TransitionTween>();
		// Each widget keeps a single component. Adding again only replaces the out offset.
		if (tween == null) {
			tween = widget.gameObject.AddComponent<TransitionTween>();
		}

		tween.Initialise(outOffset);
		return tween;
	}

	private void Awake()
	{
		m_widget = GetComponent<UIWidget>();
		// The left anchor's target is used as the single anchor target whenever the widget is
		// re-anchored.
		m_target = m_widget.leftAnchor.target;
		m_inPosition = gameObject.transform.localPosition;
	}

	public void Initialise(Vector3 outOffset)
	{
		// Example: in (0, 100, 0) with offset (-200, 0, 0) gives out (-200, 100, 0).
		m_outPosition = m_inPosition + outOffset;
	}

	public void Refresh()
	{
		// Current positions of the widget and its target are saved, so the temporary moves below
		// can be undone at the end.
		Vector3 currentPos = gameObject.transform.localPosition;
		Vector3 currentTargetPos = m_target.localPosition;

		transform.localPosition = m_inPosition;
		// If the target slides too, it is put at its own in position, so the anchor is worked out
		// against the resting layout rather than a mid-slide one.
		TransitionTween targetTween = m_target.gameObject.GetComponent<TransitionTween>();
		if (targetTween != null) {
			m_target.gameObject.transform.localPosition = targetTween.InPosition;
		}

		// The offset is kept. If the in position moves from (0, 100) to (0, 140), out moves from
		// (-200, 100) to (-200, 140).
		Vector3 outDelta = m_outPosition - m_inPosition;

		m_widget.SetAnchor(m_target);

		m_inPosition = gameObject.transform.localPosition;
		m_outPosition = m_inPosition + outDelta;

		// Both objects go back where they were, so a slide already in progress is not disturbed.
		gameObject.transform.localPosition = currentPos;
		m_target.gameObject.transform.localPosition = currentTargetPos;
	}

	public void TweenOut(float time, float delay, bool forceInitPosition)
	{
		// Snapping to the in position first makes the slide out start from rest.
		if (forceInitPosition) {
			gameObject.transform.localPosition = m_inPosition;
		}

		TweenPosTo(m_outPosition, time, delay);
	}

	public void TweenIn(float time, float delay, bool forceInitPosition)
	{
		if (forceInitPosition) {
			gameObject.transform.localPosition = m_outPosition;
		}

		// Only a slide in restores the anchor when it finishes. After a slide out, the widget
		// stays unanchored at its out position.
		TweenPosTo(m_inPosition, time, delay, OnTweenFinished);
	}

	private void TweenPosTo(Vector3 targetPos, float time, float delay, EventDelegate.Callback onFinished = null)
	{
		// The anchor is removed so it does not hold the widget in place during the slide.
		m_widget.SetAnchor(null);

		TweenPosition tweener = TweenPosition.Begin(m_widget.gameObject, time, targetPos);
		tweener.method = UITweener.Method.EaseInOut;
		tweener.delay = delay;

		if (onFinished != null) {
			tweener.SetOnFinished(onFinished);
		}
	}

	private void OnTweenFinished()
	{
		m_widget.SetAnchor(m_target);
	}
}

/// <summary>
/// OutPosition is used as an offset added to the widget's in position, not as an absolute position.
/// </summary>
public struct TransitionTweenInitialiser
{
	public TransitionTweenInitialiser(UIWidget _widget, Vector3 _outPosition)
	{
		Widget = _widget;
		OutPosition = _outPosition;
	}

	public UIWidget Widget;
	public Vector3 OutPosition;
}

public class TransitionTweenCollection
{
	/// <summary>
	/// Listing the same widget twice in the initialisers makes Dictionary.Add throw.
	/// </summary>
	private Dictionary<UIWidget, TransitionTween> m_tweens = new Dictionary<UIWidget, TransitionTween>();

	public TransitionTween this[UIWidget widget]
	{
		// Throws KeyNotFoundException for a widget that was not in the initialisers.
		get { return m_tweens[widget]; }
	}

	public TransitionTweenCollection(TransitionTweenInitialiser[] initialisers)
	{
		foreach(TransitionTweenInitialiser init in initialisers) {
			m_tweens.Add(init.Widget, TransitionTween.Add(init.Widget, init.OutPosition));
		}
	}

	public void TweenIn(float time, float delay, bool forceInitPosition)
	{
		foreach (TransitionTween tween in m_tweens.Values) {
			tween.TweenIn(time, delay, forceInitPosition);
		}
	}

	public void TweenOut(float time, float delay, bool forceInitPosition)
	{
		foreach (TransitionTween tween in m_tweens.Values) {
			tween.TweenOut(time, delay, forceInitPosition);
		}
	}
}
