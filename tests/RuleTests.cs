/*
 * Calls the speed, grid, buffer, navigation, stats and localisation rules directly rather than
 * through GameHost, building engine objects by hand and stepping PlayerLoop where frames matter.
 * Tests that save data first point Application.persistentDataPath at a new folder. The "Engine"
 * collection keeps these tests from running in parallel with one another.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, called directly.
/// </summary>
[Collection("Engine")]
public class RuleTests {
	[Fact]
	public void SpeedStepsHalveAfterTheFullIncrementsAndAHitDropsToAShareOfTheTarget() {
		SpeedController speed = new SpeedController();
		// The results trace these arguments as start 22, step 2, cap 31.5, acceleration 4 per
		// second and four full steps: 22 goes to 24, 26, 28 and 30, then a half step gives 31,
		// then the cap gives 31.5.
		speed.Reset(22.0f, 2.0f, 31.5f, 4.0f, 4);
		float[] targets = new float[6];
		for (int i = 0; i < targets.Length; i++) {
			speed.IncreaseSpeed();
			targets[i] = speed.Target;
		}
		Assert.Equal(new[] { 24.0f, 26.0f, 28.0f, 30.0f, 31.0f, 31.5f }, targets);

		// A hit drops the current speed to 0.2 × 31.5 = 6.3. One second at 4 per second gives
		// 10.3, and ten more seconds would pass 31.5, so the speed stops at the target.
		speed.DecreaseSpeed(0.2f);
		Assert.Equal(6.3f, speed.Current, 3);
		speed.Update(1.0f);
		Assert.Equal(10.3f, speed.Current, 3);
		speed.Update(10.0f);
		Assert.Equal(31.5f, speed.Current);
	}

	[Theory]
	[InlineData(0.2f)]
	[InlineData(1.0f)]
	public void DistanceAndTimeAgreeWhileAcceleratingAndAfter(float time) {
		SpeedController speed = new SpeedController();
		speed.Reset(22.0f, 2.0f, 40.0f, 4.0f, 4);
		Assert.Equal(22.0f * time, speed.DistanceThatWillBeCovered(time), 3);
		Assert.Equal(time, speed.TimeToCoverDistance(22.0f * time), 3);
		speed.IncreaseSpeed();
		float distance = speed.DistanceThatWillBeCovered(time);
		// After the step to 24, the speed climbs at 4 per second for 0.5 s. Until then the car
		// covers 22t + 2t², which is 11.5 m at 0.5 s; after that it covers 24 per second, so the
		// total is 24t − 0.5. At t = 1 that gives 23.5 m, and TimeToCoverDistance must invert it.
		Assert.Equal(time < 0.5f ? 22.0f * time + 2.0f * time * time : 24.0f * time - 0.5f, distance, 3);
		Assert.Equal(time, speed.TimeToCoverDistance(distance), 3);
	}

	[Fact]
	public void AGridResetSnapsEveryTileOffAndNoTwinkleTurnsOneBackOn() {
		Application.persistentDataPath = GameHost.NewData();
		BackgroundGrid grid = new GameObject("BackgroundGrid").AddComponent<BackgroundGrid>();
		grid.Load(Color.white);
		grid.Show(Color.white, 0.0f);
		// 240 frames of 1/60 s make four seconds. The reset at frame 120 comes two seconds in,
		// while the tiles are shown, and the two seconds after it must not re-enable any of them.
		for (int frame = 0; frame < 240; frame++) {
			PlayerLoop.Frame(1.0f / 60.0f);
			if (frame == 120) {
				grid.ForceReset();
			}
		}
		Assert.DoesNotContain(grid.GetComponentsInChildren<SpriteRenderer>(), tile => tile.enabled);
		Object.DestroyImmediate(grid.gameObject);
	}

	[Fact]
	public void CircularBufferDropsTheOldestAndReadsBothWays() {
		// At capacity 3, adding 1 to 5 drops 1 and 2. FIFO reads oldest first, so index 0 is 3;
		// LIFO reads newest first, so index 0 is 5. Index 3 lies past the three held values and
		// reads as the default 0.
		CircularBuffer<int> fifo = new CircularBuffer<int>(3);
		CircularBuffer<int> lifo = new CircularBuffer<int>(3, CircularBuffer<int>.TYPE.LIFO);
		for (int i = 1; i <= 5; i++) {
			fifo.Add(i);
			lifo.Add(i);
		}
		Assert.True(fifo.Full);
		Assert.Equal(new[] { 3, 4, 5 }, fifo.ToArray());
		Assert.Equal(3, fifo[0]);
		Assert.Equal(new[] { 5, 4, 3 }, lifo.ToArray());
		Assert.Equal(5, lifo[0]);
		Assert.Equal(0, lifo[3]);
	}

	[Fact]
	public void NavigationWrapsRowsAndLinksEachButtonToTheNearestInTheOtherRow() {
		// In x order the row is row0 (−100), row2 (0), row1 (100). Moving right from row1 wraps to
		// row0, and moving left from row0 wraps to row1. The top button at x 90 is nearest row1 at
		// 100, so it points down to row1, while every row button points up to the only top button.
		UIKeyNavigation[] row = { Button(-100.0f, 0.0f), Button(100.0f, 0.0f), Button(0.0f, 0.0f) };
		UIKeyNavigation top = Button(90.0f, 100.0f);
		NavigationHelper.RefreshLeftRightNavigation(row);
		NavigationHelper.RefreshUpDownNavigation(new[] { top }, row);

		Assert.Equal(row[2].gameObject, row[0].onRight);
		Assert.Equal(row[1].gameObject, row[2].onRight);
		Assert.Equal(row[0].gameObject, row[1].onRight);
		Assert.Equal(row[1].gameObject, row[0].onLeft);
		Assert.Equal(UIKeyNavigation.Constraint.Explicit, row[1].constraint);
		Assert.All(row, button => Assert.Equal(top.gameObject, button.onUp));
		Assert.Equal(row[1].gameObject, top.onDown);
	}

	private static UIKeyNavigation Button(float x, float y) {
		UIKeyNavigation button = new GameObject("Button").AddComponent<UIKeyNavigation>();
		button.transform.position = new Vector3(x, y, 0.0f);
		return button;
	}

	[Fact]
	public void ARecordStaysARecordAfterItIsSubmittedAndGatesAddUp() {
		Application.persistentDataPath = GameHost.NewData();
		GameStatsController stats = new GameStatsController();
		// A time equal to the best still counts as a record, so 12.5 stays a record after it is
		// submitted; a lower time does not. Submitting distance 300 twice makes 300 no longer a
		// record. Gates add up: 2 + 1 = 3. A new controller reads 12.5 back from the saved data.
		Assert.True(stats.IsRecordTime(12.5f));
		stats.SubmitTime(12.5f);
		Assert.Equal(12.5f, stats.BestTime);
		Assert.True(stats.IsRecordTime(12.5f));
		stats.SubmitTime(10.0f);
		Assert.Equal(12.5f, stats.BestTime);
		Assert.False(stats.IsRecordTime(10.0f));
		stats.SubmitDistance(300);
		Assert.True(stats.IsRecordDistance(300));
		stats.SubmitDistance(300);
		Assert.False(stats.IsRecordDistance(300));
		stats.SubmitRushGates(2);
		stats.SubmitRushGates(1);
		Assert.Equal(3, stats.RushGates);
		Assert.Equal(12.5f, new GameStatsController().BestTime);
	}

	[Theory]
	[InlineData("French", "fr")]
	[InlineData("German", "de")]
	[InlineData("Italian", "it")]
	[InlineData("Spanish", "es")]
	[InlineData("Spanish (Mexico)", "es-mx")]
	[InlineData("Portuguese", "pt")]
	[InlineData("Portuguese (Brazil)", "pt-br")]
	[InlineData("Japanese", "ja")]
	[InlineData("Chinese (Simplified)", "zh-hans")]
	[InlineData("Chinese (Traditional)", "zh-hant")]
	[InlineData("Russian", "ru")]
	[InlineData("Korean", "ko")]
	[InlineData("Turkish", "tr")]
	[InlineData("Arabic", "ar")]
	[InlineData("Malay", "ms")]
	[InlineData("Indonesian", "id")]
	[InlineData("Thai", "th")]
	[InlineData("Vietnamese", "vi")]
	[InlineData("Dutch", "en")]
	public void PrivacyLinkFollowsTheLanguageCode(string language, string page) {
		I2.Loc.LocalizationManager.CurrentLanguage = language;
		// GetUninitializedObject builds the screen without running a constructor, and reflection
		// reaches the private link method. Each language gives its code in the page name, and
		// Dutch gives "en".
		object credits = RuntimeHelpers.GetUninitializedObject(typeof(CreditsScreen));
		MethodInfo link = typeof(CreditsScreen).GetMethod("DetermineLocalisedPrivacyLink", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal("http://studio.example/appsupport/privacy/" + page + ".html", link.Invoke(credits, null));
	}
}
