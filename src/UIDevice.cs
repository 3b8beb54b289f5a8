/*
 * Keeps controller focus on a screen's default widget. ScreenShow stores that widget and selects
 * it only when a controller is attached. InControl events, subscribed on the first ScreenShow,
 * select it later if a device becomes active or attaches while nothing is selected. ScreenHide
 * clears both the stored widget and the selection.
 */
using InControl;
using UnityEngine;

public static class UIDevice
{
	/// <summary>
	/// Ensures the InControl handlers are subscribed only once, however many screens are shown.
	/// </summary>
	private static bool s_addedEvents = false;
	private static UIWidget s_defaultSelected = null;

	public static void ScreenShow(UIWidget defaultSelected)
	{
		s_defaultSelected = defaultSelected;
		if (s_defaultSelected != null && ControllerIsAttached())
		{
			UICamera.selectedObject = s_defaultSelected.gameObject;
		}
		else
		{
			UICamera.selectedObject = null;
		}

		if (!s_addedEvents)
		{
			InputManager.OnActiveDeviceChanged += OnActiveDeviceChanged;
			InputManager.OnDeviceAttached += OnDeviceAttached;
			s_addedEvents = true;
		}
	}

	public static void ScreenHide()
	{
		s_defaultSelected = null;
		UICamera.selectedObject = null;
	}

	public static bool ControllerIsAttached()
	{
		foreach(InputDevice device in InputManager.Devices) {
			// A device with the one excluded name does not count as a controller.
			if (device.IsAttached && device.Name != "Storm Rush") {
				return true;
			}
		}
		return false;
	}

	private static void OnActiveDeviceChanged(InputDevice device)
	{
		// The default is filled in only when nothing is selected, so an existing selection is
		// kept.
		if (s_defaultSelected != null && device != InputDevice.Null && UICamera.selectedObject == null) {
			UICamera.selectedObject = s_defaultSelected.gameObject;
		}
	}

	private static void OnDeviceAttached(InputDevice device)
	{
		// Same rule as above, for a newly attached device.
		if (s_defaultSelected != null && device != InputDevice.Null && UICamera.selectedObject == null) {
			UICamera.selectedObject = s_defaultSelected.gameObject;
		}
	}
}
