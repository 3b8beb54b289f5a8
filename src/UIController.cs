/*
 * Loads the UI prefab, gives each screen its callbacks, and switches between screens with a timed
 * hand-over. ShowScreen starts hiding the current screen and changes the background grid at once.
 * After the transition time it shows the new screen and raises OnScreenShown. Each route into the
 * credits screen passes a back action that returns to the screen it came from. A failed
 * game-services sign-in disables the leaderboard button on the main, both game-over and pause
 * screens.
 */
using InControl;
using System;
using UnityEngine;

public class UIController : MonoBehaviour
{	
	/// <summary>
	/// Screen hide and show each take this long. The grid change uses twice this time.
	/// </summary>
	public const float SCREEN_TRANSITION_TIME = 0.5F;

	private MainScreen				MainScreen;
	private HUDClassicMode			HUDClassicMode;
	private HUDRushMode				HUDRushMode;
	private ClassicGameOverScreen	ClassicGameOverScreen;
	private RushGameOverScreen		RushGameOverScreen;
	private CreditsScreen			CreditsScreen;
	private PauseScreen				PauseScreen;
	private BottomButtons			BottomButtons;
	private GameObject				DebugBackground;

	/// <summary>
	/// Null until the first ShowScreen. It is used to ignore requests for the screen already
	/// current.
	/// </summary>
	private IGameScreen CurrentScreen;
	private BackgroundGrid m_uiGrid;
	private MainController m_mainController;
	private ColourController m_colourController;
	private GameServicesController m_gameServicesController;

	/// <summary>
	/// Invoked with the new screen once its delayed show starts. A null delegate is skipped.
	/// </summary>
	public Action<IGameScreen> OnScreenShown;

	private void Awake()
	{
	}

	public void Initialise(BackgroundGrid uiGrid, MainController mainController, string debugLanguage)
	{
		m_uiGrid = uiGrid;
		m_mainController = mainController;
		m_colourController = mainController.ColourController;
		m_gameServicesController = mainController.GameServicesController;

		m_gameServicesController.OnSignInFailed += DisableLeaderboardButtons;

		// Load must come before the Initialise calls below, because it fills the screen fields
		// they use.
		Load();

		// The localization language is overridden only when a non-empty value is given.
		if (!string.IsNullOrEmpty(debugLanguage)) {
			I2.Loc.LocalizationManager.CurrentLanguage = debugLanguage;
		}

		MainScreen.Initialise(BottomButtons, m_gameServicesController.Show, m_gameServicesController.ShowAchievements, ShowCreditsMain, mainController);
		HUDClassicMode.Initialise(mainController.GameplayController, mainController.GameStatsController, Pause);
		HUDRushMode.Initialise(mainController.GameplayController, mainController.GameStatsController, Pause, mainController.MusicController);
		ClassicGameOverScreen.Initialise(BottomButtons, m_gameServicesController.Show, m_gameServicesController.ShowAchievements, ShowCreditsClassicGameOver, BackToMain, mainController);
		RushGameOverScreen.Initialise(BottomButtons, m_gameServicesController.Show, m_gameServicesController.ShowAchievements, ShowCreditsRushGameOver, BackToMain, mainController);
		CreditsScreen.Initialise(mainController);
		PauseScreen.Initialise(BottomButtons, m_gameServicesController.Show, m_gameServicesController.ShowAchievements, ShowCreditsPause, BackToMain, Restart, Resume, mainController);
		BottomButtons.Initialise(m_gameServicesController, m_mainController);

		// Starting from null means the first ShowScreen has no old screen to hide.
		CurrentScreen = null;
	}

	private void Load()
	{
		// The prefab's root object must carry a UIInterface, which is read right after
		// instantiating.
		UnityEngine.Object prefab = Resources.Load("UI/UI Root");
		GameObject instantiated = Instantiate(prefab) as GameObject;
		UIInterface uiInterface = instantiated.GetComponent<UIInterface>();

		MainScreen				= uiInterface.MainScreen;
		HUDClassicMode			= uiInterface.HUDClassicMode;
		HUDRushMode				= uiInterface.HUDRushMode;
		ClassicGameOverScreen	= uiInterface.ClassicGameOverScreen;
		RushGameOverScreen		= uiInterface.RushGameOverScreen;
		CreditsScreen			= uiInterface.CreditsScreen;
		PauseScreen				= uiInterface.PauseScreen;
		BottomButtons			= uiInterface.BottomButtons;
		DebugBackground			= uiInterface.DebugBackground;

		// Screens are made active so their Awake and Update run. Screens that set alpha to 0 in
		// Awake stay unseen until shown.
		MainScreen.gameObject.SetActive(true);
		HUDClassicMode.gameObject.SetActive(true);
		HUDRushMode.gameObject.SetActive(true);
		ClassicGameOverScreen.gameObject.SetActive(true);
		RushGameOverScreen.gameObject.SetActive(true);
		CreditsScreen.gameObject.SetActive(true);
		PauseScreen.gameObject.SetActive(true);
		BottomButtons.gameObject.SetActive(true);

		DebugBackground.SetActive(false);
	}

