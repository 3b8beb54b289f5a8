// Stand-in for the input library's InputControl: a button pressed while any of its sources is, with the edges of the last update.
using System.Collections.Generic;

namespace InControl {
	public class InputControl {
		internal List<InputControlSource> m_sources = new List<InputControlSource>();

		public bool IsPressed { get; private set; }
		public bool WasPressed { get; private set; }
		public bool WasReleased { get; private set; }

		internal void Update(InputDevice device) {
			bool wasPressed = IsPressed;
			IsPressed = m_sources.Exists(s => s.GetState(device));
			WasPressed = IsPressed && !wasPressed;
			WasReleased = wasPressed && !IsPressed;
		}
	}
}
