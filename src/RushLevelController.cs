/*
 * Counts down the rush timer and decides when the car reaches a level gate by counting traversed
 * track sections and watching for the inter-level sequence. Play sets the first gate a fixed
 * number of sections ahead. When that sequence begins, the state moves to WAITING_FOR_TRANSITION
 * and the counter is recomputed. When the car starts traversing it, the transition fires: speed
 * rises, 30 seconds are tweened onto the timer and the next checkpoint is set. The next sequence
 * traversal returns the state to IN_LEVEL.
 */
using UnityEngine;
using DG.Tweening;

public class RushLevelController : ILevelTransitionController {

	public delegate void ExplodeObstacle(Obstacle obstacle, float power);
	public delegate void TransitionStarted(float transitionTime);

	public enum STATE {
		IN_LEVEL, WAITING_FOR_TRANSITION, IN_TRANSITION, GAME_OVER, NUM_STATES
	}

	public const float LEVEL_CHANGE_FOV = 110f;
	public const float LEVEL_CHANGE_EXPLOSION_POWER = 1500f;
	public const float LEVEL_CHANGE_EXPLOSION_TRIGGER_DISTANCE = 5f;			

	public const float ADDED_TIME = 30f;										// [sec] Time added when a level transition occurs
	public const float INITIAL_TIME = 29.999f;									// Time at the start of a game is just less than 30 second

	private const int SPAWN_BUFFER_LENGTH = 2;									// How far ahead the tiles have been spawned
	public const float INITIAL_CRASH_ALLOWANCE = 3f;							// How many sections ahead the first level change occurs - from this, we calculate where to play the effects of the transition
	public const float DEFAULT_CRASH_ALLOWANCE = 0.5f;							// How far ahead of crashing/missing obstacles the next level change starts

	private PlayerController m_playerController;
	private TrackController m_trackController;
	private ColourController m_colourController;
	private ObstacleController m_obstacleController;

	private ExplodeObstacle m_onExplodeObstacle;
	
	private float m_timer = INITIAL_TIME;
	private Tweener m_outOfTimeTweener;
	
	private TransitionStarted m_onTransitionStarted;
	
	/// <summary>
	/// Starts in GAME_OVER, so Update neither counts down nor runs explosions until Play is called.
	/// </summary>
	private RushLevelController.STATE m_state = RushLevelController.STATE.GAME_OVER;
	
	private float m_lastCheckpointDistance;										// Distance at which the last level change was inititated
	private float m_nextCheckpointDistance;										// Distance that needs to be reached for the next level change to occur

	private int m_trackSectionCounter;											// Counter which will count down the number of track sections before hitting a transition
	private int m_transitionCounter;											// Counter which will count down the number of track sections before starting the transition

	private float m_initialHue;													// Initial hue used for the first transition

	private int m_interLevelSequenceLength;							
	
	private int m_gateCounter;

	public int GateCount {
		get { return m_gateCounter; }
	}

	public float Time {
		get { return m_timer; }
	}

	public RushLevelController.STATE State {
		get { return m_state; }
	}

	public float ProgressToNextCheckpoint {
		get {
			// Fraction of the way from the last checkpoint to the next, e.g. last 0, next 630 and
			// total 315 give 0.5; it is 0 before any distance is travelled.
			return m_trackController.TotalDistance == 0f ? 0f : (m_trackController.TotalDistance - m_lastCheckpointDistance) / (m_nextCheckpointDistance - m_lastCheckpointDistance);
		}
	}
	
	public RushLevelController(PlayerController playerController, TrackController trackController, ColourController colourController, ObstacleController obstacleController, ExplodeObstacle onExplodeObstacle, TransitionStarted onTransitionStarted) {
		m_playerController = playerController;
		m_trackController = trackController;
		m_colourController = colourController;
		m_obstacleController = obstacleController;
		m_onExplodeObstacle = onExplodeObstacle;
		m_onTransitionStarted = onTransitionStarted;

		m_initialHue = m_colourController.BaseColour.ToHSV().H;
		m_interLevelSequenceLength = m_trackController.TrackSectionPicker.Length(TrackSectionSequencesData.SPECIAL_SEQUENCE.INTER_LEVEL_RUSH);

		TrackSectionSequence.OnSequenceTraversalStarted += HandleSequenceTraversalStarted;
		TrackSectionSequence.OnSequenceBegin += HandleSequenceBegin;
		TrackController.OnTrackSectionTraversalComplete += OnTrackSectionTraversalComplete;
	}
	
