// Stand-in for the input library's InputDevice: controls made from mappings; an unmapped control is never pressed.
using System.Collections.Generic;

namespace InControl {
	public class InputDevice {
		public static readonly InputDevice Null = new InputDevice("NullInputDevice");

		private static readonly InputControl s_unmapped = new InputControl();
		private Dictionary<InputControlType, InputControl> m_controls = new Dictionary<InputControlType, InputControl>();

		public string Name { get; private set; }
		public bool IsAttached { get; internal set; }
		public TwoAxisInputControl LeftStick { get; private set; }
		public TwoAxisInputControl DPad { get; private set; }

		public InputDevice(string name, params InputControlMapping[] mappings) {
			Name = name;
			foreach (InputControlMapping mapping in mappings) {
				InputControl control;
				if (!m_controls.TryGetValue(mapping.Target, out control)) {
					m_controls[mapping.Target] = control = new InputControl();
				}
				control.m_sources.Add(mapping.Source);
			}
			LeftStick = new TwoAxisInputControl(GetControl(InputControlType.LeftStickLeft), GetControl(InputControlType.LeftStickRight), GetControl(InputControlType.LeftStickDown), GetControl(InputControlType.LeftStickUp));
			DPad = new TwoAxisInputControl(GetControl(InputControlType.DPadLeft), GetControl(InputControlType.DPadRight), GetControl(InputControlType.DPadDown), GetControl(InputControlType.DPadUp));
		}

		public InputControl LeftBumper {
			get { return GetControl(InputControlType.LeftBumper); }
		}

		public InputControl RightBumper {
			get { return GetControl(InputControlType.RightBumper); }
		}

		public float LeftStickX {
			get { return LeftStick.X; }
		}

		public float LeftStickY {
			get { return LeftStick.Y; }
		}

		public float DPadX {
			get { return DPad.X; }
		}

		public float DPadY {
			get { return DPad.Y; }
		}

		/// <summary>
		/// An unmapped type gives one shared control with no sources, where InControl returns
		/// InputControl.Null.
		/// </summary>
		public InputControl GetControl(InputControlType type) {
			InputControl control;
			return m_controls.TryGetValue(type, out control) ? control : s_unmapped;
		}

		/// <summary>
		/// Reads every control from its sources; true when one went down.
		/// </summary>
		internal bool Update() {
			bool wentDown = false;
			foreach (InputControl control in m_controls.Values) {
				control.Update(this);
				wentDown |= control.WasPressed;
			}
			return wentDown;
		}
	}
}
