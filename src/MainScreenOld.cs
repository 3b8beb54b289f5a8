/*
 * Runs a main menu built from a title, a click prompt, a root object holding its buttons and a
 * sound button. The main controller is passed to Initialise, which passes it on to the sound
 * button and also sets the title font size for the current language. The slide tweens for the
 * title and the prompt are attached on the first Show. Show fades and slides the menu in and moves
 * the button root from its out position to its in position, and Hide reverses this when the menu
 * is visible. The mode, leaderboard and credits methods forward to the main controller or to the
 * stored callbacks.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class MainScreenOld : MonoBehaviour, IGameScreen {
	public float OUT_OFFSET;
	public UIWidget Title;
	public UIWidget Click;
	public GameObject ButtonsRootObj;
	public UIWidget LeaderboardButton;
	public UILabel GameNameLabel;
	public SoundButton SoundButton;
	
	private TransitionTween m_titleTween;
	private TransitionTween m_clickTween;
	private Vector3 m_buttonsRootInPos = Vector3.zero;
	private Vector3 m_buttonsRootOutPos = Vector3.zero;
	private MainController m_mainController;
	private Action m_onShowLeaderboard;
	private Action m_onShowCredits;
	private UIPanel m_panel;
	private bool m_tweensAdded;
	private bool m_visible;
	
	//===========================

	private void Awake() {
		m_panel = gameObject.GetComponent<UIPanel>();
		m_panel.alpha = 0.0f;
	}
	
	private void Start() {  
		// The in position is taken from the scene at Start, and the out position is OUT_OFFSET
		// lower in y. Show and Hide move the button root between these two positions.
		m_buttonsRootInPos = ButtonsRootObj.transform.localPosition;
		m_buttonsRootOutPos = m_buttonsRootInPos + new Vector3(0.0f, -OUT_OFFSET, 0.0f);
	}
	
	private void Update() {
		// Unlike Show and Hide, this check does not look at m_visible, so Space starts classic
		// mode whenever this component updates.
		if (Input.GetKeyDown(KeyCode.Space)) {
			m_mainController.TryStartGame(GameplayController.GAME_MODE.CLASSIC);
		}
	}
	
	//Called in Start by MainController since it has the ref to it
	public void Initialise(Action onShowLeaderboard, Action onShowCredits, MainController mainController) {
		m_mainController = mainController;
		m_onShowLeaderboard = onShowLeaderboard;
		m_onShowCredits = onShowCredits;
		SoundButton.Initialise(mainController);
		
		//Some languages have big characters that don't fit the widget and break the transition tweens
		InitialiseGameNameLabelFontSize(I2.Loc.LocalizationManager.CurrentLanguage);
	}
	
	private void InitialiseGameNameLabelFontSize(string language) {
		string lang = language.ToLower();
		// A language name containing "japanese" gets size 110. One containing "chinese", "korean"
		// or "thai" gets 170, and any other language keeps the scene size.
		if (lang.Contains("japanese")) {
			GameNameLabel.fontSize = 110;
		} else if (lang.Contains("chinese") || lang.Contains("korean") || lang.Contains("thai")) {
			GameNameLabel.fontSize = 170;
		}
	}
	
	public void Show(float time, float delay, Action onBackPressed = null) {
		// The tweens are added to the widgets only once, and the flag stops them from being added
		// again on later Shows.
		if (!m_tweensAdded) {
			m_titleTween = TransitionTween.Add(Title, new Vector3(-OUT_OFFSET, 0.0f, 0.0f));
			m_clickTween = TransitionTween.Add(Click, new Vector3(OUT_OFFSET, 0.0f, 0.0f));
			m_tweensAdded = true;
		}
		
		UIHelper.TweenAlphaTo(gameObject, 1.0f, time, delay);
		m_titleTween.TweenIn(time, delay, true);
		m_clickTween.TweenIn(time, delay, true);
		// The button root slides from its out position to its in position. Hide runs the same move
		// in reverse.
		UIHelper.TweenPosTo(ButtonsRootObj, m_buttonsRootOutPos, m_buttonsRootInPos, time, delay);
		SoundButton.Refresh();
		m_visible = true;
	}
	
	public void Hide(float time, float delay) {
		if (m_visible) {
			UIHelper.TweenAlphaTo(gameObject, 0.0f, time, delay);
			m_titleTween.TweenOut(time, delay, true);
			m_clickTween.TweenOut(time, delay, true);
			UIHelper.TweenPosTo(ButtonsRootObj, m_buttonsRootInPos, m_buttonsRootOutPos, time, delay);
			
			m_visible = false;
		}
	}
	
	public void StartClassicMode() {
		m_mainController.TryStartGame(GameplayController.GAME_MODE.CLASSIC);
	}
	
	public void StartRushMode() {
		m_mainController.TryStartGame(GameplayController.GAME_MODE.RUSH);
	}
	
	public void ShowLeaderboard() {
		m_onShowLeaderboard.Invoke();
	}
	
	public void ShowCredits() {
		m_onShowCredits.Invoke();
	}

	public void DisableLeaderboardButton() {
		// Only this widget component is disabled. The button's game object stays active.
		LeaderboardButton.enabled = false;
	}
	
}
