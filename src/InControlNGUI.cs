/*
 * Sends NGUI's key and axis queries through InControl's active device, so a gamepad can drive the
 * menus. OnEnable replaces UICamera's GetKey, GetKeyDown, GetKeyUp and GetAxis delegates with the
 * static methods here. The three key methods map Joystick1Button0 through Joystick1Button9 to
 * named InControl controls and pass every other key code to Unity's Input. GetAxis reads only the
 * active device and knows only the "Horizontal" and "Vertical" names.
 */
using InControl;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(InControlManager))]
public class InControlNGUI : MonoBehaviour {
	static Dictionary<string, int> axmap;
	
	void OnEnable() {
		UICamera.GetKey = GetKey;
		UICamera.GetKeyDown = GetKeyDown;
		UICamera.GetKeyUp = GetKeyUp;
		UICamera.GetAxis = GetAxis;
	}
	
	static bool GetKeyDown(KeyCode key) {
		// Joystick codes sit at or above Joystick1Button0 in Unity's KeyCode enum, so keyboard and
		// mouse keys skip the switch. Joystick codes past Button9 fall through it to
		// Input.GetKeyDown.
		if (key >= KeyCode.Joystick1Button0) {
			InputDevice activeDevice = InputManager.ActiveDevice;
			switch (key) {
			// Buttons 0–3 map to Action1–4, buttons 4 and 5 to the bumpers, 6 to Back, 7 to Start
			// and 8 and 9 to the stick clicks. GetKey and GetKeyUp repeat the same table, so a
			// change to the mapping must be made in all three methods.
			case KeyCode.Joystick1Button0: return activeDevice.GetControl(InputControlType.Action1).WasPressed;
			case KeyCode.Joystick1Button1: return activeDevice.GetControl(InputControlType.Action2).WasPressed;
			case KeyCode.Joystick1Button2: return activeDevice.GetControl(InputControlType.Action3).WasPressed;
			case KeyCode.Joystick1Button3: return activeDevice.GetControl(InputControlType.Action4).WasPressed;
				
			case KeyCode.Joystick1Button4: return activeDevice.GetControl(InputControlType.LeftBumper).WasPressed;
			case KeyCode.Joystick1Button5: return activeDevice.GetControl(InputControlType.RightBumper).WasPressed;
			case KeyCode.Joystick1Button6: return activeDevice.GetControl(InputControlType.Back).WasPressed;
			case KeyCode.Joystick1Button7: return activeDevice.GetControl(InputControlType.Start).WasPressed;
			case KeyCode.Joystick1Button8: return activeDevice.GetControl(InputControlType.LeftStickButton).WasPressed;
			case KeyCode.Joystick1Button9: return activeDevice.GetControl(InputControlType.RightStickButton).WasPressed;
			}
		}
		return Input.GetKeyDown(key);
	}
	
	static bool GetKey(KeyCode key) {
		if (key >= KeyCode.Joystick1Button0) {
			InputDevice activeDevice = InputManager.ActiveDevice;
			switch (key) {
			// Uses IsPressed, so the result stays true for every frame the control is held, not
			// only on the first frame.
			case KeyCode.Joystick1Button0: return activeDevice.GetControl(InputControlType.Action1).IsPressed;
			case KeyCode.Joystick1Button1: return activeDevice.GetControl(InputControlType.Action2).IsPressed;
			case KeyCode.Joystick1Button2: return activeDevice.GetControl(InputControlType.Action3).IsPressed;
			case KeyCode.Joystick1Button3: return activeDevice.GetControl(InputControlType.Action4).IsPressed;
				
			case KeyCode.Joystick1Button4: return activeDevice.GetControl(InputControlType.LeftBumper).IsPressed;
			case KeyCode.Joystick1Button5: return activeDevice.GetControl(InputControlType.RightBumper).IsPressed;
			case KeyCode.Joystick1Button6: return activeDevice.GetControl(InputControlType.Back).IsPressed;
			case KeyCode.Joystick1Button7: return activeDevice.GetControl(InputControlType.Start).IsPressed;
			case KeyCode.Joystick1Button8: return activeDevice.GetControl(InputControlType.LeftStickButton).IsPressed;
			case KeyCode.Joystick1Button9: return activeDevice.GetControl(InputControlType.RightStickButton).IsPressed;
			}
		}
		return Input.GetKey(key);
	}
	
	static bool GetKeyUp(KeyCode key) {
		if (key >= KeyCode.Joystick1Button0) {
			InputDevice activeDevice = InputManager.ActiveDevice;
			switch (key) {
			// Uses WasReleased, which is true only on the frame the control goes up.
			case KeyCode.Joystick1Button0: return activeDevice.GetControl(InputControlType.Action1).WasReleased;
			case KeyCode.Joystick1Button1: return activeDevice.GetControl(InputControlType.Action2).WasReleased;
			case KeyCode.Joystick1Button2: return activeDevice.GetControl(InputControlType.Action3).WasReleased;
			case KeyCode.Joystick1Button3: return activeDevice.GetControl(InputControlType.Action4).WasReleased;
				
			case KeyCode.Joystick1Button4: return activeDevice.GetControl(InputControlType.LeftBumper).WasReleased;
			case KeyCode.Joystick1Button5: return activeDevice.GetControl(InputControlType.RightBumper).WasReleased;
			case KeyCode.Joystick1Button6: return activeDevice.GetControl(InputControlType.Back).WasReleased;
			case KeyCode.Joystick1Button7: return activeDevice.GetControl(InputControlType.Start).WasReleased;
			case KeyCode.Joystick1Button8: return activeDevice.GetControl(InputControlType.LeftStickButton).WasReleased;
			case KeyCode.Joystick1Button9: return activeDevice.GetControl(InputControlType.RightStickButton).WasReleased;
			}
		}
		return Input.GetKeyUp(key);
	}
	
	/// <summary>
	/// Any axis name other than "Horizontal" or "Vertical", and any axis with no input active,
	/// returns 0.
	/// </summary>
	static float GetAxis(string name) {
		InputDevice activeDevice = InputManager.ActiveDevice;
		switch (name) {
		case "Horizontal":
			// Inputs are checked in order: the left stick first, then the D-pad, then the bumpers.
			// The first one pressed decides the value, so the stick wins over a D-pad held at the
			// same time.
			if (activeDevice.LeftStick.IsPressed) {
				return activeDevice.LeftStickX;
			}
			if (activeDevice.DPad.IsPressed) {
				return activeDevice.DPadX;
			}
			// The bumpers give a full step of -1 for left and 1 for right, which lets them move
			// menu focus sideways.
			if (activeDevice.LeftBumper.IsPressed) {
				return -1.0f;
			}
			if (activeDevice.RightBumper.IsPressed) {
				return 1.0f;
			}
			break;
		case "Vertical":
			if (activeDevice.LeftStick.IsPressed) {
				return activeDevice.LeftStickY;
			}
			if (activeDevice.DPad.IsPressed) {
				return activeDevice.DPadY;
			}
			// Vertical has no bumper fallback, so only the stick or the D-pad can move focus up
			// and down.
			break;
		}
		return 0.0f;
	}
}
