// Stand-in for the input library's UnityKeyCodeSource: a button held while any of its keys is held.
using System.Linq;
using UnityEngine;

namespace InControl {
	public class UnityKeyCodeSource : InputControlSource {
		private KeyCode[] m_keyCodes;

		public UnityKeyCodeSource(params KeyCode[] keyCodes) {
			m_keyCodes = keyCodes;
		}

		public float GetValue(InputDevice inputDevice) {
			return GetState(inputDevice) ? 1f : 0f;
		}

		public bool GetState(InputDevice inputDevice) {
			return m_keyCodes.Any(Input.GetKey);
		}
	}
}
