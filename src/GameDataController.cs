using UnityEngine;

/// <summary>
/// Keeps the player's settings, the session count and the device tier, saved from one launch to the
/// next.
/// </summary>
public class GameDataController {
	private const string AUDIO_KEY = "AudioEnabled";
	private const string DATA_COLLECTION_KEY = "DataCollectionEnabled";
	private const string SESSION_KEY = "SessionNum";
	private const string DEVICE_KEY = "EquivalentDevice";

	public bool AudioEnabled {
		get { return PlayerPrefs.GetInt(AUDIO_KEY, 1) == 1; }
		set { PlayerPrefs.SetInt(AUDIO_KEY, value ? 1 : 0); }
	}

	public bool DataCollectionEnabled {
		get { return PlayerPrefs.GetInt(DATA_COLLECTION_KEY, 1) == 1; }
		set { PlayerPrefs.SetInt(DATA_COLLECTION_KEY, value ? 1 : 0); }
	}

	/// <summary>
	/// The first launch is session 1.
	/// </summary>
	public int SessionNum {
		get { return PlayerPrefs.GetInt(SESSION_KEY, 0); }
	}

	public void CountSession() {
		PlayerPrefs.SetInt(SESSION_KEY, SessionNum + 1);
	}

	public EquivalentDevice.DEVICE GetSavedDevice(EquivalentDevice.DEVICE defaultDevice) {
		return (EquivalentDevice.DEVICE)PlayerPrefs.GetInt(DEVICE_KEY, (int)defaultDevice);
	}

	public void SetSavedDevice(EquivalentDevice.DEVICE device) {
		PlayerPrefs.SetInt(DEVICE_KEY, (int)device);
	}
}
