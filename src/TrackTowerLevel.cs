using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Track one tower level - this is a Y slice through the tower
/// </summary>
[ExecuteInEditMode]
public class TrackTowerLevel : MonoBehaviour {

	[SerializeField]
	private GameObject m_merged;
	[SerializeField]
	private List<Locator> m_tileLocations = new List<Locator>();

	private TileController m_tileController;
	private Material m_tileMaterial;
	private Vector3 m_initialLocalPosition = Vector3.zero;

	/// <summary>
	/// Instantiates and initialises a level
	/// </summary>
	/// <param name="tiles">Read-only list of tiles. Snapshot will be taken.</param>
	/// <param name="mergedMesh">Merged mesh to replace tiles with on level complete</param>
	public void Setup(List<GameObject> tiles, GameObject mergedMesh)
	{
		// Each call appends to the existing list, so calling Setup twice duplicates every tile
		// location. One Locator is built per tile at this moment, so later changes to the tile
		// list are not seen.
		foreach(GameObject tile in tiles)
		{
			m_tileLocations.Add(new Locator(tile));
		}
		m_merged = mergedMesh;
	}

	void Start()
	{
		// MoveInFrom returns the level to this resting position, so Start must run before the
		// first fly-in.
		m_initialLocalPosition = transform.localPosition;
	}

	/// <summary>
	/// Called when level is created.
	/// </summary>
	public void Initialise(GameObject tileTemplate, TileController tileController)
	{
		m_tileController = tileController;
		m_tileMaterial = tileTemplate.GetComponent<Renderer>().sharedMaterial;
	}

	/// <summary>
	/// Complete level with merged model.
	/// </summary>
	public void ShowMerged()
	{
		m_merged.GetComponent<Renderer>().enabled = true;
	}

	/// <summary>
	/// Hides the merged model.
	/// </summary>
	public void Hide()
	{
		m_merged.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Animates a level flying in from an offset
	/// </summary>
	/// <param name="offset">Offset from which level flies in.</param>
	/// <param name="time">Time anim takes to complete</param>
	/// <param name="delay">Delay before starting anim</param>
	public void MoveInFrom(Vector3 offset, float time, float delay)
	{
		transform.localPosition = m_initialLocalPosition + offset;
		// The merged mesh is shown only when the tween starts, so a level that was hidden stays
		// hidden for the whole delay.
		transform.DOLocalMove(m_initialLocalPosition, time)
			.SetEase(Ease.InOutCirc)
			.SetDelay(delay)
			.OnStart(ShowMerged);
	}

	/// <summary>
	/// Stops tweening on level - likely because explosion / prestart skip occured.
	/// </summary>
	public void EndMovement()
	{
		// This kills only tweens whose target is the transform, which includes the fly-in started
		// by MoveInFrom.
		DOTween.Kill(transform);
	}

	/// <summary>
	/// Explodes the specified centre and relative power.
	/// </summary>
	/// <param name="centre">Centre.</param>
	/// <param name="power">Power.</param>
	public void Explode(Transform centre, float propogationSpeed, float power)
	{
		// The merged mesh is hidden before the tiles take its place, so the two are never drawn
		// together.
		m_merged.GetComponent<Renderer>().enabled = false;
		m_tileController.Explode(m_tileLocations, m_tileMaterial, centre, propogationSpeed, power, true);
	}
}
