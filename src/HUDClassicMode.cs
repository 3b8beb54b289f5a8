/*
 * Runs the classic-mode heads-up display. Initialise stores the controllers and the pause
 * callback, and it must run before Show, which builds the slide tweens once, fetches the classic
 * game mode and fades the screen in. While the screen is visible, Update writes the game time
 * every frame as whole seconds plus two-digit hundredths. It also fades the pause panel in once
 * the mode allows pausing. The Start and Pause controls, the on-screen pause button and the
 * hardware back key all call the same pause callback.
 */
using System;
using UnityEngine;
using DG.Tweening;
using InControl;

public class HUDClassicMode : MonoBehaviour, IGameScreen {
	public float OUT_OFFSET;
	public UILabel MainTimeLabel;
	public UILabel FractionTimeLabel;
	public UILabel BestTimeLabel;
	public UILabel BestLabel;
	public UISprite LeftTutorial;
	public UISprite RightTutorial;
	public UIPanel PausePanel;
	
	private TransitionTweenCollection m_tweens;
	private GameplayController m_gameplayController;
	private GameStatsController m_gameStatsController;
	private Action m_onPause;
	private ClassicGameMode m_gameMode;
	private UIPanel m_panel;
	private float m_tutorialAlpha;
	private bool m_pauseVisible;
	private bool m_visible;
	
	//=========================================
	
	private void Awake() {
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0.0f;
		m_visible = false;
	}
	
	//Called in Start by MainController since it has the log that inits state controllers
	public void Initialise(GameplayController gameplayController, GameStatsController GameStatsController, Action onPause) {
		m_gameplayController = gameplayController;
		m_gameStatsController = GameStatsController;
		m_onPause = onPause;
		// The tutorial sprites' starting alpha is saved here so ShowTutorial can put it back after
		// every fade to zero.
		m_tutorialAlpha = LeftTutorial.alpha;
		HardwareBackButton.RegisterListener(OnHardwareBack); 
		// On Android TV the pause panel is deactivated, so the fade-in in Update changes only the
		// alpha of an inactive object.
		if (AndroidTV.IsCurrentPlatform()) 
		{
			PausePanel.gameObject.SetActive(false);
		}
	}
	
	public void Show(float time, float delay, Action onBackPressed = null) {
		// The tweens are built on the first Show and reused by later Show and Hide calls.
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;
		m_gameMode = m_gameplayController.GameMode(GameplayController.GAME_MODE.CLASSIC) as ClassicGameMode;
		
		// The pause panel starts hidden each round and stays hidden until Update sees CanBePaused
		// return true.
		PausePanel.alpha = 0.0f;
		m_pauseVisible = false;
		
		UIHelper.TweenAlphaTo(gameObject, 1.0f, time, delay);
		BestTimeLabel.text = m_gameStatsController.BestTime.ToString("F2");
		MainTimeLabel.text = "0";
		m_tweens.TweenIn(time, delay, true);
		ShowTutorial();
		m_visible = true;
		
	}
	
	public void Hide(float time, float delay) {
		if (m_visible) {
			UIHelper.TweenAlphaTo(gameObject, 0.0f, time, delay);
			m_tweens.TweenOut(time, delay, true);
			
			m_visible = false;
		}
	}
	
	private void Update() {
		if (m_visible) {
			float rawTime = m_gameMode != null ? m_gameMode.GameTime : 0.0f;
			// The time is split by truncation, not rounding. For example, 12.5 gives 12 and 50,
			// shown as "12" and ".50". A fraction of three hundredths is padded by D2 to ".03".
			int firstPart = (int) rawTime;
			int secondPart = (int) ((rawTime - firstPart) * 100);
			
			MainTimeLabel.text = firstPart.ToString();
			FractionTimeLabel.text = "." + secondPart.ToString("D2");
			
			if (!m_pauseVisible && m_gameMode.CanBePaused()) {
				TweenAlpha.Begin(PausePanel.gameObject, 0.5f, 1.0f);
				m_pauseVisible = true;
			}
			
			// Only a new press pauses, so the button that resumed, still held, does not.
			if(InputManager.ActiveDevice.GetControl(InputControlType.Start).WasPressed || InputManager.ActiveDevice.GetControl(InputControlType.Pause).WasPressed) {
				m_onPause.Invoke(); 
			}
		}
	}
	
	private void ShowTutorial() {
		LeftTutorial.alpha = m_tutorialAlpha;
		RightTutorial.alpha = m_tutorialAlpha;
		
		// Both tutorial hints hold their saved alpha for 2 seconds, then fade to zero over 3
		// seconds.
		TweenAlpha tw = TweenAlpha.Begin(LeftTutorial.gameObject, 3.0f, 0.0f);
		tw.delay = 2.0f;

		tw = TweenAlpha.Begin(RightTutorial.gameObject, 3.0f, 0.0f);
		tw.delay = 2.0f;
	}

	public void PausePressed() {
		m_onPause.Invoke();
	}
	
	private TransitionTweenCollection CreateTweens() {
		TransitionTweenInitialiser[] tweens = {
			new TransitionTweenInitialiser(MainTimeLabel, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(FractionTimeLabel, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(BestTimeLabel, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(BestLabel, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(LeftTutorial, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(RightTutorial, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
		};
		return new TransitionTweenCollection(tweens);
	}

	/// <summary>
	/// The return value tells the back-button dispatcher whether this screen handled the press. It
	/// is true only while the HUD is visible, after pause has been requested.
	/// </summary>
	private bool OnHardwareBack() {
		if (m_visible) {
			m_onPause.Invoke();
			return true;
		} 
		return false;
	}
}