	public void Play() {
		m_state = STATE.IN_LEVEL;
		m_timer = INITIAL_TIME;
		
		// Special initialisations for the first transition
		m_trackSectionCounter = CalculateTrackSectionCounterValue(m_playerController.Speed.Current, INITIAL_CRASH_ALLOWANCE);
		// Kept 2 below the section counter; the transition handler adds the same 2 back when it
		// sets the next section counter.
		m_transitionCounter = m_trackSectionCounter - SPAWN_BUFFER_LENGTH;
		m_lastCheckpointDistance = 0f;
		m_nextCheckpointDistance = m_trackSectionCounter * m_trackController.TrackSectionPicker.TrackSectionLength;

		LevelControllerCommon.ResetColours(m_colourController, m_initialHue);
		ResetOutOfTimeIndication();
		
		m_gateCounter = 0;
	}
	
	public void HandleGameOver() {
		m_state = STATE.GAME_OVER;
		// The timer is restored to its starting value, so TimeLeft read after game over shows a
		// full clock.
		m_timer = INITIAL_TIME;
	}
	
	public void Update(float delta) {
		switch (m_state) {
		case STATE.IN_LEVEL:
		case STATE.WAITING_FOR_TRANSITION:
			// The clock only runs in these two states; during a transition it is driven by the
			// tween started in StartTransition instead.
			m_timer -= delta;
			
			// The warning starts once when fewer than 7 seconds remain; the null check keeps it
			// from restarting each frame until ResetOutOfTimeIndication clears it.
			if (m_outOfTimeTweener == null && m_timer < 7) {
				StartOutOfTimeIndication();
			}
			break;
			
		case STATE.IN_TRANSITION:
			UpdateTransitionExplosions();
			break;
			
		default:
			break;
		}
	}
	
	public int TrackSectionsUntilTransition() {
		return m_transitionCounter;
	}
	
	public TrackSectionSequencesData.SPECIAL_SEQUENCE TransitionSequence() {
		return TrackSectionSequencesData.SPECIAL_SEQUENCE.INTER_LEVEL_RUSH;
	}
	
	public bool ShowStraightSequenceBeforeTransition() {
		return true;
	}

	/////////////////////////////////////////////////////////////////////

	void OnTrackSectionTraversalComplete(TrackSection section)

	{
		m_trackSectionCounter--;
		m_transitionCounter--;
		// An aggregate section counts as two sections on both counters.
		if (section is AggregateTrackSection) {
			m_trackSectionCounter--;
			m_transitionCounter--;
		}
	}
	

	/////////////////////////////////////////////////////////////////////

	int CalculateTrackSectionCounterValue(float speed, float crashAllowance) {
		// Sections covered in ADDED_TIME seconds at the given speed, less the allowance, truncated
		// toward zero; speed 22, a hypothetical section length of 10 and allowance 3 give (int)(66
		// - 3) = 63.
		return (int)(speed * RushLevelController.ADDED_TIME / m_trackController.TrackSectionPicker.TrackSectionLength - crashAllowance);
	}
	
	int CalculateTransitionCounterValue(float speed) {
		int sectionCounterValue = CalculateTrackSectionCounterValue(speed, DEFAULT_CRASH_ALLOWANCE);
		return sectionCounterValue + m_interLevelSequenceLength;
	}

	void UpdateTransitionExplosions() {
		if (EquivalentDevice.DeviceIsAtLeastAsGoodAs(EquivalentDevice.DEVICE.IPHONE4S)) {
			foreach (var layout in m_obstacleController.ActiveLayouts) {
				if (layout.gameObject.PreClonedName().StartsWith("InterLevel")) {
					foreach (var entry in layout.Entries) {
						// Only the first spawned object of each entry is checked, and only while
						// it is not marked exploded.
						if (entry.Spawned.Count > 0 && !entry.Spawned[0].Exploded) {
							if ((entry.Spawned[0].transform.position - m_playerController.transform.position).magnitude < LEVEL_CHANGE_EXPLOSION_TRIGGER_DISTANCE) {						
								m_onExplodeObstacle(entry.Spawned[0], LEVEL_CHANGE_EXPLOSION_POWER);
							}
						}
					}
				}
			}
		}		
	}

