// Stand-in for the game-service SDK's AGSAchievementsClient: the overlay prints that it opens.
using System;

public static class AGSAchievementsClient {
	public static void ShowAchievementsOverlay() {
		Console.WriteLine("[game services] achievements");
	}
}
