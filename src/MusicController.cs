using UnityEngine;

/// <summary>
/// Plays the game's sounds, silent while audio is off in the settings.
/// </summary>
public class MusicController : MonoBehaviour {
	private AudioSource m_timeOutBeep;
	private GameDataController m_gameDataController;

	public void Initialise(GameDataController gameDataController) {
		m_gameDataController = gameDataController;
		m_timeOutBeep = gameObject.AddComponent<AudioSource>();
		// Placeholder sound: a named clip with no samples.
		m_timeOutBeep.clip = AudioClip.Create("TimeOutBeep", 1, 1, 44100, false);
	}

	public void OnRushModeTimeOutBeep() {
		if (m_gameDataController.AudioEnabled) {
			m_timeOutBeep.Play();
		}
	}
}
