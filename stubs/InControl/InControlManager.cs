// Stand-in for the input library's InControlManager: attaches a device for each named custom profile and updates the input each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl {
	public class InControlManager : MonoBehaviour {
		/// <summary>
		/// Class names of CustomInputDeviceProfile types; set before the object is enabled.
		/// </summary>
		public List<string> customProfiles = new List<string>();

		void OnEnable() {
			foreach (string profileName in customProfiles) {
				Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == profileName && typeof(CustomInputDeviceProfile).IsAssignableFrom(t));
				CustomInputDeviceProfile profile = (CustomInputDeviceProfile)Activator.CreateInstance(type);
				InputManager.AttachDevice(new InputDevice(profile.Name, profile.ButtonMappings));
			}
		}

		void Update() {
			InputManager.Update();
		}
	}
}