	void HandleSequenceBegin(TrackSectionSequence sequence) {
		switch (m_state) {
		case STATE.IN_LEVEL:
			if (m_trackController.TrackSectionPicker.Matches(sequence, TrackSectionSequencesData.SPECIAL_SEQUENCE.INTER_LEVEL_RUSH)) {
				m_state = STATE.WAITING_FOR_TRANSITION;
				// Recomputed from the speed the car will have after the next IncreaseSpeed, since
				// StartTransition raises it when the gate is reached.
				m_transitionCounter = CalculateTransitionCounterValue(m_playerController.Speed.NextTargetSpeed());
			}
			break;

		default:
			break;
		}
	}
	
	void HandleSequenceTraversalStarted(TrackSectionSequence sequence) {
		switch (m_state) {
		case STATE.WAITING_FOR_TRANSITION:
			if (m_trackController.TrackSectionPicker.Matches(sequence, TrackSectionSequencesData.SPECIAL_SEQUENCE.INTER_LEVEL_RUSH)) {
				m_state = STATE.IN_TRANSITION;

				// When the next level transition occurs, we set up any variables required
				m_trackSectionCounter = m_transitionCounter + SPAWN_BUFFER_LENGTH;
				// Adding SPAWN_BUFFER_LENGTH back undoes the offset kept between the two counters,
				// so the next checkpoint lies that many sections past the current distance.
				m_lastCheckpointDistance = m_trackController.TotalDistance;
				m_nextCheckpointDistance = m_lastCheckpointDistance + m_trackSectionCounter * m_trackController.TrackSectionPicker.TrackSectionLength;
				
				StartTransition();
				m_gateCounter++;
			}
			break;
			
		case STATE.IN_TRANSITION:
			// Any sequence traversal starting during a transition, whichever sequence it is, ends
			// it.
			m_state = STATE.IN_LEVEL;
			break;
			
		default:
			break;
		}		
	}
	
	void StartTransition() {
		// increase the speed by one notch
		m_playerController.Speed.IncreaseSpeed();

		// IncreaseSpeed only changes the target, so this uses the pre-transition current speed;
		// e.g. 5 sections of length 10 at speed 25 gives 2 seconds.
		float playerTime = (m_interLevelSequenceLength) * m_trackController.TrackSectionPicker.TrackSectionLength / m_playerController.Speed.Current; 
		
		// Tweens the timer up by 30 seconds over 95% of that time, so the time is fully added
		// before the transition period ends.
		DOTween.To(()=> { return m_timer; }, delegate(float time) { m_timer = time; }, m_timer + ADDED_TIME, 0.95f * playerTime);

		LevelControllerCommon.StartTransition(m_playerController, m_colourController, LEVEL_CHANGE_FOV, playerTime);
		
		LevelControllerCommon.RefreshDifficultyLevels(m_trackController.TrackSectionPicker, m_obstacleController);
		
		if (m_onTransitionStarted != null) {
			m_onTransitionStarted(playerTime);
		}
		
		ResetOutOfTimeIndication();
	}	
	
	void StartOutOfTimeIndication() {
		// Pulses the colour value toward 0.85 and back in twelve half-second loops after a
		// half-second delay, about 6.5 seconds in total.
		m_outOfTimeTweener = DOTween.To(()=> { return m_colourController.Value; }, x => m_colourController.Value = x, 0.85f, 0.5f).SetLoops(12, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.InOutQuad);
	}
	
	void ResetOutOfTimeIndication() {
		// Kills any running pulse without completing it and eases the value back to the base
		// colour's brightness.
		m_outOfTimeTweener.Kill(false);
		m_outOfTimeTweener = null;
		DOTween.To(()=> { return m_colourController.Value; }, x => m_colourController.Value = x, m_colourController.BaseColour.ToHSV().V, 0.5f);
	}

}
