/*
 * Builds a screen-filling grid of coloured sprite tiles and animates their colour and visibility
 * with DOTween. Load must run first: it creates the grid and the Timer that later starts the
 * incidental animation. Show, Hide and the public TransitionTo all go through the private
 * TransitionTo, which gives every tile a new randomly staggered colour tween. Each tween uses its
 * tile as DOTween id, so a tile's running tween can be killed before it is replaced. After a
 * visible transition the timer calls StartIncidental, which starts chains of single-tile recolours
 * that keep going until the tiles' tweens are killed.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Handles coloured background grid
/// </summary>
public class BackgroundGrid : MonoBehaviour {

	/// <summary>
	/// Describes alpha target for current transition
	/// </summary>
	public enum ALPHA
	{
		ZERO,
		FULL,
		/// <summary>
		/// VARIABLE gives each tile a random alpha between TILE_ALPHA_MIN and TILE_ALPHA_MAX and
		/// starts the incidental animation. ZERO fades to transparent and then disables the
		/// renderers. FULL is fully opaque.
		/// </summary>
		VARIABLE,		
		NUM_ALPHA_TARGETS
	}

	/// <summary>
	/// Rows of tiles wanted over the screen height. Devices worse than the reference get 10 rows,
	/// which means bigger tiles and fewer sprites.
	/// </summary>
	public const float TARGET_TILES_HIGH = 20f;
	public const float TARGET_TILES_HIGH_BAD_DEVICE = 10f;

	public const float TRANSITION_TIME_TOTAL = 1f;
	/// <summary>
	/// This is a fraction of the total transition time, not seconds. With a 1 s transition each
	/// tile tweens for 0.2 s, starting at a random point in the first 0.8 s, so every tile finishes
	/// within the total.
	/// </summary>
	public const float TRANSITION_TIME_TILE = 0.2f;
	public const float TILE_ALPHA_MIN = 0.6f;
	public const float TILE_ALPHA_MAX = 0.7f;
	/// <summary>
	/// Random offset added to each tile's HSV value. The result is clamped to 0..1.
	/// </summary>
	public const float TILE_VALUE_VARIATION_MIN = -0.15f;
	public const float TILE_VALUE_VARIATION_MAX = 0.15f;
	
	/// <summary>
	/// How often, in terms of grid tiles, to output incidental colour change of some tiles
	/// </summary>
	private const int NUM_INCIDENTAL_ANIM_TILES = 64;
	/// <summary>
	/// Also spreads the first incidental tiles' start delays: tile i waits i × 0.8 / 64, so 0.0125
	/// s apart.
	/// </summary>
	private const float INCIDENTAL_ANIM_TIME = 0.8f;
	
	/// <summary>
	/// Indexed [column, row]. Column 0 is at the left and row 0 at the top.
	/// </summary>
	private SpriteRenderer[,] m_tiles;
	private Color m_currentColour = Color.white;
	private Timer m_incidentalStartTimer;
	
	public void Load(Color baseColour) {
		
		// Only the prefab's sprite is used; the prefab itself is never instantiated.
		SpriteRenderer tileTemplate = (Resources.Load("UI/UITileSprite") as GameObject).GetComponent<SpriteRenderer>();

		float targetTilesHigh = EquivalentDevice.DeviceIsWorseThan(EquivalentDevice.DEVICE.IPHONE5) ?
			TARGET_TILES_HIGH_BAD_DEVICE : TARGET_TILES_HIGH;
		
		// Tiles start enabled with full alpha and no value variation, so the grid shows solid base
		// colour until the first transition.
		m_tiles = CreateTiles(tileTemplate, baseColour, targetTilesHigh, false, false);
		m_currentColour = baseColour;
		
		// Setup incidental anim timer
		m_incidentalStartTimer = this.gameObject.AddComponent<Timer>();
		// The timer must exist before any transition, because TransitionTo and StopIncidental use
		// it.
		m_incidentalStartTimer.Reset(TRANSITION_TIME_TOTAL, false, true, StartIncidental);
	}
	
	public void Show(Color baseColour, float delay, float transitionTime = TRANSITION_TIME_TOTAL)
	{
		TransitionTo(baseColour, ALPHA.VARIABLE, delay, transitionTime);
	}
	
	public void Hide(float delay, float transitionTime = TRANSITION_TIME_TOTAL)
	{
		// Hide keeps the last colour and only drives alpha to zero.
		TransitionTo(m_currentColour, ALPHA.ZERO, delay, transitionTime);
	}
	
	public void TransitionTo(Color baseColour, float delay, float transitionTime = TRANSITION_TIME_TOTAL)
	{
		TransitionTo(baseColour, ALPHA.VARIABLE, delay, transitionTime);
	}

	/// <summary>
	/// Snap all tiles off without transition. Running tweens and the incidental chain are stopped
	/// first, so none of them turns a tile back on.
	/// </summary>
	public void ForceReset()
	{
		StopIncidental();
		
		for(int x = 0; x < m_tiles.GetLength(0); x++)
		{
			for(int y = 0; y < m_tiles.GetLength(1); y++)
			{
				// Killing by the tile id also stops any pending hide completion or incidental
				// chain callback. Those callbacks could otherwise re-enable or recolour the tile.
				DOTween.Kill(m_tiles[x, y]);
				m_tiles[x, y].enabled = false;
			}
		}
	}

	private void TransitionTo(Color baseColour, ALPHA alphaTarget, float delay, float transitionTime)
	{
		if(alphaTarget == ALPHA.ZERO)
		{
			// The pending incidental start is cancelled before fading out, so it can't restart
			// animation on a hidden grid.
			StopIncidental();
		}
		
		// Stored so that Hide and later incidental recolours use the latest base colour.
		m_currentColour = baseColour;
		
		// Only tween with time left to theoretically match all transitions (primarily 'Hide')
		float individualTileTransitionTime = transitionTime * TRANSITION_TIME_TILE;

		HSV baseHSV = baseColour.ToHSV();

		for(int x = 0; x < m_tiles.GetLength(0); x++)
		{
			for(int y = 0; y < m_tiles.GetLength(1); y++)
			{
				SpriteRenderer tile = m_tiles[x, y];

				// Kills the tile's current tween, which also ends any incidental chain on it. It
				// re-enables tiles disabled by an earlier hide so they can fade back in.
				PrepareForTween(x, y);
				
				Color endColour = DetermineColour(baseHSV, alphaTarget);
				
				// SetUpdate(true) runs the tween on unscaled time, so it still plays while
				// Time.timeScale is zero.
				Tweener t = tile.DOColor(endColour, individualTileTransitionTime)
					.SetDelay(delay + UnityEngine.Random.Range(0f, transitionTime - individualTileTransitionTime))
					.SetUpdate(true)
					.SetId(tile);
				
				if(alphaTarget == ALPHA.ZERO)
				{
					// Renderers of fully faded tiles are switched off. PrepareForTween turns them
					// back on.
					t.OnComplete(() => {tile.enabled = false;});
				}
			}
		}
		
		if(alphaTarget == ALPHA.VARIABLE)
		{
			// Only VARIABLE arms the timer. FULL neither starts nor stops the incidental
			// animation.
			m_incidentalStartTimer.StartTimer();
		}
	}

	private void PrepareForTween(int tileX, int tileY)
	{
		DOTween.Kill(m_tiles[tileX, tileY]);
		
		if(!m_tiles[tileX, tileY].enabled)
		{
			m_tiles[tileX, tileY].enabled = true;
		}
	}
	
	/// <summary>
	/// Creates the tiles.
	/// </summary>
	/// <returns>The tiles.</returns>
	private SpriteRenderer[,] CreateTiles(SpriteRenderer tileSprite, Color baseColour, float tilesHigh, bool varyAlpha, bool varyValue)
	{
		// Example: at 1136 px high with 20 rows, 1136 / 20 = 56.8, which rounds up to 57. That is
		// made even, giving 58 px tiles and ceil(1136 / 58) = 20 rows.
		int size = Mathf.CeilToInt(Screen.height / tilesHigh);
		size = MakeDivisibleBy2(size);

		// The maths maps screen height to 2 world units and width to 2 × aspect. Rounding up can
		// make the grid overhang the screen.
		float aspectRatio = (float)Screen.width / Screen.height;
		
		int tilesWide = Mathf.CeilToInt(Screen.width / (float)size);
		int tilesHighFull = Mathf.CeilToInt(Screen.height / (float)size);
		
		float tileSpriteWorldSizeInX = (float)size / Screen.width * 2f * aspectRatio;
		float tileSpriteWorldSizeInY = (float)size / Screen.height * 2f;
		
		// These are half the grid's world width and height. Placing tiles from (startX, startY) to
		// the right and downward spreads the grid evenly about the origin.
		float startX = -((float)(size * tilesWide) / Screen.width) * aspectRatio;
		float startY = ((float)(size * tilesHighFull) / Screen.height);
		
		SpriteRenderer[,] tiles = new SpriteRenderer[tilesWide, tilesHighFull];
		HSV baseHSV = baseColour.ToHSV();
		
		for(int x = 0; x < tilesWide; x++)
		{
			for(int y = 0; y < tilesHighFull; y++)
			{
				Color colour = DetermineColour(baseHSV, varyAlpha, varyValue);
				tiles[x, y] = CreateTileSprite(this.gameObject, x, y, 
					startX, startY, 
					tileSpriteWorldSizeInX, tileSpriteWorldSizeInY, 
					tileSprite,
					colour);
			}
		}
		
		return tiles;
	}
	
	/// <summary>
	/// Creates the tile sprite.
	/// </summary>
	/// <returns>The tile sprite.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="tileX">Tile x.</param>
	/// <param name="tileY">Tile y.</param>
	/// <param name="offsetX">Offset x.</param>
	/// <param name="offsetY">Offset y.</param>
	/// <param name="scaleX">Scale x.</param>
	/// <param name="scaleY">Scale y.</param>
	/// <param name="tileTemplate">Tile template.</param>
	/// <param name="colour">Colour.</param>
	private SpriteRenderer CreateTileSprite(GameObject parent, int tileX, int tileY, float offsetX, float offsetY, float scaleX, float scaleY, SpriteRenderer tileTemplate, Color colour)
	{
		GameObject tileObj = new GameObject("tile_" + tileX + "_" + tileY, typeof(SpriteRenderer));
		
		tileObj.transform.parent = parent.transform;
		tileObj.layer = LayerMask.NameToLayer("UI Background");
		
		tileObj.transform.localScale = new Vector3(scaleX, scaleY, 1f);
		// Position is set in world space, while scale is local and so is multiplied by the
		// parent's scale.
		tileObj.transform.position = new Vector3(offsetX + (tileX * scaleX), offsetY - (tileY * scaleY), 0f);
		
		SpriteRenderer sr = tileObj.GetComponent<SpriteRenderer>();
		sr.sprite = tileTemplate.sprite;
		sr.color = colour;
		// Draws behind sprites at the default order 0 in the same sorting layer.
		sr.sortingOrder = -1;
		
		return sr;
	}
	
	private Color DetermineColour(HSV baseColour, ALPHA alphaTarget)
	{
		// Every target varies the value. Only VARIABLE keeps the random alpha; ZERO and FULL
		// overwrite it.
		Color result = DetermineColour(baseColour, alphaTarget == ALPHA.VARIABLE, true);
		
		if(alphaTarget != ALPHA.VARIABLE)
		{
			result.a = alphaTarget == ALPHA.FULL ? 1f : 0f;
		}
		
		return result;
	}
	
	private Color DetermineColour(HSV baseColour, bool varyAlpha, bool varyValue)
	{
		HSV newHSV = baseColour;
		
		if(varyValue)
		{
			// Example: V 0.9 + 0.15 = 1.05, which is clamped to 1.0.
			newHSV.V += UnityEngine.Random.Range(TILE_VALUE_VARIATION_MIN, TILE_VALUE_VARIATION_MAX);
			newHSV.V = Mathf.Clamp01(newHSV.V);
		}
		
		Color result = newHSV.ToColor();
		
		result.a = varyAlpha ? UnityEngine.Random.Range(TILE_ALPHA_MIN, TILE_ALPHA_MAX) : 1f;
		
		return result;
	}
	
	private int MakeDivisibleBy2(int original)
	{
		// Example: 57 becomes 58, and 58 stays 58.
		return (original % 2 == 0) ? original : original + 1;
	}
	
	private void StartIncidental()
	{
		// Tiles are picked at random, so one may be picked twice. The later pick kills the earlier
		// tween and its chain, so at most 64 chains run.
		for(int i = 0; i < NUM_INCIDENTAL_ANIM_TILES; i++)
		{
			StartIncidentalTile(i * INCIDENTAL_ANIM_TIME / NUM_INCIDENTAL_ANIM_TILES);
		}
	}
	
	/// <summary>
	/// This parameterless overload is the OnComplete callback. Each finished recolour starts
	/// another random tile with no delay, which keeps the chain alive.
	/// </summary>
	private void StartIncidentalTile()
	{
		StartIncidentalTile(UnityEngine.Random.Range(0, m_tiles.GetLength(0)), 
			UnityEngine.Random.Range(0, m_tiles.GetLength(1)),
		    0f);
	}
	
	private void StartIncidentalTile(float delay)
	{
		StartIncidentalTile(UnityEngine.Random.Range(0, m_tiles.GetLength(0)), 
			UnityEngine.Random.Range(0, m_tiles.GetLength(1)),
		    delay);
	}
	
	private void StartIncidentalTile(int tileX, int tileY, float delay)
	{
		PrepareForTween(tileX, tileY);
		
		// Reads m_currentColour at start time, so chains follow the newest base colour.
		Color endColour = DetermineColour(m_currentColour.ToHSV(), ALPHA.VARIABLE);
		
		m_tiles[tileX, tileY].DOColor(endColour, INCIDENTAL_ANIM_TIME)
			.SetDelay(delay)
			.OnComplete(StartIncidentalTile)
			.SetUpdate(true)
			.SetId(m_tiles[tileX, tileY]);
	}
	
	private void StopIncidental()
	{
		// Only the timer is reset. Incidental tweens already running end when the caller kills
		// every tile's tween, which both callers do.
		m_incidentalStartTimer.Reset();
	}
}
