/*
 * Runs one timed rush game as a state machine driven by Update. A restart during play passes
 * through RESTARTING, then PRE_INTRO, each lasting half a second, to INTRO, which waits for the
 * player, track and explosion systems to finish resetting before play begins. During play the
 * level controller's countdown decides game over, and every state change zeroes the shared state
 * timer. The collision handler is attached when the pre-intro starts and detached whenever the
 * systems shut down, and it acts only while IN_PLAY.
 */
using UnityEngine;
using DG.Tweening;

public class RushGameMode : GameMode {
	// Speed
	public const float INITIAL_SPEED = 22f;			// The initial speed of the game
	public const float MAX_SPEED = 40f; 			// Maximum speed the player can attain
	public const float SPEED_INCREMENT = 2f;		// Speed increment on track collection
	public const float ACCELERATION = 4f;			// How quickly the car speeds up to new tracks
	public const int FULL_SPEED_INCREMENTS = 4;		// How many times the speed jumps the normal SPEED_INCREMENT amount, before slowing down

	/// <summary>
	/// Fraction of the target speed the car drops to after hitting an obstacle, e.g. target 30
	/// gives current 6.
	/// </summary>
	public const float SLOWDOWN_PROP = 0.2f;

	public const float HIT_OBSTACLE_EXPLOSION_POWER_MIN = 1500f;
	public const float HIT_OBSTACLE_EXPLOSION_POWER_MAX = 3000f;
	public const float HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MIN = 4.4f;
	public const float HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MAX = 39.6f;

	public enum STATE {
		RESTARTING, PRE_INTRO, INTRO, IN_PLAY, GAME_OVER, NUM_STATES, NONE = NUM_STATES
	}

	private RushLevelController m_levelController;

	private float m_stateTimer = 0f;				// How long we've been in the current state

	private float m_gameTime;						// How long the game has been played for

	/// <summary>
	/// Starts at NUM_STATES (the same value as NONE), which CanBeRestarted allows, so the first
	/// RestartGame goes straight to StartPreIntro.
	/// </summary>
	private RushGameMode.STATE m_state = RushGameMode.STATE.NUM_STATES;

	private Quaternion m_initialOrientation = Quaternion.identity;

	public RushLevelController.TransitionStarted OnTransitionStarted;

	public float TimeLeft {
		get { return m_levelController.Time; }
	}

	public int Distance {
		get { return (int)Mathf.Floor(m_trackController.TotalDistance); }
	}
	
	public float ProgressToNextCheckpoint {
		get { return m_levelController.ProgressToNextCheckpoint; }
	}

	public override bool InPlay {
		get { return m_state == RushGameMode.STATE.IN_PLAY; }
	}
	
	public RushGameMode (PlayerController play, TrackController track, ObstacleController obstacle, ExplosionController explode, TileController tiles, ColourController colour, ResetHandler reset, System.Action onGameOver) : base(play, track, obstacle, explode, tiles, reset, onGameOver) {
		m_levelController = new RushLevelController(play, track, colour, obstacle, ExplodeObstacle, RaiseOnTransitionStarted);
	}
	
	/////////////////////////////////////////////////////////////////////
	//
	// GAME LOGIC FUNCS
	//
	/////////////////////////////////////////////////////////////////////

	public override bool CanBeRestarted() {
		// Restarts are refused while the intro is running or the reset handler is still cleaning
		// up the last run.
		return (m_state != RushGameMode.STATE.PRE_INTRO && m_state != RushGameMode.STATE.INTRO && !m_resetHandler.ResetPending);
	}

	public override bool CanBePaused() {
		return (m_state == RushGameMode.STATE.IN_PLAY && !m_resetHandler.ResetPending);
	}

	public override void RestartGame() {
		if (CanBeRestarted()) {
			// From play the systems are shut down first and the half-second RESTARTING wait runs;
			// from any other state the pre-intro starts at once.
			if (m_state == RushGameMode.STATE.IN_PLAY) {
				Restart();
			}
			else {
				StartPreIntro();
			}
		}
	}
	
	public override void ForceDummyGameOver() {
		HandleSystemsGameOver(RushGameMode.MAX_SPEED);
		SwitchState(RushGameMode.STATE.GAME_OVER);
	}
	
	void Restart() {
		HandleSystemsGameOver(RushGameMode.MAX_SPEED);
		SwitchState(RushGameMode.STATE.RESTARTING);
	}
	
	void StartPreIntro() {
		m_explosionController.ForceExplodeAllNotExplodedNow();
		
		Vector3 rot = m_playerController.transform.rotation.eulerAngles;
		// Keeps only the yaw of the player so the new run starts level.
		m_initialOrientation = Quaternion.Euler(new Vector3(0, rot.y, 0));
		
		m_playerController.ResetGame(TOTAL_RESET_TIME, m_initialOrientation, RushGameMode.INITIAL_SPEED, RushGameMode.SPEED_INCREMENT, RushGameMode.MAX_SPEED, RushGameMode.ACCELERATION, RushGameMode.FULL_SPEED_INCREMENTS);

		PlayerController.OnPlayerCollided += HandlePlayerCollided;

		SwitchState(STATE.PRE_INTRO);
	}
	
