// Stand-in for the UI toolkit's UIPanel: a group of widgets with its own alpha.
public class UIPanel : UIRect {
	private float m_alpha = 1f;

	public override float alpha {
		get { return m_alpha; }
		set { m_alpha = value; }
	}

	public override float finalAlpha {
		get { return m_alpha * PanelAlpha(transform.parent); }
	}
}
