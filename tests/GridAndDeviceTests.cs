/*
 * Drives the game through GameHost with command-line flags and scripted input, then reads the text
 * dump from each "screen" command. It checks the background grid's tile counts and alpha across
 * menus and play, and the device tier that sets the grid's row count. The tier tests share one
 * data folder across runs, so a frame rate measured in one run is read back by the next.
 */
using Xunit;

/// <summary>
/// Jobs 8 and 12: the background grid and the device tier, through the host.
/// </summary>
public class GridAndDeviceTests {
	[Fact]
	public void GridFadesInForMenusTwinklesAndFadesOutForPlay() {
		// Screens: 0 after the two-second fade-in, 1 half a second later, 2 shortly after a
		// classic run starts, 3 once the run has ended and the game-over panel is up.
		string[] screens = GameHost.Screens(GameHost.Run("--seed 1", "wait 2", "screen", "wait 0.5", "screen", "press Space", "wait 1.5", "screen", "wait 60", "wait 1.2", "screen"));
		Assert.Contains("[grid] rows 20 tiles 720 shown 720 alpha 0.6", screens[0]);
		Assert.Contains("[grid] rows 20 tiles 720 shown 720 alpha 0.6", screens[1]);
		// The grid text between the "[grid]" and "[world]" markers must differ between two menu
		// frames whose counts and alpha are equal, which is how twinkling shows up in the dump.
		Assert.NotEqual(screens[0].Split("[grid]")[1].Split("[world]")[0], screens[1].Split("[grid]")[1].Split("[world]")[0]);
		// The trailing space makes this match a shown count of exactly zero.
		Assert.Contains("[grid] rows 20 tiles 720 shown 0 ", screens[2]);
		Assert.Contains("[panel] ClassicGameOverScreen", screens[3]);
		Assert.Contains("[grid] rows 20 tiles 720 shown 720 alpha 0.6", screens[3]);
	}

	[Fact]
	public void AWeakDeviceGetsHalfTheRows() {
		// A weak model gets 10 rows, half the 20 seen on the default device.
		Assert.Contains("[grid] rows 10 ", GameHost.Run("--model iPhone4,1", "wait 1", "screen"));
	}

	[Theory]
	[InlineData(60, "IPHONE6", 20)]
	[InlineData(30, "IPHONE4S", 10)]
	public void TierMeasuredInPlayIsSavedAndShownInADebugBuild(int fps, string tier, int rows) {
		string data = GameHost.NewData();
		// The first run plays for eight seconds at a forced frame rate so the tier can be
		// measured, yet it shows no message.
		string first = GameHost.RunIn(data, "--debug --model SM-G900F --fps " + fps, "wait 1", "press Space", "wait 8", "screen");
		Assert.DoesNotContain("[message]", first);
		// Without --fps the second run must use the saved tier: 60 fps gives the higher tier and
		// 20 rows, 30 fps the lower tier and 10 rows.
		string next = GameHost.RunIn(data, "--debug --model SM-G900F", "wait 0.1", "screen");
		Assert.Contains("[message] Device is equivalent to: " + tier + "\n", next);
		Assert.Contains("[grid] rows " + rows + " ", next);
		// Without --debug no message is shown, even with a tier saved.
		Assert.DoesNotContain("[message]", GameHost.RunIn(data, "", "wait 0.1", "screen"));
	}

	[Theory]
	[InlineData("iPhone1,1", "IPHONE2G")]
	[InlineData("iPhone5,2", "IPHONE5")]
	[InlineData("iPhone8,1", "IPHONE6")]
	[InlineData("iPad3,4", "IPHONE5")]
	[InlineData("iPad6,1", "IPHONE6")]
	[InlineData("iPod4,1", "IPHONE4")]
	[InlineData("iPod9,1", "IPHONE5")]
	public void ModelListsSetTheTier(string model, string tier) {
		// The trailing newline makes the whole tier label match, so a shorter label cannot pass as
		// a prefix of a longer one.
		Assert.Contains("[message] Device is equivalent to: " + tier + "\n", GameHost.Run("--debug --model " + model, "wait 0.1", "screen"));
	}
}
