// Stand-in for the input library's InputManager: the devices, the active one, and AttachJoystick for the host's pad (the host has no analogue input: the pad's d-pad reads the arrow keys).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl {
	public static class InputManager {
		public static readonly List<InputDevice> Devices = new List<InputDevice>();

		private static InputDevice s_activeDevice = InputDevice.Null;
		private static int s_updatedFrame = -1;

		public static event Action<InputDevice> OnActiveDeviceChanged;
		public static event Action<InputDevice> OnDeviceAttached;

		/// <summary>
		/// The device that last had a control go down (on a tie, the earliest attached); the first
		/// attached until then.
		/// </summary>
		public static InputDevice ActiveDevice {
			get {
				Update();
				return s_activeDevice;
			}
		}

		public static void AttachDevice(InputDevice device) {
			device.IsAttached = true;
			Devices.Add(device);
			OnDeviceAttached?.Invoke(device);
			if (s_activeDevice == InputDevice.Null) {
				SetActiveDevice(device);
			}
		}

		/// <summary>
		/// Attaches a pad whose buttons 0-9 are Joystick1Button0-9 and whose d-pad is the arrow keys.
		/// </summary>
		public static void AttachJoystick(string name) {
			InputControlType[] targets = {
				InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
				InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.Back, InputControlType.Start,
				InputControlType.LeftStickButton, InputControlType.RightStickButton,
				InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight
			};
			KeyCode[] arrows = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
			InputControlMapping[] mappings = new InputControlMapping[targets.Length];
			for (int i = 0; i < targets.Length; i++) {
				mappings[i] = new InputControlMapping { Target = targets[i], Source = new UnityKeyCodeSource(i < 10 ? KeyCode.Joystick1Button0 + i : arrows[i - 10]) };
			}
			AttachDevice(new InputDevice(name, mappings));
		}

		/// <summary>
		/// Updates every device once a frame, whichever of InControlManager or a reader comes first.
		/// </summary>
		internal static void Update() {
			if (s_updatedFrame == Time.frameCount) {
				return;
			}
			s_updatedFrame = Time.frameCount;
			InputDevice wentDown = null;
			foreach (InputDevice device in Devices) {
				if (device.Update() && wentDown == null) {
					wentDown = device;
				}
			}
			if (wentDown != null && wentDown != s_activeDevice) {
				SetActiveDevice(wentDown);
			}
		}

		private static void SetActiveDevice(InputDevice device) {
			s_activeDevice = device;
			OnActiveDeviceChanged?.Invoke(device);
		}
	}
}
