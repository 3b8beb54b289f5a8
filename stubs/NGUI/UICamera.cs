// Stand-in for the UI toolkit's UICamera: the selected object, the key and axis hooks, and each frame's click and key navigation on the selection.
using System;
using UnityEngine;

public class UICamera : MonoBehaviour {
	public delegate bool GetKeyStateFunc(KeyCode key);
	public delegate float GetAxisFunc(string name);

	public static GetKeyStateFunc GetKey = Input.GetKey;
	public static GetKeyStateFunc GetKeyDown = Input.GetKeyDown;
	public static GetKeyStateFunc GetKeyUp = Input.GetKeyUp;
	public static GetAxisFunc GetAxis = name => 0f;

	private static GameObject s_selected;
	private bool m_xHeld;
	private bool m_yHeld;

	/// <summary>
	/// A change sends OnSelect(false) to the old selection and OnSelect(true) to the new one.
	/// </summary>
	public static GameObject selectedObject {
		get { return s_selected; }
		set {
			if (s_selected != value) {
				if (s_selected != null) {
					s_selected.SendMessage("OnSelect", false);
				}
				s_selected = value;
				if (value != null) {
					value.SendMessage("OnSelect", true);
				}
			}
		}
	}

	/// <summary>
	/// Return or the pad's first button clicks the selection; else an arrow key, or an axis pushed
	/// past half way (once a push), moves it along its navigation link.
	/// </summary>
	private void Update() {
		int x = Push(GetAxis("Horizontal"), ref m_xHeld);
		int y = Push(GetAxis("Vertical"), ref m_yHeld);
		GameObject selected = s_selected;
		if (selected == null || !selected.activeInHierarchy) {
			return;
		}
		if (GetKeyDown(KeyCode.Return) || GetKeyDown(KeyCode.Joystick1Button0)) {
			selected.SendMessage("OnClick");
			return;
		}
		UIKeyNavigation nav = selected.GetComponent<UIKeyNavigation>();
		if (nav == null) {
			return;
		}
		GameObject next = GetKeyDown(KeyCode.UpArrow) ? nav.onUp : GetKeyDown(KeyCode.DownArrow) ? nav.onDown
			: GetKeyDown(KeyCode.LeftArrow) ? nav.onLeft : GetKeyDown(KeyCode.RightArrow) ? nav.onRight
			: y > 0 ? nav.onUp : y < 0 ? nav.onDown : x < 0 ? nav.onLeft : x > 0 ? nav.onRight : null;
		if (next != null && next.activeInHierarchy) {
			selectedObject = next;
		}
	}

	/// <summary>
	/// The axis' sign on the frame it passes 0.5, after it was back near rest; else 0.
	/// </summary>
	private static int Push(float value, ref bool held) {
		bool was = held;
		held = Mathf.Abs(value) > (was ? 0.2f : 0.5f);
		return held && !was ? Math.Sign(value) : 0;
	}
}
