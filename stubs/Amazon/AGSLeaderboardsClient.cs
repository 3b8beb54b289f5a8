// Stand-in for the game-service SDK's AGSLeaderboardsClient: the overlay prints that it opens.
using System;

public static class AGSLeaderboardsClient {
	public static void ShowLeaderboardsOverlay() {
		Console.WriteLine("[game services] leaderboards");
	}
}
