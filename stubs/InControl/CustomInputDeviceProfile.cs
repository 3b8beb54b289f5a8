// Stand-in for the input library's CustomInputDeviceProfile: a named set of mappings that InControlManager makes a device of.
namespace InControl {
	public class CustomInputDeviceProfile {
		public string Name;
		public string Meta;
		public string[] SupportedPlatforms;
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0];

		protected static InputControlSource KeyCodeButton(params UnityEngine.KeyCode[] keyCodes) {
			return new UnityKeyCodeSource(keyCodes);
		}
	}
}
