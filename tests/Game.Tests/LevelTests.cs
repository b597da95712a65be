/*
 * Plays level 1 through the Play, Host and World helpers and checks the gameplay scripts: scene
 * set-up for a challenge, driving and waypoints, pooled traffic, horn triggers, gem and heart
 * pickups and the effects of a major collision.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSetUpTests
{
	[Fact]
	public void TheSceneActivatesTheCarAndSetsUpTheTrackForTheChallenge()
	{
		// No car name is passed for challenge 12, yet the Ambulance is the one vehicle activated.
		var car = Play.Level(1, "", 12);
		Assert.Equal("Ambulance", car.name);
		Assert.Single(World.VehicleNames, n => Play.Active(n));
		Assert.Equal("Ambulance-icon", Play.Get<UISprite>("HUD/Thumb/Icon").spriteName);
		// Challenge 12 sets 60 waypoints, shows Extra1 but not Extra2 and lowers the ground to y =
		// -2.
		Assert.Equal(60, car.GetComponent<GameLogics>().maxWayPoint);
		Assert.True(Play.Active("Track/Extra1") && !Play.Active("Track/Extra2"));
		Assert.Equal(-2, Host.FindAny("Track/Ground").transform.position.y);

		Assert.Null(Host.FindAny("Ramps/28"));
		Assert.True(Play.Active("Ramps/Ground28") && Play.Active("Ramps/16"));
		Play.Run("touch Ramps/16");
		Assert.True(Play.Active("Ramps/Section16") && !Play.Active("Ramps/OldSection16"));
		Host.FindAny("Ramps/OldSection16").SetActive(true);
		// Section16 replaces OldSection16 on the first touch only: with OldSection16 shown again
		// by hand, a second touch leaves it active.
		Play.Run("touch Ramps/16");
		Assert.True(Play.Active("Ramps/OldSection16"));

		Play.DriveUntil(() => GameObject.Find("Set_01"));
		// nextNumber is 6 when Set_01 appears and 9 once it is gone again.
		Assert.Equal(6, car.GetComponent<GameLogics>().nextNumber);
		Play.DriveUntil(() => !GameObject.Find("Set_01"));
		Assert.Equal(9, car.GetComponent<GameLogics>().nextNumber);
		Assert.Empty(Host.Errors);
	}
}

public class DrivingTests
{
	[Fact]
	public void DrivingCountsDistanceAndSpeedAndPassesWaypoints()
	{
		var car = Play.Level(1);
		var logic = car.GetComponent<GameLogics>();
		World.Drive(180);
		// 180 frames of driving travel 30 to 45 metres under the car's max speed of 35.
		Assert.InRange(logic.distanceTravelled, 30, 45);
		Assert.Equal(35, car.GetComponent<CarControl>().maxSpeed);
		Assert.EndsWith("kmph", Play.Get<UILabel>("HUD/speed").text);
		Assert.EndsWith(" km", Play.Get<UILabel>("HUD/Distance").text);
		Assert.True(logic.nextNumber >= 6);
		Assert.True(Play.Get<UISlider>("HUD/Progress").sliderValue > 0);
		Assert.Equal(0.5f, logic.engineSound.volume);
		Assert.Equal(0.4f, logic.windSound.volume, 3);
		logic.toggleHeadLights(false);
		Assert.False(logic.headLights.activeSelf);

		// Straying over 50 units from the waypoint counts as a crash.
		car.transform.position += new Vector3(60, 0, 0);
		Play.Run("frames 40");
		Assert.True(Play.Logged("Calling actionOnCollision"));
		Assert.Equal(2, Play.Get<HUDValues>("HUD").life);
	}
}

public class TrafficTests
{
	[Fact]
	public void TrafficComesFromThePoolDrivesItsRouteAndIsParkedOnHits()
	{
		var car = Play.Level(1);
		Play.DriveUntil(() => GameObject.FindGameObjectsWithTag("Traffic").Length > 0);
		// The player stops, so a drift off the route doesn't end in a crash that clears the traffic.
		car.rigidbody.velocity = Vector3.zero;
		var traffic = GameObject.FindGameObjectsWithTag("Traffic")[0];
		var script = traffic.GetComponent<VehicleScript>();
		Assert.True(script.canMove);
		Assert.EndsWith("(Clone)", traffic.name);
		var from = traffic.transform.position;
		Play.Run("frames 30");
		Assert.True(Vector3.Distance(from, traffic.transform.position) > 1);

		Host.Collide(car, traffic, Vector3.zero);
		Assert.False(script.canMove);
		Play.Run("frames 125");
		// Hit traffic stops at once and within 125 frames is parked, inactive, at y = 100.
		Assert.False(traffic.activeSelf);
		Assert.Equal(100, traffic.transform.position.y);

		Play.Run("gui Generate");
		// Generate spawns traffic; the one on the LP route is the left-route car.
		var left = GameObject.FindGameObjectsWithTag("Traffic").Single(t => t.GetComponent<VehicleScript>().leftPath.name == "LP");
		var leftScript = left.GetComponent<VehicleScript>();
		Assert.True(leftScript.isLeft && leftScript.canMove);
		Play.Run("frames 90");
		Assert.Equal("8", leftScript.target.name);
		Host.Trigger(left, GameObject.Find("LP/5"));
		// After 90 frames it heads for point 8; touching point 5 makes 4 the target, the next one
		// down the route.
		Assert.Equal("4", leftScript.target.name);

		Host.Trigger(left, car.transform.Find("Destroyer").gameObject);
		Play.Run("frames 100");
		// After the Destroyer trigger the car stays active through 100 frames and is gone by 130.
		Assert.True(left.activeSelf);
		Play.Run("frames 30");
		Assert.False(left.activeSelf);
	}
}

public class HornTests
{
	[Fact]
	public void TheHornRaysAndTheFrontTriggerMakeLeftRouteTrafficSound()
	{
		var car = Play.Level(1);
		Play.Run("gui Generate");
		var traffic = GameObject.FindGameObjectsWithTag("Traffic")[0];
		var center = car.transform.Find("Center");
		traffic.GetComponent<VehicleScript>().canMove = false;
		// Stopped traffic is placed 20 units straight ahead of Center and half a unit lower, where
		// the viewFront check finds it.
		traffic.transform.position = center.position + car.transform.forward * 20 - new Vector3(0, 0.5f, 0);
		Play.Run(car.name + " viewFront");
		Assert.True(traffic.audio.isPlaying);
		Assert.Equal(Constants.soundVolume, traffic.audio.volume);

		// The FrontHorn trigger plays the horn only for left-route traffic.
		traffic.audio.Pause();
		traffic.GetComponent<VehicleScript>().isLeft = false;
		Host.Trigger(traffic, car.transform.Find("FrontHorn").gameObject);
		Assert.False(traffic.audio.isPlaying);
		traffic.GetComponent<VehicleScript>().isLeft = true;
		Host.Trigger(traffic, car.transform.Find("FrontHorn").gameObject);
		Assert.True(traffic.audio.isPlaying);
		Assert.Empty(Host.Errors);
	}
}

public class PickupTests
{
	[Fact]
	public void GemsAreCountedAfterTheirAnimationAndHeartsMendDamage()
	{
		var car = Play.Level(1);
		var hud = Play.Get<HUDValues>("HUD");
		Play.DriveUntil(() => GameObject.Find("Gem(Clone)"));
		var gem = GameObject.Find("Gem(Clone)");
		Play.Run("frames 1");
		// A frame after it appears the gem stands upright, with no x or z rotation.
		Assert.Equal(0, gem.transform.rotation.x);
		Assert.Equal(0, gem.transform.rotation.z);
		Play.Run("touch Gem(Clone)");
		Assert.False(gem.activeSelf);
		Play.Run("frames 30");
		// The touched gem is hidden at once but counted only between 30 and 40 frames later, after
		// its animation.
		Assert.Equal(0, hud.gem);
		Play.Run("frames 10");
		Assert.Equal(1, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal("1", Play.Get<UILabel>("HUD/Gem").text);

		Play.Run("hit Rock 3");
		Play.Run("frames 10");
		var tester = car.GetComponent<CarCollisionTester>();
		Assert.Equal(1, tester.minorColls);
		// Raises heartDensity to 1 so a heart appears while driving.
		car.GetComponent<GameLogics>().heartDensity = 1;
		Play.DriveUntil(() => GameObject.Find("Heart(Clone)"));
		Play.Run("touch Heart(Clone)");
		// The heart mends the one minor hit and turns the first passenger's colour white.
		Assert.Equal(0, tester.minorColls);
		Assert.Equal(1, hud.healthKitCollected);
		Assert.Null(GameObject.Find("Heart(Clone)"));
		Assert.Equal(Color.white, tester.pessangers[0].color);
	}
}

public class CollisionTests
{
	[Fact]
	public void AMajorHitShakesTheCameraCostsALifeAndRespawnsTheCarBlinking()
	{
		var car = Play.Level(1);
		var shaker = Camera.main.GetComponent<ShakeCamera>();
		World.Drive(60);
		Play.Logged("");
		Play.Run("hit Traffic 8");
		Play.Run("frames 8");
		// Eight frames after the hit the shake is fading, between 0.01 and 0.29, and it ends
		// within 30 more.
		Assert.InRange(shaker.shake_intensity, 0.01f, 0.29f);
		Assert.True(Play.Logged("Handheld.Vibrate"));
		Assert.True(car.GetComponent<CarCollisionTester>().engineSmoke.activeSelf);
		Play.Run("frames 30");
		Assert.True(shaker.shake_intensity <= 0);
		Assert.True(car.rigidbody.isKinematic);
		var hud = Play.Get<HUDValues>("HUD");
		Assert.Equal(2, hud.life);
		Assert.True(!hud.lives[2].activeSelf && hud.lifeFinish[2].activeSelf && hud.buyLifeBtn.activeSelf);
		Play.Run("frames 20");
		// The car is kinematic while respawning and free again 20 frames later.
		Assert.False(car.rigidbody.isKinematic);
		var body = car.GetComponent<GameLogics>().renderers[0];
		// Eighteen frames of the body renderer must show both on and off, the respawn blink.
		var shown = Enumerable.Range(0, 18).Select(i => { Host.Frame(); return body.enabled; }).ToList();
		Assert.Contains(true, shown);
		Assert.Contains(false, shown);
		Assert.Empty(Host.Errors);
	}
}