	public void ShowMain()
	{
		ShowScreen(MainScreen);
	}

	public void BackToMain()
	{
		ShowScreen(MainScreen);
	}

	public void ShowGame(GameplayController.GAME_MODE gameMode, float transitionTime = SCREEN_TRANSITION_TIME)
	{
		// Any mode other than RUSH gets the classic HUD.
		IGameScreen hud = gameMode == GameplayController.GAME_MODE.RUSH ? HUDRushMode as IGameScreen : HUDClassicMode as IGameScreen;
		ShowScreen(hud, true, transitionTime);
	}

	public void ShowClassicGameOver()
	{
		ShowScreen(ClassicGameOverScreen);
	}

	public void ShowRushGameOver()
	{
		ShowScreen(RushGameOverScreen);
	}

	public void ShowPause()
	{
		ShowScreen(PauseScreen);
	}

	private void Pause()
	{
		m_mainController.PauseGame();
	}

	public void Resume()
	{
		m_mainController.ResumeGame();
	}

	public void Restart()
	{
		m_mainController.RestartGame();
	}

	private void ShowCreditsMain()
	{
		ShowScreen(CreditsScreen, false, SCREEN_TRANSITION_TIME, BackToMain);
	}

	private void ShowCreditsClassicGameOver()
	{
		ShowScreen(CreditsScreen, false, SCREEN_TRANSITION_TIME, ShowClassicGameOver);
	}

	private void ShowCreditsRushGameOver()
	{
		ShowScreen(CreditsScreen, false, SCREEN_TRANSITION_TIME, ShowRushGameOver);
	}

	private void ShowCreditsPause()
	{
		ShowScreen(CreditsScreen, false, SCREEN_TRANSITION_TIME, ShowPause);
	}

	private void ShowScreen(IGameScreen screen, bool hideGrid = false, float transitionTime = SCREEN_TRANSITION_TIME, Action onBack = null)
	{
		// Example with the default 0.5 s: the old screen fades out over 0.5 s, and the grid
		// changes over 1.0 s. The new screen starts showing at 0.5 s, so the two do not overlap.
		if (screen != CurrentScreen) {
			if (hideGrid) {
				m_uiGrid.Hide(0.0F, transitionTime * 2.0F);
			} else {
				m_uiGrid.TransitionTo(m_colourController.GridColour, 0.0F, transitionTime * 2.0F);
			}

			HideAndUpdateCurrentScreen(screen, transitionTime);
			// Both delayed calls capture screen and onBack, so each fires for the screen requested
			// here even if another switch follows.
			Timer.DelayedCall(transitionTime, () => { screen.Show(transitionTime, 0.0F, onBack); });
			Timer.DelayedCall(transitionTime, () => { RaiseOnScreenShown(screen); });
		}
	}

	private void RaiseOnScreenShown(IGameScreen screen)
	{
		if (OnScreenShown != null) {
			OnScreenShown(screen);
		}
	}

	private void HideAndUpdateCurrentScreen(IGameScreen newScreen, float transitionTime = SCREEN_TRANSITION_TIME)
	{
		if (CurrentScreen != null) {
			CurrentScreen.Hide(transitionTime, 0.0F);
		}

		// CurrentScreen changes right away, before the new screen shows. A second request during
		// the delay is checked against the new screen.
		CurrentScreen = newScreen;
	}

	private void DisableLeaderboardButtons()
	{
		MainScreen.DisableLeaderboardButton();
		ClassicGameOverScreen.DisableLeaderboardButton();
		RushGameOverScreen.DisableLeaderboardButton();
		PauseScreen.DisableLeaderboardButton();
	}
}
