// Stand-in for the UI toolkit's UIKeyNavigation: the objects that key and pad navigation go to from this one.
using UnityEngine;

public class UIKeyNavigation : MonoBehaviour {
	public enum Constraint { None, Vertical, Horizontal, Explicit }

	public Constraint constraint;
	public GameObject onUp;
	public GameObject onDown;
	public GameObject onLeft;
	public GameObject onRight;
}
