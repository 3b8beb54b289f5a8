// Stand-in for the UI toolkit's UIWidget: a coloured element whose alpha is its colour's.
using UnityEngine;

public class UIWidget : UIRect {
	public Color color = Color.white;

	public override float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public override float finalAlpha {
		get { return alpha * PanelAlpha(transform); }
	}
}
