// Stand-in for the input library's InputControlType: the controls that the game and the devices here name.
namespace InControl {
	public enum InputControlType {
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton, RightStickButton,
		DPadUp, DPadDown, DPadLeft, DPadRight, LeftBumper, RightBumper,
		Action1, Action2, Action3, Action4, Back, Start, Pause
	}
}
