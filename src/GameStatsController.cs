using UnityEngine;

/// <summary>
/// Keeps the best classic time, the best rush distance and the rush gates passed, saved from one
/// launch to the next. A record is judged against the best from before the last submitted run, so
/// the game-over screen shown after the submission still reads a beaten best as a record.
/// </summary>
public class GameStatsController {
	private const string BEST_TIME_KEY = "BestTime";
	private const string BEST_DISTANCE_KEY = "BestDistance";
	private const string RUSH_GATES_KEY = "RushGates";

	private float m_previousBestTime;
	private int m_previousBestDistance;

	public float BestTime {
		get { return PlayerPrefs.GetFloat(BEST_TIME_KEY, 0.0f); }
	}

	public int BestDistance {
		get { return PlayerPrefs.GetInt(BEST_DISTANCE_KEY, 0); }
	}

	public int RushGates {
		get { return PlayerPrefs.GetInt(RUSH_GATES_KEY, 0); }
	}

	public GameStatsController() {
		m_previousBestTime = BestTime;
		m_previousBestDistance = BestDistance;
	}

	public bool IsRecordTime(float time) {
		return time > m_previousBestTime;
	}

	public bool IsRecordDistance(int distance) {
		return distance > m_previousBestDistance;
	}

	public void SubmitTime(float time) {
		m_previousBestTime = BestTime;
		if (time > BestTime) {
			PlayerPrefs.SetFloat(BEST_TIME_KEY, time);
		}
	}

	public void SubmitDistance(int distance) {
		m_previousBestDistance = BestDistance;
		if (distance > BestDistance) {
			PlayerPrefs.SetInt(BEST_DISTANCE_KEY, distance);
		}
	}

	/// <summary>
	/// The gates of every run add up.
	/// </summary>
	public void SubmitRushGates(int gates) {
		PlayerPrefs.SetInt(RUSH_GATES_KEY, RushGates + gates);
	}
}
