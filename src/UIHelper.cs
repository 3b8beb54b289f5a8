/*
 * Starts NGUI alpha and position tweens, each with ease-in-out and a start delay.
 */
using UnityEngine;

public static class UIHelper
{
	public static void TweenAlphaTo(GameObject obj, float alpha, float time, float delay)
	{
		TweenAlpha tweener = TweenAlpha.Begin(obj, time, alpha);
		tweener.method = UITweener.Method.EaseInOut;
		tweener.delay = delay;
	}

	public static void TweenPosTo(GameObject obj, Vector3 startPos, Vector3 endPos, float time, float delay)
	{
		// Snapping to startPos first makes the tween always run from that point, wherever the
		// object was.
		obj.transform.localPosition = startPos;

		TweenPosition tweener = TweenPosition.Begin(obj, time, endPos);
		tweener.method = UITweener.Method.EaseInOut;
		tweener.delay = delay;
	}
}
