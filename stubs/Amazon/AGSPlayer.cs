// Stand-in for the game-service SDK's AGSPlayer: a signed-in player's details.
public class AGSPlayer {
	public string alias;
	public string playerId;
	public string avatarUrl;
}
