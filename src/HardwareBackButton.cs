using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// Offers each press of the back control to the listeners in the order they registered, until one
/// of them handles it.
/// </summary>
public class HardwareBackButton : MonoBehaviour {
	public delegate bool Pressed();

	private static List<Pressed> s_listeners = new List<Pressed>();

	public static void RegisterListener(Pressed listener) {
		s_listeners.Add(listener);
	}

	private void Update() {
		if (InputManager.ActiveDevice.GetControl(InputControlType.Back).WasPressed) {
			foreach (Pressed listener in s_listeners.ToArray()) {
				if (listener()) {
					break;
				}
			}
		}
	}
}
