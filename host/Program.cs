// The host: plays the engine player's part. It creates the scene's one object, runs frames at 60 a second (or --fps N), turns typed commands into input and prints the screen as text. No game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Commands run synchronously: each one advances a whole number of fixed frames before the next
/// line is read, so a script of commands is repeatable for a given --seed.
/// </summary>
public static class Program {
	/// <summary>
	/// Visible compares a widget's world position against these half extents, so anything centred
	/// outside ±640 by ±360 counts as off screen.
	/// </summary>
	private const float UI_HALF_WIDTH = 640.0f;			// The UI prefab is laid out for 1280 x 720, centred
	private const float UI_HALF_HEIGHT = 360.0f;
	/// <summary>
	/// Only obstacles whose car-relative forward distance lies strictly between 0 and this value
	/// are listed, nearest first.
	/// </summary>
	private const float AHEAD_DISTANCE = 40.0f;			// How far ahead of the car the standing obstacles are listed

	/// <summary>
	/// Every simulated frame advances by exactly this step; --fps 30 makes it 1/30 s, doubling the
	/// time each frame covers.
	/// </summary>
	private static float s_frameTime = 1.0f / 60.0f;
	/// <summary>
	/// Set by the quit command or by the application's quitting event; it ends the read loop and
	/// cuts short any Run in progress.
	/// </summary>
	private static bool s_quit;
	private static MainController s_mainController;