	void StartIntro() {
		m_gameTime = 0f;

		// Taken before the obstacle and track controllers reset, so the snapshot reflects their
		// state from the previous run.
		m_resetHandler.StartReset();
		m_obstacleController.ResetGame();

		m_trackController.ResetGame(m_playerController.transform.position, m_initialOrientation, m_playerController.Speed, GAME_RESET_TIME, m_levelController);
					
		SwitchState(STATE.INTRO);
	}
	
	void Play() {
		m_explosionController.ClearUnAquiredExplodedTiles(Camera.main);
		
		m_playerController.Play();
		m_levelController.Play();

		SwitchState(STATE.IN_PLAY);
	}
	
	public override void Update(float delta) {
		
		m_stateTimer += delta;
		
		// The level controller updates in every state; its own state decides whether its countdown
		// runs.
		m_levelController.Update(delta);

		switch (m_state) {
			case STATE.RESTARTING:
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
			// Play begins only once all three systems report their reset finished, however long
			// that takes.
			if (m_playerController.ResetComplete && m_trackController.ResetComplete && m_explosionController.AllExploded) {
				Play();
			}
			break;
			
			case RushGameMode.STATE.IN_PLAY:
			// The state timer is zeroed on entering IN_PLAY, so it equals the time played.
			m_gameTime = m_stateTimer;

			EquivalentDevice.Update(Time.deltaTime);
          		
			// The countdown reaching zero ends the game only outside a transition, since a
			// transition is when time is added back.
			if (m_levelController.Time <= 0 && m_levelController.State != RushLevelController.STATE.IN_TRANSITION) {
				HandleGameOver();
            }

			break;
			
			default:
			break;
		}
	}
	
	void SwitchState(RushGameMode.STATE newState) {
		m_stateTimer = 0f;
		m_state = newState;
	}

	float CalculateHitObstacleExplosionPower(SpeedController speed) {
		// Maps speed onto a 0 to 1 fraction of the 4.4 to 39.6 range, then adds that fraction of
		// 1500 to 1500, giving 1500 to 3000; speed 22 gives 0.5 and power 2250.
		float powerSpeedInterval = Mathf.Clamp(speed.Current, HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MIN, HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MAX);
		powerSpeedInterval = (powerSpeedInterval - HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MIN) / (HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MAX - HIT_OBSTACLE_EXPLOSION_POWER_SPEED_MIN);
		return HIT_OBSTACLE_EXPLOSION_POWER_MIN + powerSpeedInterval * HIT_OBSTACLE_EXPLOSION_POWER_MIN;
	}

	void HandlePlayerCollided(Collider collider) {
		if (m_state == RushGameMode.STATE.IN_PLAY) {
			Obstacle obstacle = collider.transform.parent.GetComponent<Obstacle>();
			if (obstacle != null) {
				ExplodeObstacle(obstacle, CalculateHitObstacleExplosionPower(m_playerController.Speed));
				m_playerController.Speed.DecreaseSpeed(SLOWDOWN_PROP);
			}
		}
	}

	void ExplodeObstacle(Obstacle obstacle, float power) {
		obstacle.Explode(m_playerController.transform, 100000f, power, false);
	}
	
	void HandleGameOver() {
		// The state leaves IN_PLAY before the callback and shutdown run, so Update reaches this
		// only once per game.
		SwitchState(RushGameMode.STATE.GAME_OVER);

		if (m_onGameOver != null) {
			m_onGameOver();
		}

		HandleSystemsGameOver(MAX_SPEED);
	}
	
	void HandleSystemsGameOver(float explosionPropogationSpeed) {
		m_explosionController.ClearOffscreenEntries = false;
		m_playerController.HandleGameOver();
		m_levelController.HandleGameOver();
		m_trackController.HandleGameOver(m_playerController.transform, explosionPropogationSpeed, 30f);
		m_obstacleController.Explode(m_playerController.transform, explosionPropogationSpeed, 30f);

		PlayerController.OnPlayerCollided -= HandlePlayerCollided;
	}
	
	public override void SubmitRunData (GameStatsController gameStatsController) {
		// Distance is the floored total track distance, and the gate count is the number of
		// transitions started since Play.
		gameStatsController.SubmitDistance(Distance);
		gameStatsController.SubmitRushGates(m_levelController.GateCount);
	}

	void RaiseOnTransitionStarted (float transitionTime)
	{
		if (OnTransitionStarted != null) {
			OnTransitionStarted(transitionTime);
		}
	}
}
