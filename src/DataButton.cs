/*
 * A toggle button for the data-collection flag in GameDataController; it shows the tick sprite
 * when collection is on and the cross when it is off. Start finds the child sprites and Initialise
 * supplies the controller, so both must run before Refresh or Toggle. Toggle flips the flag and
 * redraws.
 */
using UnityEngine;

public class DataButton : MonoBehaviour {

	private MainController m_mainController = null;
	
	private UIButton m_button = null;
	private UISprite m_tick = null;
	private UISprite m_cross = null;

	void Start()
	{
		m_button = GetComponent<UIButton>();
		m_tick = gameObject.FindChild("Tick").GetComponent<UISprite>();
		m_cross = gameObject.FindChild("Cross").GetComponent<UISprite>();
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
		m_mainController.GameDataController.DataCollectionEnabled = !m_mainController.GameDataController.DataCollectionEnabled;
		RefreshButtonImage();
	}

	private void RefreshButtonImage()
	{
		m_tick.enabled = m_mainController.GameDataController.DataCollectionEnabled;
		m_cross.enabled = !m_mainController.GameDataController.DataCollectionEnabled;
	}
}
