/*
 * Runs the rush-mode heads-up display, which shows the seconds left, the distance, the best
 * distance and progress toward the next checkpoint. Initialise must run before Show, because Show
 * needs the gameplay controller and a saved banner position. Show subscribes to the mode's
 * level-transition event, and Hide removes that subscription. While visible, Update refreshes the
 * labels and fades in the pause panel once the mode allows pausing. When the whole-second
 * countdown drops from 7 to 6, Update starts a red flashing warning that beeps through the music
 * controller. Each level transition cancels the warning and slides in the added-time banner.
 */
using System;
using UnityEngine;
using DG.Tweening;
using InControl;
public class HUDRushMode : MonoBehaviour, IGameScreen {
	private const float ADDED_TIME_TRANSITION_TIME = 0.5f;
	
	public float OUT_OFFSET;
	public UILabel TimeLeftLabel;
	public UILabel DistanceLabel;
	public UILabel MetreLabel;
	public UILabel BestDistanceLabel;
	public UILabel BestLabel;
	public UISprite LeftTutorial;
	public UISprite RightTutorial;
	public UISprite ToCheckpointSprite;
	public UIProgressBar ToCheckpointProgress;
	public UILabel AddedTimeLabel;
	public GameObject AddedTimeRoot;
	public UIPanel PausePanel;
	
	private TransitionTweenCollection m_tweens;
	private GameplayController m_gameplayController;
	private GameStatsController m_gameStatsController;
	private Action m_onPause;
	private MusicController m_musicController;
	private RushGameMode m_gameMode;
	private UIPanel m_panel;
	private Tweener m_outOfTimeColourTweener;
	private Tweener m_outOfTimeScaleTweener;
	private Tweener m_outOfTimeProgressColourTweener;
	private float m_tutorialAlpha;
	private float m_addedTimeOutPos;
	private bool m_pauseVisible;
	private bool m_visible;
	private int m_lastTimeLeft;
	
	//====================================================
	
	private void Awake() {
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0.0f;
		m_visible = false;
	}
	
	//Called in Start by MainController since it has the log that inits state controllers
	public void Initialise(GameplayController gameplayController, GameStatsController GameStatsController, Action onPause, MusicController musicController) {
		m_gameplayController = gameplayController;
		m_gameStatsController = GameStatsController;
		m_onPause = onPause;
		m_musicController = musicController;
		m_tutorialAlpha = LeftTutorial.alpha;
		// This y position is where the added-time banner rests when hidden. ShowTimeAdded moves
		// the banner back here after showing it.
		m_addedTimeOutPos = AddedTimeRoot.transform.localPosition.y;
		
		// The added-time label text is set once here from ADDED_TIME, the time each gate adds.
		AddedTimeLabel.text = "+" + RushLevelController.ADDED_TIME.ToString();
		
		HardwareBackButton.RegisterListener(OnHardwareBack); 
		if (AndroidTV.IsCurrentPlatform()) 
		{
			PausePanel.gameObject.SetActive(false);
		}
	}
	
	public void Show(float time, float delay, Action onBackPressed = null) {
		m_tweens = m_tweens == null ? CreateTweens() : m_tweens;
		m_gameMode = m_gameplayController.GameMode(GameplayController.GAME_MODE.RUSH) as RushGameMode;
		// The handler is removed only in Hide, so Show and Hide need to alternate or the handler
		// will be added more than once.
		m_gameMode.OnTransitionStarted += OnLevelTransitionStarted;	
		// Clears any warning flash left over from an earlier round before the new one is shown.
		ResetOutOfTimeIndication();
		PausePanel.alpha = 0.0f;
		m_pauseVisible = false;
		
		UIHelper.TweenAlphaTo(gameObject, 1.0f, time, delay);
		BestDistanceLabel.text = m_gameStatsController.BestDistance.ToString() + "m";
		TimeLeftLabel.text = ((int)Mathf.Floor(m_gameMode.TimeLeft)).ToString();
		DistanceLabel.text = "0";
		m_tweens.TweenIn(time, delay, true);
		ShowTutorial();
		// The checkpoint bar starts empty. Update then copies ProgressToNextCheckpoint into it
		// every frame.
		ToCheckpointProgress.value = 0.0f;
		
		m_visible = true;
	}
	
	public void Hide(float time, float delay) {
		if (m_visible) {
			m_gameMode.OnTransitionStarted -= OnLevelTransitionStarted;	
			UIHelper.TweenAlphaTo(gameObject, 0.0f, time, delay);
			m_tweens.TweenOut(time, delay, true);
			m_visible = false;
		}
	}
	
