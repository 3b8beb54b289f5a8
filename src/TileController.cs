using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bursts objects into tiles from the transition pool, which the explosion controller then moves.
/// </summary>
public class TileController {
	/// <summary>
	/// A power that is not a velocity is a force acting over one physics step of this length.
	/// </summary>
	public const float FORCE_STEP = 0.02f;

	private ExplosionController m_explosionController;

	public TileController(ExplosionController explosionController) {
		m_explosionController = explosionController;
	}

	/// <summary>
	/// Each tile waits its distance from the centre over the propagation speed, then flies away
	/// from the centre. Tiles the pool cannot give are left out.
	/// </summary>
	public void Explode(List<Locator> locations, Material material, Transform centre, float propagationSpeed, float power, bool powerIsVelocity) {
		float speed = powerIsVelocity ? power : power * FORCE_STEP;
		foreach (Locator location in locations) {
			GameObject tile = TransitionTiles.Instance.Aquire();
			if (tile != null) {
				location.Place(tile.transform);
				tile.GetComponent<Renderer>().sharedMaterial = material;
				Vector3 away = tile.transform.position - centre.position;
				Vector3 direction = away.normalized + new Vector3(Random.Range(-0.3f, 0.3f), 1f, Random.Range(-0.3f, 0.3f));
				m_explosionController.Add(tile, direction.normalized * speed, away.magnitude / propagationSpeed);
			}
		}
	}
}