	public static void Main(string[] args) {
		string language = null;
		// Options that take a value consume the next argument through ++i, so "--screen 1280x720"
		// reads two entries; an unknown option stops the host with an exception.
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
				case "--screen":
					string[] size = args[++i].Split('x');
					Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
					break;
				case "--language": language = args[++i]; break;
				case "--model": SystemInfo.deviceModel = args[++i]; break;
				case "--tv": AndroidJavaObject.s_television = true; break;
				case "--player": AGSClient.PlayerName = args[++i]; break;
				case "--data": Application.persistentDataPath = args[++i]; break;
				case "--debug": Debug.isDebugBuild = true; break;
				case "--fps": s_frameTime = 1.0f / int.Parse(args[++i]); break;
				default: throw new ArgumentException("Unknown option " + args[i]);
			}
		}

		// What the scene would hold: one object with MainController, its inspector values set.
		s_mainController = new GameObject("Main").AddComponent<MainController>();
		// Set before any frame runs, so Start, which passes it on to the UI, already sees it.
		s_mainController.DebugLanguage = language;
		Application.quitting += () => s_quit = true;

		string line;
		// One command per line, split on spaces; an empty line gives no first word and is skipped.
		while (!s_quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault()) {
				case null: break;
				case "wait": Run(Number(words[1])); break;
				// A press holds the key for a single frame step.
				case "press": Hold(words[1], s_frameTime); break;
				case "hold": Hold(words[1], Number(words[2])); break;
				case "touch":
					// The touch stays down at x, y for the given seconds, then null lifts it.
					Input.SimulateTouch(new Vector2(Number(words[1]), Number(words[2])));
					Run(Number(words[3]));
					Input.SimulateTouch(null);
					break;
				// Button names may hold spaces, so every word after the command is joined back
				// together.
				case "click": Click(string.Join(" ", words.Skip(1))); break;
				case "pad": InControl.InputManager.AttachJoystick("Gamepad"); break;
				case "screen": PrintScreen(); break;
				case "quit": s_quit = true; break;
				default: Console.WriteLine("[host] unknown command: " + line); break;
			}
		}
	}

	private static float Number(string word) {
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void Run(float seconds) {
		// The frame count is rounded: 0.5 s at 60 fps gives 30 frames, while anything under half a
		// frame step gives none.
		for (int frame = (int)Math.Round(seconds / s_frameTime); frame > 0 && !s_quit; frame--) {
			PlayerLoop.Frame(s_frameTime);
		}
	}

	private static void Hold(string key, float seconds) {
		// The key is named as a KeyCode member, such as "Space"; it is released after the frames,
		// even if they were cut short.
		KeyCode keyCode = Enum.Parse<KeyCode>(key);
		Input.SimulateKey(keyCode, true);
		Run(seconds);
		Input.SimulateKey(keyCode, false);
	}

	private static void Click(string name) {
		// Only an active button whose widget is visible can be clicked; the first such object in
		// the loop's list wins.
		GameObject button = PlayerLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<UIButton>() != null && Visible(o.GetComponent<UIWidget>()));
		if (button == null) {
			Console.WriteLine("[host] no button " + name);
		} else {
			button.SendMessage("OnClick");
		}
	}

	/// <summary>
	/// Every visible panel with its visible widgets, the on-screen messages, the background grid and
	/// the 3D view in a line each.
	/// </summary>
	private static void PrintScreen() {
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType<UIPanel>().Where(p => p.finalAlpha > 0.01f)) {
			Console.WriteLine("[panel] " + panel.name);
			// Only widgets whose nearest panel is this one are listed, so a nested panel's widgets
			// print under that panel and not twice.
			foreach (UIWidget widget in panel.GetComponentsInChildren<UIWidget>().Where(w => Visible(w) && Panel(w.transform) == panel)) {
				UILabel label = widget as UILabel;
				if (label != null) {
					// Colours are compared as hex strings, so a label that rounds to #FFFFFF
					// prints without a colour.
					string colour = Hex(label.color) == Hex(Color.white) ? "" : " (colour " + Hex(label.color) + ")";
					Console.WriteLine("  label " + widget.name + ": " + label.text + (label.fontSize > 0 ? " (size " + label.fontSize + ")" : "") + colour);
				} else {
					string kind = widget.GetComponent<UIButton>() != null ? "button " : "sprite ";
					float scale = widget.transform.localScale.x;
					// " *" marks the currently selected object; the scale is shown only when the x
					// scale differs from 1.
					Console.WriteLine("  " + kind + widget.name + (UICamera.selectedObject == widget.gameObject ? " *" : "") + (scale != 1.0f ? " (scale " + scale.ToString("F2", CultureInfo.InvariantCulture) + ")" : ""));
				}
			}
			foreach (UIProgressBar bar in panel.GetComponentsInChildren<UIProgressBar>().Where(b => Panel(b.transform) == panel)) {
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  progress {0}: {1:F2}", bar.name, bar.value));
			}
		}
		// The same text shown by several objects prints once.
		foreach (string message in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.text).Distinct()) {
			Console.WriteLine("[message] " + message);
		}

		// Rows are counted as distinct tile heights; the alpha and colour are averages over the
		// shown tiles only, with "-" when none are shown.
		SpriteRenderer[] tiles = UnityEngine.Object.FindObjectsOfType<BackgroundGrid>()[0].GetComponentsInChildren<SpriteRenderer>();
		SpriteRenderer[] shown = tiles.Where(t => t.enabled && t.color.a > 0.01f).ToArray();
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[grid] rows {0} tiles {1} shown {2} alpha {3:F4} colour {4}",
			tiles.Select(t => t.transform.position.y).Distinct().Count(), tiles.Length, shown.Length,
			shown.Length == 0 ? 0f : shown.Average(t => t.color.a),
			shown.Length == 0 ? "-" : Hex(new Color(shown.Average(t => t.color.r), shown.Average(t => t.color.g), shown.Average(t => t.color.b)))));

		Transform car = s_mainController.PlayerController.transform;
		Camera camera = Camera.main;
		// Obstacle positions are turned into the car's frame (x across, z forward), then filtered
		// and sorted by z.
		string[] ahead = UnityEngine.Object.FindObjectsOfType<Obstacle>().Where(o => o.GetComponent<Renderer>().enabled).Select(o => Local(car, o.transform)).Where(p => p.z > 0.0f && p.z < AHEAD_DISTANCE).OrderBy(p => p.z)
			.Select(p => string.Format(CultureInfo.InvariantCulture, "{0:F1} {1:F1}", p.x, p.z)).ToArray();
		// Enabled mesh renderers are counted by the name of their top-level object; a name with
		// none counts 0.
		Dictionary<string, int> shownRenderers = UnityEngine.Object.FindObjectsOfType<MeshRenderer>().Where(r => r.enabled).GroupBy(r => Root(r.transform).gameObject.PreClonedName()).ToDictionary(g => g.Key, g => g.Count());
		// The camera height is printed relative to the car, not the world.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[world] car {0:F1} {1:F1} {2:F1} speed {3:F1} camera height {4:F1} fov {5:F0} colour {6} track {7} obstacles {8} tiles {9} ahead {10}",
			car.position.x, car.position.y, car.position.z, s_mainController.PlayerController.Speed.Current,
			camera.transform.position.y - car.position.y, camera.fieldOfView, Hex(s_mainController.ColourController.BaseColour),
			shownRenderers.GetValueOrDefault("Track"), shownRenderers.GetValueOrDefault("Obstacles"), shownRenderers.GetValueOrDefault("Tile"),
			ahead.Length > 0 ? string.Join(", ", ahead) : "-"));
	}

	private static bool Visible(UIWidget widget) {
		Vector3 position = widget.transform.position;
		return widget.enabled && widget.finalAlpha > 0.01f && Math.Abs(position.x) < UI_HALF_WIDTH && Math.Abs(position.y) < UI_HALF_HEIGHT;
	}

	private static UIPanel Panel(Transform transform) {
		// Walks up from the object itself to the first ancestor with a panel; returns null when
		// none has one.
		while (transform != null && transform.GetComponent<UIPanel>() == null) {
			transform = transform.parent;
		}
		return transform == null ? null : transform.GetComponent<UIPanel>();
	}

	private static Transform Root(Transform transform) {
		return transform.parent == null ? transform : Root(transform.parent);
	}

	private static Vector3 Local(Transform car, Transform obj) {
		// Rotating by the car's inverse rotation gives a car-relative offset: with the car yawed
		// 90° and an obstacle 10 units along world +x, z is 10 and x is 0.
		return Quaternion.Inverse(car.rotation) * (obj.position - car.position);
	}

	private static string Hex(Color colour) {
		// Channels are truncated, not rounded: 0.5 × 255 = 127.5 becomes 7F.
		return string.Format("#{0:X2}{1:X2}{2:X2}", (int)(colour.r * 255f), (int)(colour.g * 255f), (int)(colour.b * 255f));
	}
}
