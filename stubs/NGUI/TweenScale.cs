// Stand-in for the UI toolkit's TweenScale: tweens its object's local scale.
using UnityEngine;

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value {
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor) {
		value = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		return Begin<TweenScale>(go, duration, t => {
			t.from = t.value;
			t.to = scale;
		});
	}
}