	private void Update() {
		if (m_visible) {
			// The countdown is floored, so 6.9 seconds shows as 6.
			int timeLeftFlat = Mathf.FloorToInt(m_gameMode.TimeLeft);
			
			TimeLeftLabel.text = timeLeftFlat.ToString();
			DistanceLabel.text = m_gameMode.Distance.ToString();
			
			// The warning starts only on the frame the countdown crosses into 6 from a higher
			// value, such as from 7. A round that starts at 6 or below never starts it.
			// m_lastTimeLeft holds the previous frame's value.
			if (timeLeftFlat == 6 && m_lastTimeLeft > 6) {
				StartOutOfTimeIndication();
			}
			
			m_lastTimeLeft = timeLeftFlat;
			
			ToCheckpointProgress.value = m_gameMode.ProgressToNextCheckpoint;
			
			if (!m_pauseVisible && m_gameMode.CanBePaused()) {
				TweenAlpha.Begin(PausePanel.gameObject, 0.5f, 1.0f);
				m_pauseVisible = true;
			}
			
			if(InputManager.ActiveDevice.GetControl(InputControlType.Start).WasPressed || InputManager.ActiveDevice.GetControl(InputControlType.Pause).WasPressed) {
				m_onPause.Invoke(); 
			}
		}
	}
	
	private void ShowTutorial() {
		LeftTutorial.alpha = m_tutorialAlpha;
		RightTutorial.alpha = m_tutorialAlpha;
		
		TweenAlpha tw = TweenAlpha.Begin(LeftTutorial.gameObject, 3.0f, 0.0f);
		tw.delay = 2.0f;

		tw = TweenAlpha.Begin(RightTutorial.gameObject, 3.0f, 0.0f);
		tw.delay = 2.0f;
	}
	
	private void StartOutOfTimeIndication() {
		// Each of the three tweens waits 0.5 s, then runs 12 yoyo steps of 0.5 s, which flashes
		// toward red or 1.1 scale for 6 s. With an even step count, each tween ends back at its
		// starting colour or scale. Only the label's colour tween calls OnOutOfTimeLoopComplete
		// after each step.
		m_outOfTimeColourTweener = TimeLeftLabel.DOColor(Color.red, 0.5f).SetLoops(12, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.InOutQuad).OnStepComplete(OnOutOfTimeLoopComplete);
		m_outOfTimeProgressColourTweener = ToCheckpointSprite.DOColor(Color.red, 0.5f).SetLoops(12, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.InOutQuad);
		m_outOfTimeScaleTweener = TimeLeftLabel.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetLoops(12, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.InOutQuad);
	}
	
	private void OnOutOfTimeLoopComplete() {
		// A beep plays only when the remaining time is within 0.1 of a whole second. For example,
		// 4.95 rounds to 5 with a gap of 0.05, so it beeps, while 4.7 has a gap of 0.3, so it is
		// silent.
		if (Mathf.Abs(Mathf.Round(m_gameMode.TimeLeft) - m_gameMode.TimeLeft) < 0.1f) {	
			m_musicController.OnRushModeTimeOutBeep();
		}
	}
	
	private void ResetOutOfTimeIndication() {
		// The warning loops are killed first, and then colour and scale are eased back to white
		// and 1 over half a second.
		m_outOfTimeColourTweener.Kill();
		m_outOfTimeColourTweener = null;
		TimeLeftLabel.DOColor(Color.white, 0.5f);
		
		m_outOfTimeProgressColourTweener.Kill();
		m_outOfTimeProgressColourTweener = null;
		ToCheckpointSprite.DOColor(Color.white, 0.5f);
		
		m_outOfTimeScaleTweener.Kill();
		m_outOfTimeScaleTweener = null;
		TimeLeftLabel.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f);
	}
	
	private void ShowTimeAdded(float timeToShow) {
		// The banner slides in, holds, then slides out, and the three parts add up to the
		// transition time. For example, 3 s gives 0.5 s in, a 2 s hold and 0.5 s out.
		Sequence seq = DOTween.Sequence();
		seq.Append(AddedTimeRoot.transform.DOLocalMoveY(0.0f, ADDED_TIME_TRANSITION_TIME));
		seq.AppendInterval(timeToShow - ADDED_TIME_TRANSITION_TIME * 2.0f);
		seq.Append(AddedTimeRoot.transform.DOLocalMoveY(m_addedTimeOutPos, ADDED_TIME_TRANSITION_TIME));
		seq.Play();
	}
	
	/// <summary>
	/// Runs when the mode raises OnTransitionStarted. The warning is cleared and the added-time
	/// banner is shown for the length of the transition.
	/// </summary>
	private void OnLevelTransitionStarted(float transitionTime) {
		ResetOutOfTimeIndication();
		ShowTimeAdded(transitionTime);
	}
	
	public void PausePressed() {
		m_onPause.Invoke();
	}

	private TransitionTweenCollection CreateTweens() {
		TransitionTweenInitialiser[] tweens = {
			new TransitionTweenInitialiser(TimeLeftLabel, new Vector3(0.0f, OUT_OFFSET, 0.0f)),
			new TransitionTweenInitialiser(DistanceLabel, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(MetreLabel, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(BestDistanceLabel, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(BestLabel, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(LeftTutorial, new Vector3(OUT_OFFSET, 0.0f, 0.0f)),
			new TransitionTweenInitialiser(RightTutorial, new Vector3(-OUT_OFFSET, 0.0f, 0.0f)),
		};
		return new TransitionTweenCollection(tweens);
	}

	private bool OnHardwareBack() {
		if (m_visible) {
			m_onPause.Invoke();
			return true;
		} 
		return false;
	}
}
