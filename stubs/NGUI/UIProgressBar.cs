// Stand-in for the UI toolkit's UIProgressBar: a fill value from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	public float value;
}
