// Stand-in for the game-service SDK's AGSLeaderboard: a leaderboard's details.
public class AGSLeaderboard {
	public string id;
	public string name;
	public string displayText;
	public string scoreFormat;
	public string imageUrl;
}
