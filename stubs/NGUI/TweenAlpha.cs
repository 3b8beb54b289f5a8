// Stand-in for the UI toolkit's TweenAlpha: tweens the alpha of the panel or widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	public float value {
		get { return GetComponent<UIRect>().alpha; }
		set { GetComponent<UIRect>().alpha = value; }
	}

	protected override void OnUpdate(float factor) {
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		return Begin<TweenAlpha>(go, duration, t => {
			t.from = t.value;
			t.to = alpha;
		});
	}
}
