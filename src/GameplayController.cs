/// <summary>
/// Owns the two game modes, made once, and runs the current one.
/// </summary>
public class GameplayController {
	/// <summary>
	/// GameMode() maps RUSH to the rush mode and any other value to classic.
	/// </summary>
	public enum GAME_MODE {
		CLASSIC, RUSH
	}

	/// <summary>
	/// Both modes are built once over the same shared controllers; switching CurrentMode does not
	/// reset the other mode.
	/// </summary>
	private ClassicGameMode m_classicGameMode;
	private RushGameMode m_rushGameMode;

	public GAME_MODE CurrentMode { get; set; }

	public GameMode CurrentGameMode {
		get { return GameMode(CurrentMode); }
	}

	public GameplayController(PlayerController play, TrackController track, ObstacleController obstacle, ExplosionController explode, TileController tiles, ColourController colour, ResetHandler reset, System.Action onGameOver) {
		m_classicGameMode = new ClassicGameMode(play, track, obstacle, explode, tiles, reset, onGameOver);
		m_rushGameMode = new RushGameMode(play, track, obstacle, explode, tiles, colour, reset, onGameOver);
	}

	public GameMode GameMode(GAME_MODE gameMode) {
		return gameMode == GAME_MODE.RUSH ? m_rushGameMode : (GameMode)m_classicGameMode;
	}

	public void Update(float delta) {
		// Only the current mode advances; the other's state and timers stand still.
		CurrentGameMode.Update(delta);
	}
}
