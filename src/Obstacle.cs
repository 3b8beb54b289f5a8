/*
 * Builds an obstacle at SIZE scale with a trigger collider on a child, records four quarter
 * positions as locators, and switches its renderer and collider on and off; Explode hides it once
 * and hands the locators and its material to the tile controller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A block on the track: a placeholder cube with its collider on a child, which bursts into tiles
/// when exploded.
/// </summary>
public class Obstacle : MonoBehaviour {
	public const float SIZE = 2f;

	private TileController m_tileController;
	private List<Locator> m_tileLocations = new List<Locator>();
	private Renderer m_renderer;
	private Collider m_collider;
	private bool m_exploded;

	public bool Exploded {
		get { return m_exploded; }
	}

	/// <summary>
	/// Breaks into four upright quarters.
	/// </summary>
	public void Initialise(TileController tileController) {
		m_tileController = tileController;
		transform.localScale = Vector3.one * SIZE;
		m_renderer = gameObject.AddComponent<MeshRenderer>();
		GameObject child = new GameObject("Collider");
		child.transform.SetParent(transform, false);
		BoxCollider box = child.AddComponent<BoxCollider>();
		box.isTrigger = true;
		m_collider = box;
		GameObject tile = new GameObject("Tile");
		tile.transform.SetParent(transform, false);
		tile.transform.localScale = new Vector3(0.5f, 1f, 0.5f);
		for (int i = 0; i < 4; i++) {
			// Column is i % 2 and row is i / 2, so i = 3 gives (0.25, 0, 0.25), the centre of one
			// quarter of the unit cube.
			tile.transform.localPosition = new Vector3((i % 2) * 0.5f - 0.25f, 0f, (i / 2) * 0.5f - 0.25f);
			m_tileLocations.Add(new Locator(tile));
		}
		Destroy(tile);
	}

	public void Show() {
		// Clearing the flag lets a reused obstacle explode again.
		m_exploded = false;
		m_renderer.enabled = true;
		m_collider.enabled = true;
	}

	public void Hide() {
		m_renderer.enabled = false;
		m_collider.enabled = false;
	}

	public void Explode(Transform centre, float propagationSpeed, float power, bool powerIsVelocity) {
		// Later calls do nothing until Show clears the flag.
		if (!m_exploded) {
			m_exploded = true;
			Hide();
			m_tileController.Explode(m_tileLocations, m_renderer.sharedMaterial, centre, propagationSpeed, power, powerIsVelocity);
		}
	}
}
