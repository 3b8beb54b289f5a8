using UnityEngine;

/// <summary>
/// A tile's pose relative to its parent, so a stand-in tile can be put where it stands after the
/// parent has moved.
/// </summary>
[System.Serializable]
public class Locator {
	private Transform m_parent;
	private Vector3 m_localPosition;
	private Quaternion m_localRotation;
	private Vector3 m_localScale;

	public Locator(GameObject tile) {
		m_parent = tile.transform.parent;
		m_localPosition = tile.transform.localPosition;
		m_localRotation = tile.transform.localRotation;
		m_localScale = tile.transform.localScale;
	}

	public void Place(Transform tile) {
		tile.position = m_parent.TransformPoint(m_localPosition);
		tile.rotation = m_parent.rotation * m_localRotation;
		tile.localScale = Vector3.Scale(m_parent.lossyScale, m_localScale);
	}
}
