/*
 * Plays classic and rush runs through GameHost, reading labels with GameHost.Label and numbers
 * from the world dump with GameHost.World. Most tests send a whole script and split its output
 * with GameHost.Screens. The rush tests instead keep one GameHost open and alternate Send and
 * Screen, so each step can react to the last dump, as Steer does when it picks a lane. Each test
 * fixes its own --seed.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

/// <summary>
/// Jobs 3, 4, 5, 9, 11 and 13: the runs, through the host.
/// </summary>
public class RunTests {
	[Fact]
	public void ClassicRunEndsOnAnObstacleAndKeepsTheBestTime() {
		string data = GameHost.NewData();
		// Screens: 0 at the start, with the tutorial and no pause button; 1 once the tutorial is
		// gone; 2 on the game-over panel after a minute; 3 back on the main menu after Home.
		string output = GameHost.RunIn(data, "--seed 1", "wait 1", "press Space", "wait 2.5", "screen", "wait 4", "screen", "wait 60", "screen", "click HomeButton", "wait 1.5", "screen");
		string[] screens = GameHost.Screens(output);
		Assert.Contains("  sprite LeftTutorial", screens[0]);
		Assert.DoesNotContain("PauseButton", screens[0]);
		Assert.Matches(@"label FractionTimeLabel: \.\d\d", screens[0]);
		Assert.DoesNotContain("LeftTutorial", screens[1]);
		Assert.Contains("  button PauseButton", screens[1]);
		Assert.Contains("[panel] ClassicGameOverScreen", screens[2]);
		Assert.Contains("  label NewRecordLabel: New record", screens[2]);
		string time = GameHost.Label(screens[2], "TimeLabel");
		Assert.Matches(@"^\d+\.\d\d$", time);
		// With a fresh data folder the first time is the record, so the time and record labels
		// match.
		Assert.Equal(time, GameHost.Label(screens[2], "RecordTimeLabel"));
		Assert.Contains("[panel] MainScreen", screens[3]);

		string again = GameHost.RunIn(data, "--seed 2", "wait 1", "press Space", "wait 1.5", "screen", "wait 60", "click AgainButton", "wait 1.5", "screen");
		// The second run in the same folder shows the saved best time, and Again starts another
		// classic run.
		Assert.Equal(time, GameHost.Label(GameHost.Screens(again)[0], "BestTimeLabel"));
		Assert.Contains("[panel] HUDClassicMode", GameHost.Screens(again)[1]);
	}

	[Fact]
	public void RushRunPassesAGateWhenClearAndEndsAtZero() {
		string data = GameHost.NewData();
		using (GameHost host = new GameHost(data, "--seed 3")) {
			host.Send("wait 1", "click RushModeButton", "wait 1.5");
			string screen = host.Screen();
			Assert.Equal("29", GameHost.Label(screen, "TimeLeftLabel"));
			string colour = Colour(screen);
			int timeLeft = 29;
			int gates = 0;
			float firstGate = 0.0f;
			float fastest = 0.0f;
			bool added = false;
			bool beeped = false;
			bool counting = true;
			bool flashed = false;
			float progress = 0.0f;
			while (!screen.Contains("RushGameOverScreen")) {
				int nowLeft = int.Parse(GameHost.Label(screen, "TimeLeftLabel") ?? "0");
				// A gate's time comes in over a few frames, while the countdown stands still.
				if (nowLeft > timeLeft && counting) {
					gates++;
					firstGate = firstGate == 0.0f ? GameHost.World(screen, "car")[2] : firstGate;
				}
				// Counting turns false once the time rises and turns true again only when it
				// falls, so each gate counts once. Trace: 28 to 31 counts a gate and clears the
				// flag; 31 to 45 adds nothing; a held 45 keeps the flag false; 45 to 44 sets it
				// again.
				counting = nowLeft > timeLeft ? false : counting || nowLeft < timeLeft;
				added |= screen.Contains("  label AddedTimeLabel: +30");
				beeped |= screen.Contains("[audio] TimeOutBeep");
				// At six seconds or less, the time label must at some point carry a colour.
				flashed |= nowLeft <= 6 && screen.Contains("TimeLeftLabel: " + nowLeft + " (colour");
				fastest = Math.Max(fastest, GameHost.World(screen, "speed")[0]);
				// Progress toward the checkpoint is tracked only until the first gate, and its
				// highest value must be near 1.
				progress = gates == 0 ? Math.Max(progress, float.Parse(screen.Split("progress ToCheckpointProgress: ")[1].Split('\n')[0], CultureInfo.InvariantCulture)) : progress;
				timeLeft = nowLeft;
				host.Send(Steer(screen));
				screen = host.Screen();
			}
			// The last dump is checked for the beep as well, since the loop exits before reading
			// it.
			beeped |= screen.Contains("[audio] TimeOutBeep");
			host.Send("wait 1");
			screen = host.Screen();
			// The first gate must come at a car z of 580 to 640, and the last colour in the dump
			// must differ from the one read at the start.
			Assert.InRange(firstGate, 580.0f, 640.0f);
			Assert.True(added);
			Assert.InRange(progress, 0.9f, 1.05f);
			Assert.True(fastest > RushGameMode.INITIAL_SPEED);
			Assert.NotEqual(colour, Colour(screen));
			Assert.Contains("  label NewRecordLabel: New record", screen);
			Assert.Equal(GameHost.Label(screen, "DistanceLabel"), GameHost.Label(screen, "RecordDistanceLabel"));
			Assert.Matches(@"^\d+m$", GameHost.Label(screen, "DistanceLabel"));
			Assert.True(beeped);
			Assert.True(flashed);
			// The saved RushGates must equal the gates counted here.
			Assert.Equal(gates.ToString(), GameHost.Pref(data, "RushGates"));
		}
	}

	/// <summary>
	/// Steers to the lane nearest the car that the obstacles in the next 30 m leave free.
	/// </summary>
	private static string Steer(string screen) {
		// Entries after the last "ahead " give an obstacle's x relative to the car and its
		// distance; only those closer than 30 are kept. A lane among −3.2 to 3.2 in steps of 1.6
		// is free when every kept obstacle lies more than 2 away in absolute x, and the nearest
		// free lane wins. Example: with the car at 0.3 and an obstacle at −0.3 (x 0), lanes −1.6,
		// 0 and 1.6 are blocked. Lane 3.2 is 2.9 away and −3.2 is 3.5 away, so RightArrow is held
		// for 0.1 s.
		float car = GameHost.World(screen, "car")[0];
		string ahead = screen.Split("ahead ").Last().Trim();
		float[][] obstacles = ahead == "-" ? new float[0][] : ahead.Split(", ").Select(p => p.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray()).Where(p => p[1] < 30.0f).ToArray();
		float[] free = new[] { -3.2f, -1.6f, 0.0f, 1.6f, 3.2f }.Where(x => obstacles.All(o => Math.Abs(o[0] + car - x) > 2.0f)).OrderBy(x => Math.Abs(x - car)).ToArray();
		// With no free lane, or within 0.5 of the chosen one, it just waits.
		if (free.Length == 0 || Math.Abs(free[0] - car) < 0.5f) {
			return "wait 0.1";
		}
		return (free[0] < car ? "hold LeftArrow" : "hold RightArrow") + " 0.1";
	}

	private static string Colour(string screen) {
		return screen.Split(" colour ").Last().Split(' ')[0];
	}

	[Fact]
	public void RushHitExplodesTheObstacleAndSlowsTheCar() {
		using (GameHost host = new GameHost(GameHost.NewData(), "--seed 5")) {
			host.Send("wait 1", "click RushModeButton", "wait 2");
			string screen = host.Screen();
			// Waits up to 200 steps of 0.1 s for a hit to drop the speed below the start speed.
			// The speed must then sit between 4.4 and 10, exploded tiles must exist, and the run
			// must go on.
			for (int i = 0; i < 200 && GameHost.World(screen, "speed")[0] >= RushGameMode.INITIAL_SPEED; i++) {
				host.Send("wait 0.1");
				screen = host.Screen();
			}
			Assert.InRange(GameHost.World(screen, "speed")[0], 4.4f, 10.0f);
			Assert.True(GameHost.World(screen, "tiles")[0] > 0.0f);
			Assert.DoesNotContain("GameOverScreen", screen);
		}
	}

	[Fact]
	public void PauseStopsTheRunUntilResumedRestartedOrEnded() {
		string data = GameHost.NewData();
		string output = GameHost.RunIn(data, "--seed 1", "wait 1", "press Space", "wait 4.5", "press Escape", "wait 1.2", "screen", "wait 2", "screen",
			"click ResumeButton", "wait 1", "screen", "click PauseButton", "wait 1.2", "click RestartButton", "wait 3", "screen",
			"pad", "wait 2", "hold Joystick1Button7 2", "screen", "wait 0.1", "hold Joystick1Button7 1.2", "screen", "wait 0.1", "press Joystick1Button7", "wait 1.2", "click HomeButton", "wait 2", "screen");
		// Screens: 0 paused; 1 two seconds later with the car unmoved; 2 after resuming, with the
		// car further on; 3 after the restart, with the main time at 0; 4 paused by holding pad
		// button 7 for 2 s; 5 resumed by holding it 1.2 s; 6 the main menu after pressing it and
		// choosing Home.
		string[] screens = GameHost.Screens(output);
		Assert.Contains("[panel] PauseScreen", screens[0]);
		Assert.Equal(GameHost.World(screens[0], "car"), GameHost.World(screens[1], "car"));
		Assert.Contains("[panel] HUDClassicMode", screens[2]);
		Assert.True(GameHost.World(screens[2], "car")[2] > GameHost.World(screens[1], "car")[2]);
		Assert.Equal("0", GameHost.Label(screens[3], "MainTimeLabel"));
		Assert.Contains("[panel] PauseScreen", screens[4]);
		Assert.Contains("[panel] HUDClassicMode", screens[5]);
		Assert.Contains("[panel] MainScreen", screens[6]);
		Assert.DoesNotContain("GameOverScreen", output);
		// No run reached game over, so no best time is saved.
		Assert.Null(GameHost.Pref(data, "BestTime"));
	}

	[Fact]
	public void CameraFollowsTheCarAndDipsOverAGap() {
		using (GameHost host = new GameHost(GameHost.NewData(), "--seed 5")) {
			host.Send("wait 1", "click RushModeButton");
			float lowest = float.MaxValue;
			// The camera height must dip to 0.5 or less within 30 seconds while car y stays 0,
			// then return to exactly 3 within five seconds.
			for (int i = 0; i < 300 && lowest > 0.5f; i++) {
				host.Send("wait 0.1");
				string screen = host.Screen();
				lowest = Math.Min(lowest, GameHost.World(screen, "height")[0]);
				Assert.Equal(0.0f, GameHost.World(screen, "car")[1]);
			}
			Assert.InRange(lowest, 0.0f, 0.5f);
			for (int i = 0; i < 50 && lowest < 3.0f; i++) {
				host.Send("wait 0.1");
				lowest = GameHost.World(host.Screen(), "height")[0];
			}
			Assert.Equal(3.0f, lowest);
		}
	}

	[Fact]
	public void ProfileKeysAndScreenHalvesSteer() {
		using (GameHost host = new GameHost(GameHost.NewData(), "--seed 4")) {
			host.Send("wait 1", "click RushModeButton", "wait 2.2");
			// Each input is measured from the position left by the one before. Keys named Left, A
			// and a touch on the left half move the car left; a centre touch does not move it; the
			// rest move it right.
			float x = GameHost.World(host.Screen(), "car")[0];
			foreach (string input in new[] { "hold LeftArrow 0.1", "hold RightArrow 0.1", "hold A 0.1", "hold D 0.1", "hold LeftShift 0.1", "hold RightShift 0.1",
				"hold LeftControl 0.1", "hold RightControl 0.1", "touch 100 360 0.1", "touch 1200 360 0.1", "touch 640 360 0.1" }) {
				host.Send(input);
				float moved = GameHost.World(host.Screen(), "car")[0] - x;
				x += moved;
				Assert.Equal(input.Contains("Left") || input == "hold A 0.1" || input.Contains(" 100 ") ? -1.0f : input.Contains(" 640 ") ? 0.0f : 1.0f, Math.Sign(moved));
			}
		}
	}

	[Fact]
	public void WorldBurstsIntoPoolTilesAndARestartClearsThem() {
		string output = GameHost.Run("--seed 1", "wait 1", "press Space", "wait 2.5", "screen", "wait 60", "screen", "click AgainButton", "wait 6", "screen");
		string[] screens = GameHost.Screens(output);
		// During play there are 3 to 5 track pieces and no tiles. At game over the track is gone
		// and tiles exist. After Again and six seconds, the tiles are cleared and the track is
		// rebuilt.
		Assert.InRange(GameHost.World(screens[0], "track")[0], 3.0f, 5.0f);
		Assert.Equal(0.0f, GameHost.World(screens[0], "tiles")[0]);
		Assert.Contains("[panel] ClassicGameOverScreen", screens[1]);
		Assert.Equal(0.0f, GameHost.World(screens[1], "track")[0]);
		Assert.True(GameHost.World(screens[1], "tiles")[0] > 0.0f);
		Assert.Equal(0.0f, GameHost.World(screens[2], "tiles")[0]);
		Assert.True(GameHost.World(screens[2], "track")[0] >= 3.0f);
	}
}
