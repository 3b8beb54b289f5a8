using UnityEngine;
using System.Collections.Generic;

public class TransitionTiles : MonoBehaviour {
	
	/// <summary>
	/// The pool is fixed and never grows. Once every tile is out, Aquire returns null.
	/// </summary>
	public const int NUM_TRANSITION_TILES = 128;

	public GameObject TilePrefab;

	private static TransitionTiles s_instance = null;
	public static TransitionTiles Instance
	{
		get{ return s_instance; }
	}

	private List<GameObject> m_tiles;
	private List<GameObject> m_available = new List<GameObject>(); // Tiles that are available to aquire
	
	void Awake()
	{
		// A second instance logs an error and still creates its own tiles, but it does not replace
		// the static Instance.
		if(s_instance == null)
		{
			s_instance = this;
		}
		else
		{
			DEBUG.ERROR("Only one TransitionTiles object can exist in the scene at any one time");
		}
		
		m_tiles = CreateInstances();
		m_available.AddRange(m_tiles);
	}

	/// <summary>
	/// Creates the instances used by all tile controllers
	/// </summary>
	private List<GameObject> CreateInstances()
	{
		List<GameObject> instances = new List<GameObject>();
		
		for(int i = 0; i < NUM_TRANSITION_TILES; i++)
		{
			GameObject instance = GameObject.Instantiate(TilePrefab) as GameObject;
			instance.GetComponent<Renderer>().enabled = false;
			instances.Add(instance);
		}
		
		return instances;
	}

	/// <summary>
	/// Gets a tile, if one is available, null otherwise.
	/// </summary>
	public GameObject Aquire()
	{
		GameObject tile = null;
		
		if(m_available.Count == 0)
		{
			DEBUG.ERROR("Not enough transition tiles");
		}
		else
		{
			// Tiles are taken from the front of the list and made visible. Released tiles go to
			// the back.
			GameObject instance = m_available[0];
			m_available.Remove(instance);
			instance.GetComponent<Renderer>().enabled = true;
			tile = instance;
		}
		
		return tile;
	}

	/// <summary>
	/// Release specified tile back into the wild
	/// </summary>
	public void Release(GameObject tile)
	{
		tile.GetComponent<Renderer>().enabled = false;
		// There is no check for duplicates, so releasing the same tile twice puts it in the list
		// twice.
		m_available.Add(tile);
	}
}
