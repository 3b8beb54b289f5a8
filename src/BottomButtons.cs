/*
 * Drives a screen's bottom button bar: it slides and fades the bar in and out, forwards presses to
 * callbacks and chooses which buttons are active. Start records the resting position and derives a
 * hidden one OUT_OFFSET lower, and Show and Hide tween between them. Start calls
 * RefreshLeaderboardButtons, which reads the session count, so Initialise must run before Start.
 * Show replaces the four callbacks every time, so the bar serves whichever screen showed it last.
 * Sign-in and sign-out events rebuild the button set and its keyboard navigation.
 */
using UnityEngine;

/// <summary>
/// Handles bottom buttons for screens (settings, leaderboard, etc.)
/// </summary>
public class BottomButtons : MonoBehaviour {
	
	public const float SHOW_ALPHA = 1f;
	
	/// <summary>
	/// Local distance the bar moves down when hidden.
	/// </summary>
	public float OUT_OFFSET;
	public UIPanel ParentPanel;
	public UIWidget LeaderboardButton;
	public UIWidget AchievementButton;
	public SoundButton SoundButton;
	public UIWidget GoogleLoginButton;
	public UIWidget GoogleLogoutButton;
	public UIWidget GoogleLeaderboardButton;
	public UIWidget GoogleAchievementsButton;
	public UIWidget RateButton;
	public UIGrid ContainerGrid;

	private Vector3 m_inPos = Vector3.zero;
	private Vector3 m_outPos = Vector3.zero;
	
	private System.Action m_onShowLeaderboard = null;
	private System.Action m_onShowAchievements = null;
	private System.Action m_onShowCredits = null;
	private System.Action m_onNavigationUpdated = null;

	/// <summary>
	/// Kept as a function so the session count is read at refresh time, not when Initialise runs.
	/// </summary>
	private System.Func<int> m_sessionsCountFunc = null;
	private GameServicesController m_gameServicesController = null;
	
	void Start()
	{
		m_inPos = gameObject.transform.localPosition;
		m_outPos = m_inPos + new Vector3(0f, -OUT_OFFSET, 0f);
		
		RefreshLeaderboardButtons(false);
		NavigationHelper.RefreshLeftRightNavigation(gameObject.GetComponentsInChildren<UIKeyNavigation>());
		
		ParentPanel.alpha = 0f;
	}

	public void Initialise(GameServicesController gameServicesController,
		MainController mainController)
	{
		m_gameServicesController = gameServicesController;
		// Each call adds new handlers, so calling Initialise twice would refresh twice per event.
		m_gameServicesController.OnSignInSucceeded += ()=>{
			RefreshLeaderboardButtons(true);
		};
		m_gameServicesController.OnSignedOut += ()=>{
			RefreshLeaderboardButtons(false);
		};

		m_sessionsCountFunc = ()=>{
			return mainController.GameDataController.SessionNum;
		};

		this.SoundButton.Initialise (mainController);
	}

	private void Reset(System.Action onShowLeaderboard,
	                   System.Action onShowAchievements,
	                   System.Action onShowCredits,
		               System.Action onNavigationUpdated)
	{
		m_onShowLeaderboard = onShowLeaderboard;
		m_onShowAchievements = onShowAchievements;
		m_onShowCredits = onShowCredits;
		m_onNavigationUpdated = onNavigationUpdated;
	}
	
	public void Show(float time, float delay,
	                 System.Action onShowLeaderboard,
	                 System.Action onShowAchievements,
	                 System.Action onShowCredits,
		             System.Action onNavigationUpdated)
	{
		UIHelper.TweenAlphaTo(ParentPanel.gameObject, SHOW_ALPHA, time, delay);
		UIHelper.TweenPosTo(this.gameObject, m_outPos, m_inPos, time, delay);
		this.SoundButton.Refresh();
		
		// The callbacks are stored until the next Show. Hide leaves them in place.
		Reset(onShowLeaderboard, onShowAchievements, onShowCredits, onNavigationUpdated);
	}
	
	public void Hide(float time, float delay)
	{
		UIHelper.TweenAlphaTo(ParentPanel.gameObject, 0f, time, delay);
		UIHelper.TweenPosTo(this.gameObject, m_inPos, m_outPos, time, delay);
	}
	
	public void ShowLeaderboard()
	{
		// The callback is null until a Show has stored it.
		m_onShowLeaderboard.Invoke();
	}

	public void ShowAchievements()
	{
		m_onShowAchievements.Invoke();
	}
	
	public void ShowCredits()
	{
		m_onShowCredits.Invoke();
	}


	public void LeaderboardLogin()
	{
		m_gameServicesController.SignIn();
	}

	public void LeaderboardLogout()
	{
		m_gameServicesController.SignOut();
	}

	/// <summary>
	/// Turns off the widget and its icon sprite but leaves the button object active.
	/// </summary>
	public void DisableLeaderboardButton()
	{
		LeaderboardButton.enabled = false;
		LeaderboardButton.gameObject.FindChild("LeaderboardIcon").GetComponent<UISprite>().enabled = false;
	}

	private void RefreshLeaderboardButtons(bool signedIn)
	{
		// Every button is hidden first, so only the ones switched on below stay visible.
		LeaderboardButton.gameObject.SetActive(false);
		AchievementButton.gameObject.SetActive(false);
		GoogleLoginButton.gameObject.SetActive(false);
		GoogleLogoutButton.gameObject.SetActive(false);
		GoogleLeaderboardButton.gameObject.SetActive(false);
		GoogleAchievementsButton.gameObject.SetActive(false);
		RateButton.gameObject.SetActive(false);

		LeaderboardButton.gameObject.SetActive(true);
		AchievementButton.gameObject.SetActive(true);

		// The rate button appears only from the second session on. With SessionNum 1 it stays
		// hidden; with 2 it is shown.
		if(m_sessionsCountFunc() > 1)
		{
			RateButton.gameObject.SetActive(true);
		}

		// The grid is repositioned so it lays out the new set of active buttons.
		ContainerGrid.Reposition();

		// GetComponentsInChildren skips inactive children by default, so only visible buttons are
		// linked.
		var usedButtons = gameObject.GetComponentsInChildren<UIKeyNavigation>();
		NavigationHelper.RefreshLeftRightNavigation(usedButtons);

		// If the selected object is the same as the recently deactivated object, update selection
		if(UICamera.selectedObject != null && !UICamera.selectedObject.activeInHierarchy)
		{
			// This assumes the selected object has a SelectedButton. usedButtons[0] exists because
			// the leaderboard button is always active here.
			SelectedButton sb = UICamera.selectedObject.GetComponent<SelectedButton>();
			sb.ForceDeselect();
			UICamera.selectedObject = usedButtons[0].gameObject;
		}

		// This is null during Start, before any Show has supplied it.
		if(m_onNavigationUpdated != null)
		{
			m_onNavigationUpdated.Invoke();
		}
	}
}
