// Stand-in for the UI toolkit's UIButton: a click runs its list of delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// Sent as a message by the UI camera or the host; a disabled button ignores it.
	/// </summary>
	public void OnClick() {
		if (enabled) {
			EventDelegate.Execute(onClick);
		}
	}
}
