using System.Collections.Generic;

/// <summary>
/// One place in a layout and the obstacle spawned there.
/// </summary>
[System.Serializable]
public class ObstacleLayoutEntry {
	public List<Obstacle> Spawned = new List<Obstacle>();
}
