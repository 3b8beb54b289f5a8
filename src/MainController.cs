using UnityEngine;
using InControl;

/// <summary>
/// The start: the one object the scene holds. It builds and joins the controllers, the camera, the
/// input, the world and the UI, shows the main screen, and runs the game's flow from screen to
/// screen.
/// </summary>
public class MainController : MonoBehaviour {
	public const float CAMERA_HEIGHT = 3.0f;			// The camera's height above the car, which CameraController keeps
	public const float CAMERA_PITCH = 10.0f;			// Degrees the camera looks down

	public string DebugLanguage;						// Set in the inspector to force a language at start, e.g. "Japanese"

	private UIController m_uiController;

	public bool Loaded { get; private set; }
	public PlayerController PlayerController { get; private set; }
	public GameDataController GameDataController { get; private set; }
	public GameplayController GameplayController { get; private set; }
	public GameStatsController GameStatsController { get; private set; }
	public ColourController ColourController { get; private set; }
	public GameServicesController GameServicesController { get; private set; }
	public MusicController MusicController { get; private set; }

	private void Start() {
		// The target that EquivalentDevice measures the frame rate against.
		Application.targetFrameRate = 60;

		// The overlay comes first, so the device tier found while loading shows on it.
		if (Debug.isDebugBuild) {
			new GameObject("OnScreenMessages").AddComponent<OnScreenMessages>();
		}

		GameDataController = new GameDataController();
		GameDataController.CountSession();
		EquivalentDevice.SetSavedDeviceFunctions(GameDataController.GetSavedDevice, GameDataController.SetSavedDevice);
		GameStatsController = new GameStatsController();
		ColourController = new ColourController();
		GameServicesController = new GameServicesController();
		MusicController = gameObject.AddComponent<MusicController>();
		MusicController.Initialise(GameDataController);

		// The manager attaches the game's input profile when it is enabled, so the list is filled first.
		GameObject input = new GameObject("Input");
		input.SetActive(false);
		input.AddComponent<InControlManager>().customProfiles.Add(typeof(StormRushInputProfile).Name);
		input.AddComponent<InControlNGUI>();
		input.AddComponent<HardwareBackButton>();
		input.SetActive(true);

		// The camera's pose when CameraController wakes is its offset from the car.
		GameObject cameraObject = new GameObject("Main Camera", typeof(Camera));
		cameraObject.tag = "MainCamera";
		cameraObject.GetComponent<Camera>().fieldOfView = CameraController.FOV;
		cameraObject.transform.position = new Vector3(0.0f, CAMERA_HEIGHT, 0.0f);
		cameraObject.transform.rotation = Quaternion.Euler(CAMERA_PITCH, 0.0f, 0.0f);
		cameraObject.AddComponent<CameraController>().MainController = this;

		// The pool makes its tiles when it wakes, so it needs the prefab before that.
		GameObject transitionTiles = new GameObject("TransitionTiles");
		transitionTiles.SetActive(false);
		transitionTiles.AddComponent<TransitionTiles>().TilePrefab = Resources.Load("World/Tile") as GameObject;
		transitionTiles.SetActive(true);

		BackgroundGrid grid = new GameObject("BackgroundGrid").AddComponent<BackgroundGrid>();
		grid.Load(ColourController.GridColour);

		PlayerController = new GameObject("Player").AddComponent<PlayerController>();
		ExplosionController explosions = new GameObject("Explosions").AddComponent<ExplosionController>();
		TileController tiles = new TileController(explosions);
		ObstaclesData obstaclesData = new ObstaclesData(tiles);
		ObstacleController obstacles = new ObstacleController(obstaclesData);
		TrackController track = new GameObject("Track").AddComponent<TrackController>();
		track.Initialise(PlayerController, tiles);
		ResetHandler resetHandler = new ResetHandler(track, obstaclesData, explosions, grid);
		GameplayController = new GameplayController(PlayerController, track, obstacles, explosions, tiles, ColourController, resetHandler, HandleGameOver);

		m_uiController = new GameObject("UI").AddComponent<UIController>();
		m_uiController.Initialise(grid, this, DebugLanguage);
		m_uiController.OnScreenShown += HandleScreenShown;
		m_uiController.ShowMain();

		GameServicesController.SignIn();
		Loaded = true;
	}

	private void Update() {
		GameplayController.Update(Time.deltaTime);
	}

	/// <summary>
	/// Starts the mode, or starts it again, when it can be; the HUD replaces the current screen.
	/// </summary>
	public void TryStartGame(GameplayController.GAME_MODE gameMode) {
		GameMode mode = GameplayController.GameMode(gameMode);
		if (mode.CanBeRestarted()) {
			GameplayController.CurrentMode = gameMode;
			Time.timeScale = 1.0f;
			m_uiController.ShowGame(gameMode);
			mode.RestartGame();
		}
	}

	public void RestartGame() {
		TryStartGame(GameplayController.CurrentMode);
	}

	/// <summary>
	/// Stops the game's time; the menus run on unscaled time.
	/// </summary>
	public void PauseGame() {
		if (GameplayController.CurrentGameMode.CanBePaused()) {
			Time.timeScale = 0.0f;
			m_uiController.ShowPause();
		}
	}

	public void ResumeGame() {
		Time.timeScale = 1.0f;
		m_uiController.ShowGame(GameplayController.CurrentMode);
	}

	private void HandleGameOver() {
		GameplayController.CurrentGameMode.SubmitRunData(GameStatsController);
		if (GameplayController.CurrentMode == GameplayController.GAME_MODE.RUSH) {
			m_uiController.ShowRushGameOver();
		} else {
			m_uiController.ShowClassicGameOver();
		}
	}

	/// <summary>
	/// Going home from a running game, paused or not, ends it with no game-over screen.
	/// </summary>
	private void HandleScreenShown(IGameScreen screen) {
		if (screen is MainScreen && GameplayController.CurrentGameMode.InPlay) {
			Time.timeScale = 1.0f;
			GameplayController.CurrentGameMode.ForceDummyGameOver();
		}
	}
}
