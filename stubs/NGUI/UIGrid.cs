// Stand-in for the UI toolkit's UIGrid: lays its active children in a row.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;

	public void Reposition() {
		int i = 0;
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3(i++ * cellWidth, 0f, 0f);
			}
		}
	}
}
