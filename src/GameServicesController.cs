using System;

/// <summary>
/// Signs in to the game service and opens its leaderboards and achievements; the sign-in result
/// arrives on a later frame.
/// </summary>
public class GameServicesController {
	public Action OnSignInFailed = delegate {};
	public Action OnSignInSucceeded = delegate {};
	public Action OnSignedOut = delegate {};

	public GameServicesController() {
		AGSClient.ServiceReadyEvent += () => OnSignInSucceeded();
		AGSClient.ServiceNotReadyEvent += error => OnSignInFailed();
	}

	public void SignIn() {
		AGSClient.Init(true, true, false);
	}

	public void SignOut() {
		AGSClient.Shutdown();
		OnSignedOut();
	}

	public void Show() {
		AGSLeaderboardsClient.ShowLeaderboardsOverlay();
	}

	public void ShowAchievements() {
		AGSAchievementsClient.ShowAchievementsOverlay();
	}
}
