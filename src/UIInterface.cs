/*
 * Holds references to each screen, the shared bottom buttons and a debug background in the UI
 * prefab. UIController copies them once after instantiating the prefab.
 */
using UnityEngine;

public class UIInterface : MonoBehaviour
{
	public MainScreen				MainScreen;
	public HUDClassicMode			HUDClassicMode;
	public HUDRushMode				HUDRushMode;
	public ClassicGameOverScreen	ClassicGameOverScreen;
	public RushGameOverScreen		RushGameOverScreen;
	public CreditsScreen			CreditsScreen;
	public PauseScreen				PauseScreen;
	public BottomButtons			BottomButtons;
	public GameObject				DebugBackground;
}
