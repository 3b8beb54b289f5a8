/*
 * Toggles the stored audio setting and shows the On or Off child sprite to match. Awake finds both
 * children by name. Initialise must supply the main controller before Refresh or Toggle, which
 * read the setting through it.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
	MainController m_mainController;
	UIButton m_button;
	UISprite m_on;
	UISprite m_off;

	private void Awake()
	{
		m_button = GetComponent<UIButton>();
		m_on = gameObject.FindChild("On").GetComponent<UISprite>();
		m_off = gameObject.FindChild("Off").GetComponent<UISprite>();
	}

	public void Initialise(MainController mainController)
	{
		m_mainController = mainController;
	}

	public void Refresh()
	{
		RefreshButtonImage();
	}

	public void Toggle()
	{
		m_mainController.GameDataController.AudioEnabled = !m_mainController.GameDataController.AudioEnabled;
		RefreshButtonImage();
	}

	private void RefreshButtonImage()
	{
		// Exactly one of the two sprites is enabled at a time.
		m_on.enabled = m_mainController.GameDataController.AudioEnabled;
		m_off.enabled = !m_mainController.GameDataController.AudioEnabled;
	}
}
