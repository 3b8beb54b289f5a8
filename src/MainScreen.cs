/*
 * Runs the title screen with the classic and rush mode buttons and a shared bar of bottom buttons.
 * Initialise stores the bottom bar, its three callbacks and the main controller, sets the title
 * font size and builds the slide tweens, so it must run before Show. Show fades and slides the
 * screen in, shows the bottom bar and rebuilds key navigation between the mode buttons and the
 * bottom buttons. While the screen is visible, Space starts classic mode and the hardware back key
 * quits the application. Hide reverses Show only when the screen is visible.
 */
using System;
using UnityEngine;
using InControl;

public class MainScreen : MonoBehaviour, IGameScreen {
	public const float SHOW_ALPHA = 1.0f;
	
	public float OUT_OFFSET;
	public UIWidget Title;
	public UIWidget ClassicModeButton;
	public UIWidget RushModeButton;
	public UILabel GameNameLabel;
	
	private TransitionTweenCollection m_tweens;
	private BottomButtons m_bottomButtons;
	private Action m_onShowLeaderboard;
	private Action m_onShowAchievements;
	private Action m_onShowCredits;
	private MainController m_mainController;
	private UIPanel m_panel;
	private bool m_visible;

	//==========================
	
	private void Awake() {
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0.0f;
	}
	
	private void Update() {
		if (m_visible) {
			// The keyboard Space shortcut works only while this screen is visible.
			if (Input.GetKeyDown(KeyCode.Space)) {
				m_mainController.TryStartGame(GameplayController.GAME_MODE.CLASSIC);
			}
		}
	}
	
	public void Initialise(BottomButtons bottomButtons, Action onShowLeaderboard, Action onShowAchievements, Action onShowCredits, MainController mainController) {
		m_bottomButtons = bottomButtons;
		m_onShowLeaderboard = onShowLeaderboard;
		m_onShowAchievements = onShowAchievements;
		m_onShowCredits = onShowCredits;
		m_mainController = mainController;
		InitialiseGameNameLabelFontSize(I2.Loc.LocalizationManager.CurrentLanguage);
		HardwareBackButton.RegisterListener(OnHardwareBack);
	}
	
	private void InitialiseGameNameLabelFontSize(string language) {
		// The transition tweens are created here, so Show depends on Initialise having run first.
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;
		// The language name is lowercased before matching. A name containing "japanese" gets size
		// 110, and one containing "chinese" or "korean" gets 140. Any other language keeps the
		// size set in the scene.
		string lang = language.ToLower();
		if (lang.Contains("japanese")) {
			GameNameLabel.fontSize = 110;
		} else if (lang.Contains("chinese") || lang.Contains("korean")) {
			GameNameLabel.fontSize = 140;
		}
	}
	
	public void Show(float time, float delay, Action onBackPressed = null) {
		UIHelper.TweenAlphaTo(gameObject, SHOW_ALPHA, time, delay);
		m_tweens.TweenIn(time, delay, true);
		// RefreshNavigation is passed to the bottom bar so the bar can rebuild the links itself.
		// It is also called right after Show for the buttons present now.
		m_bottomButtons.Show(time, delay, m_onShowLeaderboard, m_onShowAchievements, m_onShowCredits, RefreshNavigation);
		RefreshNavigation();
		
		// The classic button is passed to UIDevice.ScreenShow, and UIDevice.ScreenHide is called
		// in Hide.
		UIDevice.ScreenShow(ClassicModeButton);
		m_visible = true;
	}
	
	private void RefreshNavigation() {
		UIKeyNavigation ClassicButtonNav = ClassicModeButton.GetComponent<UIKeyNavigation>();
		UIKeyNavigation RushButtonNav = RushModeButton.GetComponent<UIKeyNavigation>();
		
		UIKeyNavigation[] modeButtons = new UIKeyNavigation[] {ClassicButtonNav, RushButtonNav};
		UIKeyNavigation[] bottomButtons = m_bottomButtons.GetComponentsInChildren<UIKeyNavigation>();
		
		// Links the two mode buttons to each other left and right, then links them up and down
		// with the bottom bar's buttons.
		NavigationHelper.RefreshLeftRightNavigation(modeButtons);
		NavigationHelper.RefreshUpDownNavigation(modeButtons, bottomButtons);
	}
	
	public void Hide(float time, float delay) {
		if (m_visible) {
			UIHelper.TweenAlphaTo(gameObject, 0.0f, time, delay);
			m_tweens.TweenOut(time, delay, true);
			m_bottomButtons.Hide(time, delay);
			UIDevice.ScreenHide();
			m_visible = false;
		}
	}
	
	public void StartClassicMode() {
		m_mainController.TryStartGame(GameplayController.GAME_MODE.CLASSIC);
	}
	
	public void StartRushMode() {
		m_mainController.TryStartGame(GameplayController.GAME_MODE.RUSH);
	}

	public void DisableLeaderboardButton() {
		m_bottomButtons.DisableLeaderboardButton();
	}

	private TransitionTweenCollection CreateTweens() {
		TransitionTweenInitialiser[] tweens = {
			new TransitionTweenInitialiser(Title, new Vector3(0.0f, OUT_OFFSET, 0.0f)),
			new TransitionTweenInitialiser(ClassicModeButton, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(RushModeButton, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
    	};
		return new TransitionTweenCollection(tweens);
	}
	
	private bool OnHardwareBack() {
		if (m_visible) {
			// On the main screen, back quits the application instead of going to an earlier
			// screen. The method returns true to report that the press was handled.
			Application.Quit();
			return true;
		} 
		return false;
	}
}
