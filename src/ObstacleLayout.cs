using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A set of obstacles placed on a section.
/// </summary>
public class ObstacleLayout : MonoBehaviour {
	public List<ObstacleLayoutEntry> Entries = new List<ObstacleLayoutEntry>();
}
