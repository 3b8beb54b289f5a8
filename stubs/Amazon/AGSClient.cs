// Stand-in for the game-service SDK's AGSClient: Init signs in the player the host names (PlayerName, from --player), or fails without one, on a later frame.
using System;

public static class AGSClient {
	public static string PlayerName;

	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) {
		AmazonCallbacks.Later(() => {
			if (string.IsNullOrEmpty(PlayerName)) {
				Console.WriteLine("[game services] sign-in failed: no player");
				ServiceNotReadyEvent?.Invoke("no player");
			} else {
				Console.WriteLine("[game services] signed in as " + PlayerName);
				ServiceReadyEvent?.Invoke();
			}
		});
	}

	public static void Shutdown() {
		Console.WriteLine("[game services] signed out");
	}
}
