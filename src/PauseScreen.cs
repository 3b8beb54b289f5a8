/*
 * Drives the pause overlay. It fades in its panel, slides Resume and Restart in from opposite
 * sides, shows the shared bottom buttons and builds controller navigation. Initialise must run
 * before Show, which uses the bottom buttons and callbacks it stores. Tweens are built on the
 * first Show and reused after that. m_visible gates Hide, the Start/Pause check in Update and the
 * hardware back handler, so each acts only while the screen is shown.
 */
using InControl;
using System;
using UnityEngine;

public class PauseScreen : MonoBehaviour, IGameScreen
{
	public const float SHOW_ALPHA = 1.0F;

	/// <summary>
	/// Sideways distance Resume and Restart sit from their resting spots when out. Resume goes left
	/// by this amount and Restart goes right.
	/// </summary>
	public float OUT_OFFSET;
	public UIWidget ResumeButton;
	public UIWidget RestartButton;
	public UIWidget HomeButton;

	private TransitionTweenCollection m_tweens;
	private BottomButtons m_bottomButtons;
	private Action m_onShowLeaderboard;
	private Action m_onShowAchievements;
	private Action m_onShowCredits;
	private MainController m_mainController;
	private Action m_onShowMain;

	private UIPanel m_panel;
	private bool m_visible;

	private void Awake()
	{
		m_panel = gameObject.GetComponent<UIPanel>();
		// The panel starts transparent, so the screen is unseen until Show fades it in.
		m_panel.alpha = 0.0F;
	}

	public void Initialise(BottomButtons bottomButtons, Action onShowLeaderboard, Action onShowAchievements, Action onShowCredits, Action onShowMain, Action onRestart, Action onResume, MainController mainController)
	{
		m_bottomButtons = bottomButtons;
		m_onShowLeaderboard = onShowLeaderboard;
		m_onShowAchievements = onShowAchievements;
		m_onShowCredits = onShowCredits;
		m_mainController = mainController;
		m_onShowMain = onShowMain;
		// OnHardwareBack ignores presses unless the screen is visible.
		HardwareBackButton.RegisterListener(OnHardwareBack);
	}

	public void Show(float time, float delay, Action onBackPressed = null)
	{
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;

		UIHelper.TweenAlphaTo(gameObject, SHOW_ALPHA, time, delay);

		// Passing true snaps each widget to its out position first, so the slide starts from the
		// same place every time.
		m_tweens.TweenIn(time, delay, true);
		m_bottomButtons.Show(time, delay, m_onShowLeaderboard, m_onShowAchievements, m_onShowCredits, RefreshNavigation);

		RefreshNavigation();
		// Resume becomes the default selection for controllers.
		UIDevice.ScreenShow(ResumeButton);

		m_visible = true;
	}

	private void RefreshNavigation()
	{
		// Home, Resume and Restart form one left/right ring. Resume and Restart link down to the
		// nearest bottom-bar button, and each bar button links up to the nearer of the two.
		UIKeyNavigation resumeKey = ResumeButton.GetComponent<UIKeyNavigation>();
		UIKeyNavigation restartKey = RestartButton.GetComponent<UIKeyNavigation>();
		UIKeyNavigation homeKey = HomeButton.GetComponent<UIKeyNavigation>();

		UIKeyNavigation[] topButtons = m_bottomButtons.GetComponentsInChildren<UIKeyNavigation>();
		UIKeyNavigation[] middleButtons = new UIKeyNavigation[] { homeKey, resumeKey, restartKey };
		UIKeyNavigation[] bottomButtons = new UIKeyNavigation[] { resumeKey, restartKey };

		NavigationHelper.RefreshLeftRightNavigation(middleButtons);
		// The array named topButtons holds the bar children but is passed as the lower row. As a
		// result Resume and Restart get onDown links and the bar gets onUp links.
		NavigationHelper.RefreshUpDownNavigation(bottomButtons, topButtons);

		// This must follow the up/down refresh, which clears Resume's onUp. Restart's onUp stays
		// null.
		homeKey.onDown = resumeKey.gameObject;
		resumeKey.onUp = homeKey.gameObject;
	}

	public void Hide(float time, float delay)
	{
		if (m_visible) {
			UIHelper.TweenAlphaTo(gameObject, 0.0F, time, delay);

			// Passing true snaps each widget to its in position before it slides out.
			m_tweens.TweenOut(time, delay, true);
			m_bottomButtons.Hide(time, delay);

			UIDevice.ScreenHide();

			m_visible = false;
		}
	}

	private void Update()
	{
		if (m_visible) {
			// Only a new press resumes, so the button that paused, still held, does not.
			if (InputManager.ActiveDevice.GetControl(InputControlType.Start).WasPressed ||
			    InputManager.ActiveDevice.GetControl(InputControlType.Pause).WasPressed) {
				Resume();
			}
		}
	}

	public void Resume()
	{
		m_mainController.ResumeGame();
	}

	public void Restart()
	{
		m_mainController.RestartGame();
	}

	public void ToMain()
	{	
		m_onShowMain();
	}

	public void DisableLeaderboardButton()
	{
		m_bottomButtons.DisableLeaderboardButton();
	}

	private TransitionTweenCollection CreateTweens()
	{
		// Home has no tween, so it stays in place while the other two slide.
		TransitionTweenInitialiser[] initialisers =
		{
			new TransitionTweenInitialiser(ResumeButton, new Vector3(-OUT_OFFSET,	0.0F, 0.0F)),
			new TransitionTweenInitialiser(RestartButton, new Vector3(OUT_OFFSET,	0.0F, 0.0F))
		};

		return new TransitionTweenCollection(initialisers);
	}

	private bool OnHardwareBack()
	{
		// Returns true only when it acted, sending the player to the main screen.
		if (m_visible) {
			m_onShowMain();
			return true;
		}
		return false;
	}
}
