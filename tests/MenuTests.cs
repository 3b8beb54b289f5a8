/*
 * Checks the menus by running the game through GameHost and matching the indented panel, label,
 * button and sprite lines of each screen dump, along with the "[url]", "[quit]" and game-service
 * lines. Several tests keep one data folder across runs, so session counts and settings saved by
 * one run are read by the next through GameHost.Pref or the next screen.
 */
using Xunit;

/// <summary>
/// Jobs 1, 2, 6, 7 and 10: the menus, run through the host.
/// </summary>
public class MenuTests {
	[Fact]
	public void StartShowsTheMainScreenOverTheGridAndCountsTheSession() {
		string data = GameHost.NewData();
		string screen = GameHost.RunIn(data, "", "wait 1.5", "screen");
		Assert.Contains("[panel] MainScreen", screen);
		Assert.Contains("  label Title: Title", screen);
		Assert.Contains("  button ClassicModeButton", screen);
		Assert.Contains("  button RushModeButton", screen);
		Assert.Contains("[panel] BottomButtons", screen);
		Assert.Contains("[grid] rows 20 tiles 720 shown 720", screen);
		// SessionNum counts starts: 1 after the first run, then 2 after a second, shorter run in
		// the same folder.
		Assert.Equal("1", GameHost.Pref(data, "SessionNum"));
		GameHost.RunIn(data, "", "wait 0.1");
		Assert.Equal("2", GameHost.Pref(data, "SessionNum"));
	}

	[Fact]
	public void MainMenuStartsEitherModeAndBackQuits() {
		// Space starts the classic mode, a click on the rush button starts the rush mode, and
		// Escape on the main menu quits within five seconds.
		Assert.Contains("[panel] HUDClassicMode", GameHost.Run("", "wait 1", "press Space", "wait 1.5", "screen"));
		Assert.Contains("[panel] HUDRushMode", GameHost.Run("", "wait 1", "click RushModeButton", "wait 1.5", "screen"));
		Assert.Contains("[quit]", GameHost.Run("", "wait 1", "press Escape", "wait 5"));
	}

	[Theory]
	[InlineData("Japanese", " (size 110)")]
	[InlineData("Chinese (Simplified)", " (size 140)")]
	[InlineData("English", "\n")]
	public void TitleSizeFollowsTheLanguage(string language, string size) {
		// English appends nothing, so its line must end right after the title text; the other two
		// languages append their font size.
		Assert.Contains("  label Title: Title" + size, GameHost.Run("--language \"" + language + "\"", "wait 1", "screen"));
	}

	[Fact]
	public void CreditsReturnToTheScreenThatOpenedThemAndKeepTheDataSetting() {
		string data = GameHost.NewData();
		// Three screens: the credits, the same panel after toggling the data setting, then the
		// main menu after Escape; the two link clicks only add "[url]" lines.
		string output = GameHost.RunIn(data, "--language French", "wait 1", "click CreditsButton", "wait 1.2", "screen",
			"click PrivacyLinkLabel", "click SupportLabel", "click DataButton", "wait 0.1", "screen", "press Escape", "wait 1.2", "screen");
		string[] screens = GameHost.Screens(output);
		Assert.Contains("[panel] CreditsScreen", screens[0]);
		// Tick shows the data setting as on at first; the click turns it to Cross, and a third run
		// in the same folder still shows Cross, so the choice is saved.
		Assert.Contains("  sprite Tick", screens[0]);
		Assert.Contains("[url] http://studio.example/appsupport/privacy/fr.html", output);
		Assert.Contains("[url] mailto:info@studio.example", output);
		Assert.Contains("  sprite Cross", screens[1]);
		Assert.Contains("[panel] MainScreen", screens[2]);
		Assert.Contains("  sprite Cross", GameHost.RunIn(data, "", "wait 1", "click CreditsButton", "wait 1.2", "screen"));

		// When the credits are opened from the pause screen, their Back button returns there
		// rather than to the main menu.
		string fromPause = GameHost.Run("--seed 1", "wait 1", "press Space", "wait 4.5", "press Escape", "wait 1.2", "click CreditsButton", "wait 1.2", "click Back", "wait 1.2", "screen");
		Assert.Contains("[panel] PauseScreen", fromPause);
	}

	[Fact]
	public void BottomButtonsFollowTheSettingsTheSessionsAndTheSignIn() {
		string data = GameHost.NewData();
		string first = GameHost.RunIn(data, "", "wait 1", "screen", "click SoundButton", "wait 0.1", "screen");
		// In the first session the leaderboard and rate buttons are hidden, and with no player the
		// sign-in fails.
		Assert.DoesNotContain("LeaderboardButton", first);
		Assert.DoesNotContain("RateButton", first);
		Assert.Contains("[game services] sign-in failed", first);
		Assert.Contains("  sprite On", GameHost.Screens(first)[0]);
		Assert.Contains("  sprite Off", GameHost.Screens(first)[1]);

		// With a player signed in on the second session, the rate and leaderboard buttons appear
		// and both service buttons reach their views. The sound stays Off from the first run, so a
		// 35-second rush run plays no audio.
		string second = GameHost.RunIn(data, "--player Ann", "wait 1", "screen", "click LeaderboardButton", "click AchievementButton");
		Assert.Contains("  sprite Off", second);
		Assert.Contains("  button RateButton", second);
		Assert.Contains("  button LeaderboardButton", second);
		Assert.Contains("  sprite LeaderboardIcon", second);
		Assert.Contains("[game services] leaderboards", second);
		Assert.Contains("[game services] achievements", second);
		Assert.DoesNotContain("[audio]", GameHost.RunIn(data, "", "wait 1", "click RushModeButton", "wait 35"));
	}

	[Fact]
	public void PadSelectsMovesAndClicks() {
		// After "pad" the first button is selected and marked with an asterisk; RightArrow moves
		// the mark to the rush button, and pad button 0 clicks it.
		string output = GameHost.Run("", "wait 1", "pad", "wait 0.1", "screen", "press RightArrow", "wait 0.1", "screen", "press Joystick1Button0", "wait 1.5", "screen");
		string[] screens = GameHost.Screens(output);
		Assert.Contains("  button ClassicModeButton *", screens[0]);
		Assert.Contains("  button RushModeButton *", screens[1]);
		Assert.Contains("[panel] HUDRushMode", screens[2]);
	}

	[Fact]
	public void OnTelevisionTheSelectionPulsesAndTheHudHasNoPauseButton() {
		string output = GameHost.Run("--tv", "wait 1", "pad", "wait 0.4", "screen", "press Space", "wait 1.5", "screen");
		// On television the selected button pulses, so its scale reads around 0.9, and the classic
		// HUD has no pause button.
		Assert.Matches(@"button ClassicModeButton \* \(scale 0\.9", output);
		Assert.Contains("[panel] HUDClassicMode", output);
		Assert.DoesNotContain("PauseButton", output);
	}
}
