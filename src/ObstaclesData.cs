using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The obstacle layouts and the pool of obstacles, all kept under one "Obstacles" object.
/// </summary>
public class ObstaclesData {
	/// <summary>
	/// Obstacle positions on a section as (across, along) pairs in metres from the centre of its
	/// start, easiest first. Each leaves a way through, and a row that leaves only one side free
	/// stands mid-section, so there is room to steer from one such row to the next.
	/// </summary>
	public static readonly float[][] LAYOUTS = {
		new float[] { 0f, 10f },
		new float[] { -2.5f, 10f },
		new float[] { 2.5f, 10f },
		new float[] { -2.5f, 10f, 2.5f, 10f },
		new float[] { -2.5f, 5f, -2.5f, 15f },
		new float[] { 2.5f, 5f, 2.5f, 15f },
		new float[] { 0f, 10f, 2.5f, 10f },
		new float[] { -2.5f, 10f, 0f, 10f },
	};

	/// <summary>
	/// Right across the road; the level controller explodes them as the player comes near.
	/// </summary>
	public static readonly float[] INTER_LEVEL_LAYOUT = { -2.75f, 10f, 0f, 10f, 2.75f, 10f };

	private TileController m_tileController;
	private Transform m_root;
	private List<Obstacle> m_aquiredObstacles = new List<Obstacle>();
	private List<Obstacle> m_free = new List<Obstacle>();

	public List<Obstacle> AquiredObstacles {
		get { return m_aquiredObstacles; }
	}

	public Transform Root {
		get { return m_root; }
	}

	public ObstaclesData(TileController tileController) {
		m_tileController = tileController;
		m_root = new GameObject("Obstacles").transform;
	}

	public Obstacle AquireObstacle() {
		Obstacle obstacle;
		if (m_free.Count > 0) {
			obstacle = m_free[0];
			m_free.RemoveAt(0);
		}
		else {
			obstacle = new GameObject("Obstacle").AddComponent<Obstacle>();
			obstacle.transform.parent = m_root;
			obstacle.Initialise(m_tileController);
		}
		obstacle.Show();
		m_aquiredObstacles.Add(obstacle);
		return obstacle;
	}

	/// <summary>
	/// An obstacle already released is left as it is.
	/// </summary>
	public void ReleaseObstacle(Obstacle obstacle) {
		if (m_aquiredObstacles.Remove(obstacle)) {
			obstacle.Hide();
			m_free.Add(obstacle);
		}
	}
}
