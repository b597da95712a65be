/*
 * Each test class checks one game rule by starting the game through Play, which puts the static
 * values back and loads a scene, then setting fields, running console commands and frames, and
 * asserting on scene objects, player prefs and the log. State carries over between steps inside a
 * test, so the order of steps matters; tests run one at a time under the assembly setting, since
 * they share the engine and statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeRuleTests
{
	// Goals a failed run lists for challenges 1-25 (0 = none: the challenge always passes), and the car each needs.
	static readonly int[] goals = { 0, 0, 1, 1, 2, 2, 2, 2, 3, 2, 2, 3, 3, 1, 3, 3, 3, 2, 3, 3, 3, 2, 4, 2, 4 };
	/// <summary>
	/// The 14-or-15 case must come before the n &gt;= 10 case, or those challenges would get
	/// Cart_Van: 23 gives Peterbilt_379, 17 Convicted_Mover, 15 Ambulance, 12 Cart_Van, 9
	/// Ambulance.
	/// </summary>
	static string NeededCar(int n) => n >= 22 ? "Peterbilt_379" : n >= 18 ? "Caterpillar" : n >= 16 ? "Convicted_Mover" : n == 14 || n == 15 ? "Ambulance" : n >= 10 ? "Cart_Van" : "Ambulance";

	/// <summary>
	/// Sets the HUD, collision count, challenge and car on the level script, asks it whether the
	/// challenge is met, and returns the result with the loss rows it turned on; dynamic reaches
	/// members that the MonoBehaviour type does not expose.
	/// </summary>
	static (bool passed, string[] rows) Check(MonoBehaviour script, int challenge, int gems, int lives, int minorHits, string car)
	{
		dynamic level = script;
		// Rows left on by an earlier call would otherwise be counted again.
		foreach (GameObject row in level.LostConditions) row.SetActive(false);
		level.hud.gem = gems;
		level.hud.life = lives;
		level.collisionInfo.minorColls = minorHits;
		Constants.currentAcheivementNumber = challenge;
		Constants.currentVehicleName = car;
		bool passed = level.checkAcheivement();
		// Each active row becomes its sprite name and label text, such as "tick-box 350 Gems in
		// count".
		var rows = ((GameObject[])level.LostConditions).Where(r => r.activeSelf)
			.Select(r => r.transform.Find("Sprite").GetComponent<UISprite>().spriteName + " " + r.transform.Find("Label").GetComponent<UILabel>().text).ToArray();
		return (passed, rows);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void EachChallengePassesWithItsGoalsMetAndListsEveryGoalWhenFailed(int scene)
	{
		Play.Level(scene);
		var script = Play.Get<MonoBehaviour>("LevelLogic");
		dynamic level = script;
		// For each challenge, a run that meets every goal passes; a run with no gems, one life,
		// one hit and the Kiddie_School car passes only where the table holds 0, and it crosses
		// out exactly that many rows, as with challenge 23, which lists 4.
		for (int n = 1; n <= 25; n++)
		{
			Assert.True(Check(script, n, 500, 3, 0, NeededCar(n)).passed, "challenge " + n);
			var failed = Check(script, n, 0, 1, 1, "Kiddie_School");
			Assert.True(failed.passed == (goals[n - 1] == 0), "challenge " + n);
			Assert.Equal(goals[n - 1], failed.rows.Length);
			Assert.All(failed.rows, row => Assert.StartsWith("cross-box ", row));
		}

		// Thresholds are inclusive; met goals keep their tick beside the missed one.
		var mixed = Check(script, 23, 350, 1, 0, "Peterbilt_379");
		// 350 gems meets the 350 goal, but one life misses the two-lives goal, so only that row is
		// crossed.
		Assert.False(mixed.passed);
		Assert.Equal(new[] { "tick-box 350 Gems in count", "cross-box 2x Lives remaining", "tick-box Full passengers power", "tick-box Played with Peter Rooster" }, mixed.rows);
		// For challenge 8, 140 gems and 2 lives pass even with 3 minor hits, while 139 gems fail.
		Assert.True(Check(script, 8, 140, 2, 3, "Kiddie_School").passed);
		Assert.False(Check(script, 8, 139, 2, 0, "Kiddie_School").passed);
		// Challenge 26 is past the table and passes with nothing met.
		Assert.True(Check(script, 26, 0, 0, 5, "Kiddie_School").passed);

		// A failed run shows the loss menu with the HUD's badge.
		Constants.currentAcheivementNumber = 3;
		// The HUD still holds 0 gems and 0 lives from the last Check, so challenge 3 with one hit
		// fails.
		level.collisionInfo.minorColls = 1;
		level.checkIfCompleted();
		Assert.True(((GameObject)level.inCompleteMenu).activeSelf);
		Assert.False(((GameObject)level.completedMenu).activeSelf);
		Assert.Equal("badge-1", ((UISprite)level.LostBadge).spriteName);
	}
}

public class CollisionRuleTests
{
	static void Hit(float change)
	{
		// The invariant culture keeps the decimal point a dot in the command text, whatever the
		// machine's locale.
		Play.Run("hit Rock " + change.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Play.Run("frames 7");
	}

	[Fact]
	public void HitsOverNinetyAreMinorOverThreeFiftyMajorAndTheFourthMinorCostsALife()
	{
		var car = Play.Level(1);
		var tester = car.GetComponent<CarCollisionTester>();
		var hud = Play.Get<HUDValues>("HUD");
		car.rigidbody.velocity = car.transform.forward * 10;
		Play.Run("frames 1");
		// A change of 1.8 is not counted, while 1.9 and 6.9 count as minor hits.
		Hit(1.8f);
		Assert.Equal(0, tester.minorColls);
		Assert.False(hud.buyHealthBtn.activeSelf);
		// The passenger tint after the first, second and third minor hit, moving from yellow
		// toward red.
		var tints = new[] { new Color(1f, 0.84f, 0, 1f), new Color(1f, 0.51f, 0, 1f), new Color(1f, 0.18f, 0, 1f) };
		for (int i = 0; i < 3; i++)
		{
			Hit(i == 1 ? 6.9f : 1.9f);
			Assert.Equal(i + 1, tester.minorColls);
			Assert.Equal(tints[i], tester.pessangers[0].color);
		}
		// After three minor hits the health button shows and exceed2Coll is set, but no life is
		// lost yet.
		Assert.True(hud.buyHealthBtn.activeSelf && tester.exceed2Coll);
		Assert.Equal(3, hud.life);
		// A fourth minor hit costs a life, clears the count and turns the passengers back to white
		// after 40 frames.
		Hit(2);
		Play.Run("frames 40");
		Assert.Equal(2, hud.life);
		Assert.Equal(0, tester.minorColls);
		Assert.Equal(Color.white, tester.pessangers[0].color);

		// Back on the road and moving; a new crash counts once 3 s have passed.
		car.rigidbody.velocity = car.transform.forward * 10;
		Play.Run("hit Road 0");
		Play.Run("frames 200");
		// With the wait passed, a 7.1 hit costs a life at once without adding to the minor count.
		Hit(7.1f);
		Play.Run("frames 30");
		Assert.Equal(1, hud.life);
		Assert.Equal(0, tester.minorColls);
	}

	[Fact]
	public void OffTheRoadForTwoSecondsOrStoppedAgainstSomethingEndsTheRun()
	{
		var car = Play.Level(1);
		var tester = car.GetComponent<CarCollisionTester>();
		var hud = Play.Get<HUDValues>("HUD");
		car.rigidbody.velocity = car.transform.forward * 5;
		Play.Run("hit OffTrack 0");
		Play.Run("frames 30");
		// After 30 frames off the road the warning, flag and animator state are on, but the life
		// stays until 130 more frames have run.
		Assert.True(tester.WarningSign.activeSelf && tester.wentOffTrack && tester.animator.GetBool("OffTrack"));
		Assert.Equal(3, hud.life);
		Play.Run("frames 130");
		Assert.Equal(2, hud.life);

		Play.Run("frames 240");
		// Stopped against the road, the run restarts and logs its reason, taking another life.
		car.rigidbody.velocity = Vector3.zero;
		Play.Run("hit Road 0");
		Play.Run("frames 40");
		Assert.Contains("Restart for zero velocity", Host.Log);
		Assert.Equal(1, hud.life);
	}
}

public class LifeRuleTests
{
	[Fact]
	public void TheLastLifeOpensTheContinueScreenAndFiftyGemsContinue()
	{
		var car = Play.Level(1);
		var hud = Play.Get<HUDValues>("HUD");
		hud.gem = 60;
		// decreaseLife returns the lives left, so 3 becomes 2, then 1.
		Assert.Equal(2, hud.decreaseLife());
		Assert.Equal(1, hud.decreaseLife());
		Assert.False(hud.continueScreen.activeSelf);
		// The collision takes the last life, which shows the continue screen with the gem count,
		// hides all life icons and makes the car kinematic within 30 frames.
		car.GetComponent<GameLogics>().ActionOnCollision();
		Assert.Equal(0, hud.life);
		Assert.True(hud.continueScreen.activeSelf && hud.screenBlur.activeSelf && hud.continueGemsBtn.isEnabled);
		Assert.Equal("60", hud.continueGemsLabel.text);
		Assert.All(hud.lives, l => Assert.False(l.activeSelf));
		Play.Run("frames 30");
		Assert.True(car.rigidbody.isKinematic);

		Play.Run("HUD ContinueWithGems");
		Assert.Equal(1, hud.life);
		// Continuing costs 50 gems: 60 - 50 leaves 10 saved under GEMS.
		Assert.Equal(10, PlayerPrefs.GetInt("GEMS"));
		Assert.True(hud.lives[0].activeSelf && !hud.lifeFinish[0].activeSelf && !hud.continueScreen.activeSelf);
		Play.Run("frames 30");
		Assert.False(car.rigidbody.isKinematic);

		hud.decreaseLife();
		// With 10 gems the continue button is off, and pressing it opens the not-enough-gems
		// screen instead.
		Assert.False(hud.continueGemsBtn.isEnabled);
		Play.Run("HUD ContinueWithGems");
		Assert.Equal(0, hud.life);
		Assert.True(hud.notEnoughGemsScreen.activeSelf && !hud.continueScreen.activeSelf);
		Play.Run("HUD BuyGems");
		Assert.False(hud.notEnoughGemsScreen.activeSelf);
	}

	[Fact]
	public void HealthCostsThirtyGemsAndALifeSeventyUpToThree()
	{
		var car = Play.Level(1);
		var hud = Play.Get<HUDValues>("HUD");
		var tester = car.GetComponent<CarCollisionTester>();
		tester.minorColls = 2;
		hud.buyHealthBtn.SetActive(true);
		// A heart is spawned so the purchase can be seen removing objects tagged Health.
		Object.Instantiate(car.GetComponent<GameLogics>().heart);
		hud.gem = 29;
		// One frame lets the HUD refresh the button's enabled state from the new gem count.
		Play.Run("frames 1");
		Assert.False(hud.healthBtn.isEnabled);
		// With 29 gems the purchase changes nothing.
		Play.Run("HUD buyHealth");
		Assert.Equal(2, tester.minorColls);
		hud.gem = 30;
		Play.Run("frames 1");
		Assert.True(hud.healthBtn.isEnabled);
		Play.Run("HUD buyHealth");
		Assert.Equal(0, tester.minorColls);
		Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
		Assert.False(hud.buyHealthBtn.activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Health"));

		hud.gem = 100;
		// At full lives buying does nothing, leaving 100 gems.
		Play.Run("HUD buyLife");
		Assert.Equal(3, hud.life);
		Assert.Equal(100, hud.gem);
		hud.decreaseLife();
		hud.gem = 69;
		Play.Run("frames 1");
		Assert.False(hud.LifeBtn.isEnabled);
		Play.Run("HUD buyLife");
		Assert.Equal(2, hud.life);
		hud.gem = 70;
		// 70 gems buy the third life back, leaving 0 and hiding the buy button.
		Play.Run("HUD buyLife");
		Assert.Equal(3, hud.life);
		Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
		Assert.True(hud.lives[2].activeSelf && !hud.lifeFinish[2].activeSelf && !hud.buyLifeBtn.activeSelf);
	}
}

public class TrafficRuleTests
{
	[Fact]
	public void SpawnsKeepFiftyUnitsPerRouteAndShareOnePoolOfTwelve()
	{
		Play.Level(1);
		var generator = Play.Get<TrafficGenerator2>("TrafficGenerator");
		Transform Right(int n) => GameObject.Find("RightPath/" + n).transform;
		Transform Left(int n) => GameObject.Find("LeftPath/" + n).transform;
		// A second right-route car near the first is refused, yet a left-route car at the same
		// place spawns, so spacing is kept per route.
		generator.generateRightCar(Right(10), Right(11), 10, 82);
		var first = GameObject.FindGameObjectsWithTag("Traffic").Single();
		generator.generateRightCar(Right(12), Right(13), 10, 82);
		Assert.Single(GameObject.FindGameObjectsWithTag("Traffic"));
		generator.generateLeftCar(Left(12), Left(11), 30, 82);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Traffic").Length);
		// Ten more right cars four waypoints apart bring the total to twelve.
		for (int i = 1; i <= 10; i++) generator.generateRightCar(Right(10 + 4 * i), Right(11 + 4 * i), 10, 82);
		Assert.Equal(12, GameObject.FindGameObjectsWithTag("Traffic").Length);
		Assert.Equal(Right(10).position.z, first.transform.position.z, 3);
		// A thirteenth spawn reuses the first car, moving it to waypoint 54 at height 1.2 instead
		// of adding one.
		generator.generateRightCar(Right(54), Right(55), 10, 82);
		Assert.Equal(12, GameObject.FindGameObjectsWithTag("Traffic").Length);
		Assert.Equal(Right(54).position.z, first.transform.position.z, 3);
		Assert.Equal(1.2f, first.transform.position.y, 3);
	}
}

public class WaypointRuleTests
{
	[Fact]
	public void BothRoutesWrapAtTheEnds()
	{
		var car = Play.Level(1);
		Play.Run("gui Generate");
		var traffic = GameObject.FindGameObjectsWithTag("Traffic")[0];
		var script = traffic.GetComponent<VehicleScript>();
		script.maxWayPoints = 82;
		script.target = GameObject.Find("LP/1").transform;
		// Going down from waypoint 1 the left route wraps to 82, both through findNext and when
		// the trigger fires.
		script.findNext();
		Assert.Equal("82", script.target.name);
		Host.Trigger(traffic, GameObject.Find("LeftPath/1"));
		Assert.Equal("82", script.target.name);
		script.isLeft = false;
		script.rightPath = GameObject.Find("RightPath");
		script.target = GameObject.Find("RightPath/82").transform;
		// Going up from 82 the right route wraps to 1, under the right path's transform.
		script.findNext();
		Assert.Equal("1", script.target.name);
		Host.Trigger(traffic, GameObject.Find("RightPath/82"));
		Assert.Equal("1", script.target.name);
		Assert.Same(script.rightPath.transform, script.target.parent);

		var logic = car.GetComponent<GameLogics>();
		logic.maxWayPoint = 5;
		// With only five waypoints, the player's car wraps from 5 back to 1, and its progress
		// slider reads 1.
		Play.DriveUntil(() => logic.nextNumber == 1);
		Assert.Equal("1", logic.nextPoint.name);
		Assert.Equal("5", logic.currentPoint.name);
		Assert.Equal(1, logic.sliderVal);
	}
}

public class SkidRuleTests
{
	[Fact]
	public void TheMarkBufferKeepsTheNewestStripsAndDropsWhatItOverwrote()
	{
		Play.Level(1);
		var skidmarks = Play.Get<Skidmarks>("Skidmarks");
		// A negative strength adds no mark and returns -1.
		Assert.Equal(-1, skidmarks.AddSkidMark(Vector3.zero, Vector3.up, -0.1f, 0.3f, -1));
		int last = -1;
		// Each mark links to the one before; 1100 marks exceed the buffer, so the oldest slots are
		// written over.
		for (int i = 0; i < 1100; i++) last = skidmarks.AddSkidMark(new Vector3(0, 0, i), Vector3.up, 2, 0.3f, last);
		Assert.Equal(1099, last);
		// One frame lets the mesh be rebuilt from the buffer.
		Play.Run("frames 1");
		var mesh = Play.Get<MeshFilter>("Skidmarks").mesh;
		// Slots 0-75 hold marks 1024-1099; slots 76 and 77 link to overwritten marks.
		Assert.Equal(1022 * 4, mesh.vertices.Length);
		// Marks were added with strength 2, yet every alpha stays within 0 to 1, and the last
		// vertex's alpha is exactly 1.
		Assert.All(mesh.colors, c => Assert.InRange(c.a, 0, 1));
		Assert.Equal(1, mesh.colors[mesh.colors.Length - 1].a);
	}
}

public class PauseRuleTests
{
	[Fact]
	public void NoPauseWhileTimeIsFrozenOrTheCarIsKinematic()
	{
		var car = Play.Level(1);
		var pause = Play.Get<Pause>("PauseManager");
		car.rigidbody.isKinematic = true;
		// Escape does nothing while the car is kinematic.
		Play.Run("key Escape");
		Assert.False(pause.isPaused);
		car.rigidbody.isKinematic = false;
		Time.timeScale = 0;
		// Losing focus with time stopped does not pause; with time running it does.
		Play.Run("focus false");
		Assert.False(pause.isPaused);
		Time.timeScale = 1;
		Play.Run("focus true");
		Assert.False(pause.isPaused);
		Play.Run("focus false");
		Assert.True(pause.isPaused);
		// Every line contains the empty text, so this only clears the log before the next check.
		Play.Logged("");
		Play.Run("key Escape");
		Assert.False(Play.Logged("Ads"));
	}
}

public class ChallengeLimitTests
{
	[Theory]
	[InlineData(21, 22, 2730)]
	[InlineData(22, 23, 3075)]
	[InlineData(24, 25, 3075)]
	[InlineData(25, 1, 0)]
	[InlineData(30, 1, 0)]
	public void TheNextChallengeAndScrollStopAtTwentyFive(int completed, int next, int scroll)
	{
		Play.Menu();
		// The menu scene is loaded again so it reads the new count: 21 completed gives challenge
		// 22 and a scroll of 2730, 24 gives 25 at 3075, and 25 or more goes back to 1 with no
		// scroll.
		PlayerPrefs.SetInt("AcheivementsCompleted", completed);
		Host.Load(0);
		Play.Run("frames 1");
		Assert.Equal(next, Constants.currentAcheivementNumber);
		Assert.Equal(System.Math.Min(completed, 25), Constants.acheivementsCompleted);
		var view = Play.Get<MainMenu>("Menu").LevelSelectorScrollView;
		// The panel's clip offset moves opposite to the view's position.
		Assert.Equal(-scroll, view.GetComponent<UIPanel>().clipOffset.y);
		Assert.Equal(scroll, view.transform.localPosition.y);
	}
}

public class TrackBandTests
{
	[Theory]
	[InlineData(1, 5, 40, "")]
	[InlineData(1, 6, 60, "Track/Extra1")]
	[InlineData(1, 13, 60, "Track/Extra1")]
	[InlineData(1, 14, 82, "Track/Extra2")]
	[InlineData(2, 5, 30, "LevelLogic/Ground3")]
	[InlineData(2, 6, 50, "LevelLogic/Ground4")]
	[InlineData(2, 11, 50, "LevelLogic/Ground4")]
	[InlineData(2, 12, 82, "LevelLogic/Ground6")]
	[InlineData(3, 5, 30, "LevelLogic/Ground2")]
	[InlineData(3, 6, 50, "LevelLogic/Ground3")]
	[InlineData(3, 11, 50, "LevelLogic/Ground3")]
	[InlineData(3, 12, 70, "LevelLogic/Ground4")]
	[InlineData(3, 19, 70, "LevelLogic/Ground4")]
	[InlineData(3, 20, 82, "LevelLogic/Ground5")]
	public void EachBandSetsItsWaypointsAndGround(int scene, int challenge, int maxWayPoint, string shown)
	{
		// Challenges are grouped in bands that set the waypoint count and show one extra track or
		// ground piece: scene 3 uses 30 up to challenge 5, 50 for 6-11, 70 for 12-19 and 82 from
		// 20.
		var car = Play.Level(scene, "Ambulance", challenge);
		Assert.Equal(maxWayPoint, car.GetComponent<GameLogics>().maxWayPoint);
		if (shown != "") Assert.True(Play.Active(shown), shown);
		// Only the grounds present in the scene are checked, and all but the shown one must be
		// hidden.
		foreach (var ground in new[] { 2, 3, 4, 5, 6 }.Select(g => "LevelLogic/Ground" + g).Where(g => g != shown && Host.FindAny(g)))
			Assert.False(Play.Active(ground), ground);
		if (scene == 1)
			Assert.Equal(challenge <= 5 ? -13.1f : 0, GameObject.Find("FinishLine").transform.position.x);
	}
}

public class SpeedRuleTests
{
	[Theory]
	[InlineData("Easy", true, 25, 35)]
	[InlineData("Easy", false, 35, 35)]
	[InlineData("Hard", true, 40, 45)]
	public void TopSpeedFollowsDifficultyAndIsTenLowerForThirtySecondsOfAFirstPlay(string level, bool firstPlay, float start, float after30s)
	{
		Play.Menu();
		if (level != "") PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, level);
		if (!firstPlay) PlayerPrefs.SetFloat("MaxDistance", 1);
		// Load rather than Level keeps the prefs just set; a MaxDistance already saved counts as
		// not a first play.
		var car = Play.Load(1);
		Assert.Equal(start, car.GetComponent<CarControl>().maxSpeed);
		car.GetComponent<GameLogics>().distanceTravelled = 2500;
		// About 30 seconds of frames pass before the top speed is read again, when the first-play
		// cut has ended.
		Play.Run("frames 1810");
		Assert.Equal(after30s, car.GetComponent<CarControl>().maxSpeed);
	}
}
