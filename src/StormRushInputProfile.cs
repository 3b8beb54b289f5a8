/*
 * Defines an InControl input profile that merges keyboard keys and screen-half touches into two
 * bumper controls plus a Back control.
 */
using InControl;
using UnityEngine;


// @cond nodoc
public class StormRushInputProfile : CustomInputDeviceProfile
{
	public StormRushInputProfile()
	{
		Name = "Storm Rush";
		Meta = "All controls";

		SupportedPlatforms = null;
			
		// Each bumper gets two mappings, one from four keys and one from a touch on that screen
		// half, so either input presses the same control.
		ButtonMappings = new[] {

			new InputControlMapping {
				Handle = "Left Keys",
				Target = InputControlType.LeftBumper,
				Source = KeyCodeButton(
					KeyCode.LeftArrow, KeyCode.A, KeyCode.LeftShift, KeyCode.LeftControl)
			},


			new InputControlMapping {
				Handle = "Left Screen",
				Target = InputControlType.LeftBumper,
				Source = new LRScreenInputControlSource(LRScreenInputControlSource.SCREEN_SIDE.LEFT)
			},


			new InputControlMapping {
				Handle = "Right Keys",
				Target = InputControlType.RightBumper,
				Source = KeyCodeButton(
					KeyCode.RightArrow, KeyCode.D, KeyCode.RightShift, KeyCode.RightControl)
			},

			new InputControlMapping {
				Handle = "Right Screen",
				Target = InputControlType.RightBumper,
				Source = new LRScreenInputControlSource(LRScreenInputControlSource.SCREEN_SIDE.RIGHT)
			},

			new InputControlMapping {
				Handle = "Back",
				Target = InputControlType.Back,
				Source = KeyCodeButton(
					KeyCode.Escape
				)
			},

		};

	}
}
// @endcond
