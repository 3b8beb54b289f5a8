/// <summary>
/// The base of the two game modes: the world they drive, the reset times they share and what every
/// mode answers.
/// </summary>
public abstract class GameMode {
	public const float GAME_RESET_TIME = 1.5f;		// How long the new track takes to fly in
	public const float TOTAL_RESET_TIME = 2.0f;		// From the pre-intro until play: its 0.5 s and the fly-in

	protected PlayerController m_playerController;
	protected TrackController m_trackController;
	protected ObstacleController m_obstacleController;
	protected ExplosionController m_explosionController;
	protected ResetHandler m_resetHandler;
	protected System.Action m_onGameOver;

	public abstract bool InPlay { get; }

	public GameMode(PlayerController play, TrackController track, ObstacleController obstacle, ExplosionController explode, TileController tiles, ResetHandler reset, System.Action onGameOver) {
		m_playerController = play;
		m_trackController = track;
		m_obstacleController = obstacle;
		m_explosionController = explode;
		m_resetHandler = reset;
		m_onGameOver = onGameOver;
	}

	public abstract bool CanBeRestarted();

	public abstract bool CanBePaused();

	public abstract void RestartGame();

	/// <summary>
	/// Ends the game without a game over: no callback, so no game-over screen and no run data.
	/// </summary>
	public abstract void ForceDummyGameOver();

	public abstract void Update(float delta);

	public abstract void SubmitRunData(GameStatsController gameStatsController);
}
