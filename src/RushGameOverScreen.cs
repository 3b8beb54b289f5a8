/*
 * Shows the results of a rush run: the distance reached, a new-record marker and the best
 * distance, with play-again and home buttons. Show reads the distance from the rush game mode and
 * the best distance from the stats controller. It must therefore follow Initialise, which caches
 * both controllers from the main controller. Labels are filled before their tweens are refreshed
 * and started, so the slide fits the new text. m_visible gates Hide, the Space restart and the
 * hardware back handler.
 */
using System;
using UnityEngine;

public class RushGameOverScreen : MonoBehaviour, IGameScreen
{
	public const float SHOW_ALPHA = 1.0F;

	/// <summary>
	/// Distance each widget sits from its resting place when out. The distance label and Again
	/// button drop below, and the record labels move sideways.
	/// </summary>
	public float OUT_OFFSET;
	public UILabel DistanceLabel;
	public UILabel NewRecordLabel;
	public UILabel RecordDistanceLabel;
	public UILabel RecordLabel;
	public UISprite AgainButton;
	public UIWidget HomeButton;

	private TransitionTweenCollection m_tweens;

	private GameplayController m_gameplayController;
	private GameStatsController m_gameStatsController;
	private Action m_onShowMain;
	private BottomButtons m_bottomButtons;
	private Action m_onShowLeaderboard;
	private Action m_onShowAchievements;
	private Action m_onShowCredits;
	private MainController m_mainController;

	private UIPanel m_panel;
	private bool m_visible;

	private void Awake()
	{
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0.0F;
		m_visible = false;
	}

	private void Update()
	{
		// GetKeyDown is true only on the frame Space goes down, so holding the key restarts once.
		if (m_visible && Input.GetKeyDown(KeyCode.Space)) {
			m_mainController.RestartGame();
		}
	}

	public void Initialise(BottomButtons bottomButtons, Action onShowLeaderboard, Action onShowAchievements, Action onShowCredits, Action onShowMain, MainController mainController)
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

	public void Show(float time, float delay, Action onBackPressed = null)
	{
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;

		UIHelper.TweenAlphaTo(gameObject, SHOW_ALPHA, time, delay);

		// The rush mode must be a RushGameMode. Otherwise the as-cast yields null and the next
		// line throws.
		RushGameMode rushMode = m_gameplayController.GameMode(GameplayController.GAME_MODE.RUSH) as RushGameMode;
		// A distance of 1234 shows as "1234m".
		DistanceLabel.text = rushMode.Distance.ToString() + "m";

		// The new-record label is active only when the stats controller counts this distance as a
		// record.
		NewRecordLabel.gameObject.SetActive(m_gameStatsController.IsRecordDistance(rushMode.Distance));
		RecordDistanceLabel.text = m_gameStatsController.BestDistance.ToString() + "m";

		// Both record labels are re-anchored after their text and visibility change, so their in
		// and out positions match the new layout. The indexer only knows widgets listed in
		// CreateTweens.
		m_tweens[NewRecordLabel].Refresh();
		m_tweens[RecordLabel].Refresh();

		m_tweens.TweenIn(time, delay, true);
		m_bottomButtons.Show(time, delay, m_onShowLeaderboard, m_onShowAchievements, m_onShowCredits, RefreshNavigation);

		RefreshNavigation();
		// Again becomes the default selection for controllers.
		UIDevice.ScreenShow(AgainButton);

		m_visible = true;
	}

	private void RefreshNavigation()
	{
		// With only Home and Again, the left/right ring links each one both ways to the other.
		UIKeyNavigation againKey = AgainButton.GetComponent<UIKeyNavigation>();
		UIKeyNavigation homeKey = HomeButton.GetComponent<UIKeyNavigation>();

		UIKeyNavigation[] buttons = new UIKeyNavigation[] { againKey };
		UIKeyNavigation[] topButtons = m_bottomButtons.GetComponentsInChildren<UIKeyNavigation>();

		NavigationHelper.RefreshLeftRightNavigation(new UIKeyNavigation[] { homeKey, againKey });
		// Again links down to the nearest bar button. Every bar button links up to Again, since it
		// is the only candidate.
		NavigationHelper.RefreshUpDownNavigation(buttons, topButtons);

		// This must follow the up/down refresh, which clears Again's onUp.
		homeKey.onDown = againKey.gameObject;
		againKey.onUp = homeKey.gameObject;
	}

	public void Hide(float time, float delay)
	{
		if (m_visible) {
			UIHelper.TweenAlphaTo(gameObject, 0.0F, time, delay);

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
		// Home has no tween, so it stays in place while the listed widgets slide.
		TransitionTweenInitialiser[] initialisers =
		{
			new TransitionTweenInitialiser(DistanceLabel,			new Vector3(0.0F,			-OUT_OFFSET, 0.0F)),
			new TransitionTweenInitialiser(NewRecordLabel,			new Vector3(OUT_OFFSET,		0.0F,		 0.0F)),
			new TransitionTweenInitialiser(RecordDistanceLabel,		new Vector3(-OUT_OFFSET,	0.0F,		 0.0F)),
			new TransitionTweenInitialiser(RecordLabel,				new Vector3(OUT_OFFSET,		0.0F,		 0.0F)),
			new TransitionTweenInitialiser(AgainButton,				new Vector3(0.0F,			-OUT_OFFSET, 0.0F))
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
