// Stand-in for the input library's InputControlSource: where a mapped control reads its state.
namespace InControl {
	public interface InputControlSource {
		float GetValue(InputDevice inputDevice);
		bool GetState(InputDevice inputDevice);
	}
}
