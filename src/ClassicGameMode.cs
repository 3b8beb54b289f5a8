/*
 * Runs one mode's state machine from Update: RESTARTING and PRE_INTRO each last 0.5 s, INTRO waits
 * on the player, track and explosions, and IN_PLAY counts the score. A restart during play
 * explodes the world first, while one from another state goes straight to the pre-intro. Collision
 * handling is subscribed when a start begins and removed when a run ends, so only obstacle hits
 * during play end the game. The game-over callback runs after the state has left IN_PLAY, so
 * InPlay is already false when the owner reacts.
 */
using UnityEngine;

/// <summary>
/// Survival mode: the same states as rush without a countdown. Hitting an obstacle ends the run, and
/// the time in play is its score.
/// </summary>
public class ClassicGameMode : GameMode {
	public const float ACCELERATION = 4f;						// How quickly the car gets up to speed
	public const float EXPLOSION_PROPAGATION_SPEED = 40f;		// How fast the game-over explosion spreads
	public const float EXPLOSION_POWER = 30f;

	/// <summary>
	/// Zeroed on every state change, so each state's timeout and the in-play time count from its
	/// own start.
	/// </summary>
	private float m_stateTimer = 0f;							// How long we've been in the current state
	private float m_gameTime;									// How long the game has been played for

	/// <summary>
	/// NONE is neither pre-intro nor intro, so the very first start is allowed and goes straight to
	/// StartPreIntro.
	/// </summary>
	private RushGameMode.STATE m_state = RushGameMode.STATE.NONE;

	private Quaternion m_initialOrientation = Quaternion.identity;

	public float GameTime {
		get { return m_gameTime; }
	}

	public override bool InPlay {
		get { return m_state == RushGameMode.STATE.IN_PLAY; }
	}

	public ClassicGameMode(PlayerController play, TrackController track, ObstacleController obstacle, ExplosionController explode, TileController tiles, ResetHandler reset, System.Action onGameOver) : base(play, track, obstacle, explode, tiles, reset, onGameOver) {
	}

	public override bool CanBeRestarted() {
		return m_state != RushGameMode.STATE.PRE_INTRO && m_state != RushGameMode.STATE.INTRO && !m_resetHandler.ResetPending;
	}

	public override bool CanBePaused() {
		return m_state == RushGameMode.STATE.IN_PLAY && !m_resetHandler.ResetPending;
	}

	public override void RestartGame() {
		if (CanBeRestarted()) {
			// From play, the world explodes and waits 0.5 s in RESTARTING; from game over or NONE
			// it restarts at once.
			if (m_state == RushGameMode.STATE.IN_PLAY) {
				HandleSystemsGameOver();
				SwitchState(RushGameMode.STATE.RESTARTING);
			} else {
				StartPreIntro();
			}
		}
	}

	public override void ForceDummyGameOver() {
		HandleSystemsGameOver();
		SwitchState(RushGameMode.STATE.GAME_OVER);
	}

	void StartPreIntro() {
		// Tiles still waiting on their delay start falling now, so INTRO's all-exploded check can
		// be met.
		m_explosionController.ForceExplodeAllNotExplodedNow();

		// Only the yaw is kept so the car restarts level.
		m_initialOrientation = Quaternion.Euler(0f, m_playerController.transform.rotation.eulerAngles.y, 0f);
		m_playerController.ResetGame(TOTAL_RESET_TIME, m_initialOrientation, SpeedController.BASE_SPEED, 0f, SpeedController.BASE_SPEED, ACCELERATION, 0);

		// Paired with the removal in HandleSystemsGameOver, so a run that ends drops its handler
		// before the next start adds it again.
		PlayerController.OnPlayerCollided += HandlePlayerCollided;

		SwitchState(RushGameMode.STATE.PRE_INTRO);
	}

	void StartIntro() {
		m_gameTime = 0f;

		m_resetHandler.StartReset();
		m_obstacleController.ResetGame();
		m_trackController.ResetGame(m_playerController.transform.position, m_initialOrientation, m_playerController.Speed, GAME_RESET_TIME, null);

		SwitchState(RushGameMode.STATE.INTRO);
	}

	void Play() {
		m_explosionController.ClearUnAquiredExplodedTiles(Camera.main);
		m_playerController.Play();

		SwitchState(RushGameMode.STATE.IN_PLAY);
	}

	public override void Update(float delta) {
		m_stateTimer += delta;

		switch (m_state) {
			case RushGameMode.STATE.RESTARTING:
			if (m_stateTimer >= 0.5f) {
				StartPreIntro();
			}
			break;

			case RushGameMode.STATE.PRE_INTRO:
			if (m_stateTimer >= 0.5f) {
				StartIntro();
			}
			break;

			case RushGameMode.STATE.INTRO:
			// The intro has no fixed length; it lasts until all three reports are done.
			if (m_playerController.ResetComplete && m_trackController.ResetComplete && m_explosionController.AllExploded) {
				Play();
			}
			break;

			case RushGameMode.STATE.IN_PLAY:
			// The timer was zeroed on entering IN_PLAY, so 12.5 s after Play the score is 12.5.
			m_gameTime = m_stateTimer;
			EquivalentDevice.Update(Time.deltaTime);
			break;

			default:
			break;
		}
	}

	void SwitchState(RushGameMode.STATE newState) {
		m_stateTimer = 0f;
		m_state = newState;
	}

	void HandlePlayerCollided(Collider collider) {
		// Obstacle colliders sit on a child of the obstacle object.
		if (m_state == RushGameMode.STATE.IN_PLAY && collider.transform.parent.GetComponent<Obstacle>() != null) {
			// Switching state first makes InPlay false, and freezes m_gameTime, before the
			// callback submits the run and shows the game-over screen.
			SwitchState(RushGameMode.STATE.GAME_OVER);
			m_onGameOver();
			HandleSystemsGameOver();
		}
	}

	void HandleSystemsGameOver() {
		// Off-screen tiles are kept until Play releases them and turns clearing back on.
		m_explosionController.ClearOffscreenEntries = false;
		m_playerController.HandleGameOver();
		m_trackController.HandleGameOver(m_playerController.transform, EXPLOSION_PROPAGATION_SPEED, EXPLOSION_POWER);
		m_obstacleController.Explode(m_playerController.transform, EXPLOSION_PROPAGATION_SPEED, EXPLOSION_POWER);

		PlayerController.OnPlayerCollided -= HandlePlayerCollided;
	}

	public override void SubmitRunData(GameStatsController gameStatsController) {
		gameStatsController.SubmitTime(m_gameTime);
	}
}
