// Stand-in for the UI toolkit's TweenPosition: tweens its object's local position.
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	public Vector3 value {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor) {
		value = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		return Begin<TweenPosition>(go, duration, t => {
			t.from = t.value;
			t.to = pos;
		});
	}
}
