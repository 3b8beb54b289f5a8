// Stand-in for the input library's InputControlMapping: a source that drives a device's control.
namespace InControl {
	public class InputControlMapping {
		public string Handle;
		public InputControlType Target;
		public InputControlSource Source;
	}
}
