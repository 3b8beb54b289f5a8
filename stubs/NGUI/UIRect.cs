// Stand-in for the UI toolkit's UIRect: the base of widgets and panels, with an alpha and a left anchor that nothing lays out.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	[Serializable]
	public class AnchorPoint {
		public Transform target;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	/// <summary>
	/// The alpha as drawn: its own times that of the panels above it.
	/// </summary>
	public abstract float finalAlpha { get; }

	/// <summary>
	/// Only keeps the target: there is no layout engine, so nothing moves.
	/// </summary>
	public void SetAnchor(Transform t) {
		leftAnchor.target = t;
	}

	/// <summary>
	/// The final alpha of the nearest panel on this object or above it, 1 without one.
	/// </summary>
	protected static float PanelAlpha(Transform t) {
		if (t == null) {
			return 1f;
		}
		UIPanel panel = t.GetComponent<UIPanel>();
		return panel != null ? panel.finalAlpha : PanelAlpha(t.parent);
	}
}
