using UnityEngine;

/// <summary>
/// Moves current speed toward a target at a fixed rate; target rises in steps capped at a maximum.
/// </summary>
public class SpeedController  {
	public const float BASE_SPEED = 20;								// The base speed for the currently selected car, for the default game mode
		
	private float m_current = 0;									// Current speed
	private float m_target;											// The speed that the car is currently trying to accelerate to
	private float m_increment;										// Increment in speed from INITIAL_SPEED when collecting a new track
	private float m_maximium;										// Max speed we can attain (see MAX_SPEED)
	private float m_acceleration;									// Rate at which we accelerate to a new speed
	private int m_fullIncrementsAllowed;							// How long a period of the speed being increased by INCREMENT we allow before decreasing INCREMENT to allow finite acceleration
	private int m_numIncrements;									// Number times we've incremented
	
	public float Current { get { return m_current; } }
	public float Target { get { return m_target; } }
	/// <summary>
	/// Divides by target, so a target of 0 (before Reset) gives NaN or infinity.
	/// </summary>
	public float UpToSpeedFactor { get { return m_current / m_target; }  }
	public float TargetRelativeToBase { get { return m_target / BASE_SPEED; } }

	public SpeedController() {
	}
	
	public void Reset(float initial, float increment, float maximum, float acceleration, int fullIncrements) {
		m_current = initial;
		m_target = initial;
		m_increment = increment;
		m_maximium = maximum;
		m_acceleration = acceleration;
		m_fullIncrementsAllowed = fullIncrements;
		m_numIncrements = 0;
	}
	
	public void IncreaseSpeed() {
		m_target = NextTargetSpeed();
		m_numIncrements++;
	}

	public void DecreaseSpeed(float prop) {
		// Sets speed relative to the target, not current; Update then accelerates back up.
		m_current = m_target * prop;
	}

	public float NextTargetSpeed() {
		// Steps halve once the allowed full increments are used, e.g. 22, 24, 26, 28, 30, then 31.
		float nextTarget = m_target + (m_numIncrements >= m_fullIncrementsAllowed ? m_increment / 2f : m_increment);
		return Mathf.Min(nextTarget, m_maximium);
	}

	public void Update(float delta) {
		if (m_current < m_target) {
			m_current += m_acceleration * delta;
			m_current = Mathf.Min(m_current, m_target);
		}
	}
	
	public float DistanceThatWillBeCovered(float time) {
		// Without acceleration pending this is plain speed times time.
		float distance = m_current * time;
		
		if (m_current < m_target) {
			// The time it takes to reach our target speed
			float timeToTarget = (m_target - m_current) / m_acceleration;
			
			// Does our time period finish before we reach the target speed?
			if (timeToTarget > time) {
				// Still accelerating for the whole period: s = ut + at²/2.
				distance = m_current * time + 0.5f * m_acceleration * time * time;
			} else {
				// The distance covered up to the point at which we reach our target speed
				float currentSpeedDistance = m_current * timeToTarget + 0.5f * m_acceleration * timeToTarget * timeToTarget;
				
				// The distance covered in the rest of the time period
				distance = currentSpeedDistance + m_target * (time - timeToTarget);
			}
		}
		
		return distance;
	}
	
	// Calculate the time to cover the specified distance at the current speed, taking into account acceleration
	public float TimeToCoverDistance(float distance) {
		return TimeToCoverDistance(distance, m_current, m_target);
	}
		
	// Calculate the time to cover the specified distance at the current speed, taking into account acceleration - see DistanceThatWillBeCovered
	public float TimeToCoverDistance(float distance, float initialSpeed, float finalSpeed) {
		float time = distance / finalSpeed;
		
		// If we are going to accelerate a little first
		if (initialSpeed < finalSpeed) {
			// Does our distance contain the speed up period?
			if (DistanceRequiredToHitTargetSpeed(initialSpeed, finalSpeed) > distance) {
				// From v² = u² + 2as, the speed reached at the end of the distance.
				float finalSpeedSqr = initialSpeed * initialSpeed + 2 * m_acceleration * distance;
				float finalSpeedPrime = Mathf.Sqrt(finalSpeedSqr);
				
				time = (finalSpeedPrime - initialSpeed) / m_acceleration;				
			} else {
				// Time to accelerate to our final speed
				float timeToAccelerate = (finalSpeed - initialSpeed) / m_acceleration;
				
				// How far we travelled in this time
				float timeAccelDistance = 0.5f * (initialSpeed + finalSpeed) * timeToAccelerate;
				
				// How far remaining for car to travel
				time = timeToAccelerate + (distance - timeAccelDistance) / finalSpeed;
			}
		}
		
		return time;
	}

	private float DistanceRequiredToHitTargetSpeed(float initialSpeed, float finalSpeed) {
		float finalSpeedSqr = finalSpeed * finalSpeed;
		float initialSpeedSqr = initialSpeed * initialSpeed;

		// From v² = u² + 2as solved for s; e.g. 22 to 24 at 4 gives 11.5.
		return (finalSpeedSqr - initialSpeedSqr) / (2 * m_acceleration);
	}
}
