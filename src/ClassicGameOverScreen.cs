/*
 * Runs the classic-mode game-over screen: it shows the run time, the best time and a new-record
 * badge, with an Again button and the shared bottom bar. Initialise links it to the controllers
 * and registers for hardware back. Show builds the tween collection on first use, fills the
 * labels, tweens the elements in, and shows the bottom bar with this screen's callbacks. m_visible
 * limits the Space-key restart, back handling and Hide to the time the screen is showing.
 */
using UnityEngine;

public class ClassicGameOverScreen : MonoBehaviour, IGameScreen {

	public const float SHOW_ALPHA = 1f;

	public float OUT_OFFSET;
	public UILabel TimeLabel;
	public UILabel NewRecordLabel;
	public UILabel RecordTimeLabel;
	public UILabel RecordLabel;
	public UISprite AgainButton;
	public UIWidget HomeButton;

	private TransitionTweenCollection m_tweens;

	private GameplayController m_gameplayController;
	private GameStatsController m_gameStatsController;

	private System.Action m_onShowMain;

	private BottomButtons m_bottomButtons;
	private System.Action m_onShowLeaderboard;
	private System.Action m_onShowAchievements;
	private System.Action m_onShowCredits;

	private MainController m_mainController;

	private UIPanel m_panel;

	private bool m_visible;
	
	void Awake()
	{
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0f;

		m_visible = false;
	}

	void Update()
	{
		// Space restarts the game only while this screen is visible.
		if(m_visible && Input.GetKeyDown(KeyCode.Space)) // Space bar
		{
			m_mainController.RestartGame();
		}
	}
	
	public void Initialise(BottomButtons bottomButtons,
	                       System.Action onShowLeaderboard,
	                       System.Action onShowAchievements,
	                       System.Action onShowCredits,
	                       System.Action onShowMain,
	                       MainController mainController)
	{
		m_bottomButtons = bottomButtons;
		m_onShowLeaderboard = onShowLeaderboard;
		m_onShowAchievements = onShowAchievements;
		m_onShowCredits = onShowCredits;
		m_mainController = mainController;
		m_gameplayController = mainController.GameplayController;
		m_gameStatsController = mainController.GameStatsController;
		
		m_onShowMain = onShowMain;

		HardwareBackButton.RegisterListener(OnHardwareBack);
	}
	
	public void Show(float time, float delay, System.Action onBackPressed = null)
	{
		// Created on the first Show and reused afterwards.
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;

		UIHelper.TweenAlphaTo(gameObject, SHOW_ALPHA, time, delay);

		ClassicGameMode classicMode = m_gameplayController.GameMode(GameplayController.GAME_MODE.CLASSIC) as ClassicGameMode;
		// If the mode is not a ClassicGameMode, the time label shows a placeholder and the record
		// badge is hidden.
		TimeLabel.text = classicMode != null ? classicMode.GameTime.ToString("F2") : "WRONG MODE";

		NewRecordLabel.gameObject.SetActive(classicMode != null ? m_gameStatsController.IsRecordTime(classicMode.GameTime) : false);
		RecordTimeLabel.text = m_gameStatsController.BestTime.ToString("F2");

		// Reset new record label
		m_tweens[NewRecordLabel].Refresh();
		m_tweens[RecordLabel].Refresh();

		m_tweens.TweenIn(time, delay, true);

		// Passing RefreshNavigation lets the bottom bar relink this screen's buttons after it
		// rebuilds its own.
		m_bottomButtons.Show(time, delay, m_onShowLeaderboard, m_onShowAchievements, m_onShowCredits, RefreshNavigation);

		RefreshNavigation();

		UIDevice.ScreenShow(AgainButton);
		m_visible = true;
	}

	private void RefreshNavigation()
	{
		var againButton = AgainButton.GetComponent<UIKeyNavigation>();
		var homeButton = HomeButton.GetComponent<UIKeyNavigation>();
		var bottomButtons = m_bottomButtons.GetComponentsInChildren<UIKeyNavigation>();

		NavigationHelper.RefreshLeftRightNavigation(new UIKeyNavigation[]{homeButton, againButton});
		// Again moves down into the bottom bar, and the bottom buttons move up to Again.
		NavigationHelper.RefreshUpDownNavigation(new UIKeyNavigation[]{againButton}, bottomButtons);

		// These are set after the helpers so they win. Home goes down to Again and Again goes up
		// to Home.
		homeButton.onDown = againButton.gameObject;
		againButton.onUp = homeButton.gameObject;
	}
	
	public void Hide(float time, float delay)
	{
		// Guarded so a Hide on a screen that is not showing starts no tweens.
		if(m_visible)
		{
			UIHelper.TweenAlphaTo(gameObject, 0f, time, delay);
			
			m_tweens.TweenOut(time, delay, true);

			m_bottomButtons.Hide(time, delay);
			
			UIDevice.ScreenHide();
			m_visible = false;
		}
	}
	
	public void RestartGame()
	{
		m_mainController.RestartGame();
	}

	public void ShowMain()
	{
		m_onShowMain();
	}

	public void DisableLeaderboardButton()
	{
		m_bottomButtons.DisableLeaderboardButton();
	}

	private TransitionTweenCollection CreateTweens()
	{
		TransitionTweenInitialiser[] initialisers = new TransitionTweenInitialiser[]{
			new TransitionTweenInitialiser(TimeLabel, new Vector3(0f, -OUT_OFFSET, 0f)),
			new TransitionTweenInitialiser(NewRecordLabel, new Vector3(OUT_OFFSET, 0f, 0f)),
			new TransitionTweenInitialiser(RecordTimeLabel, new Vector3(-OUT_OFFSET, 0f, 0f)),
			new TransitionTweenInitialiser(RecordLabel, new Vector3(OUT_OFFSET, 0f, 0f)),
			new TransitionTweenInitialiser(AgainButton, new Vector3(0f, -OUT_OFFSET, 0f)),
		};

		return new TransitionTweenCollection(initialisers);
	}

	/// <summary>
	/// Returns true only when the screen was visible and handled the press.
	/// </summary>
	private bool OnHardwareBack()
	{
		if(m_visible)
		{
			m_onShowMain();
			return true;
		}
		return false;
	}
}
