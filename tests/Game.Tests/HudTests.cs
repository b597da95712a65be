/*
 * Follows a level run through the HUD and the finish: distance and speed labels, the best-distance
 * record, game over and rescue screens with gem and video continues, input switching, then
 * completing a challenge and the pause menu's resume countdown, settings, store and restart paths.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	[Fact]
	public void TheHudShowsMilesKeepsTheBestAndEndsWithTheGameOverScore()
	{
		Play.Menu();
		PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "MILES");
		PlayerPrefs.SetFloat("MaxDistance", 20);
		PlayerPrefs.SetInt("GEMS", 5);
		Play.Load(1);
		var hud = Play.Get<HUDValues>("HUD");
		// The saved best of 20 m in miles is 20 / 1609.344 ≈ 0.0124, shown with two decimals as
		// 0.01.
		Assert.Equal("0.01 mi", hud.maxDistLabel.text);
		Assert.Equal("5", Play.Get<UILabel>("HUD/Gem").text);
		World.Drive(150);
		World.Car.rigidbody.velocity = Vector3.zero;
		Play.Run("frames 1");
		Assert.EndsWith(" mi", Play.Get<UILabel>("HUD/Distance").text);
		Assert.EndsWith("  MPH", hud.speed.text);
		Assert.True(hud.maxDistance > 20);
		Assert.True(hud.animator.GetBool("TrophyPopUp"));
		// The trophy popup set when the best was beaten is cleared within 240 frames.
		Play.Run("frames 240");
		Assert.False(hud.animator.GetBool("TrophyPopUp"));
		Assert.False(hud.popUp);

		Play.Run("HUD CancelContinue");
		Assert.True(hud.gameOverMenu.activeSelf);
		Assert.Equal(hud.maxDistance, PlayerPrefs.GetFloat("MaxDistance"));
		var menu = hud.gameOverMenu.GetComponent<GameOverMenu>();
		float metres = Mathf.FloorToInt(car(hud).distanceTravelled);
		Assert.Equal((metres / 1609.344f).ToString("F2") + " mi", menu.distanceLabel.text);
		Assert.Equal("5", menu.gemsLabel.text);
		Assert.Equal("0", menu.healthKitLabel.text);
		// The score is the whole metres plus 500 here, with 5 gems and no health kits: 812.6 m
		// floors to 812 and shows 1312.
		Assert.Equal("" + (int)(metres + 500), menu.scoreLabel.text);

		Play.Run("HUD CancelContinueRescue");
		Assert.True(hud.rescueGameOver.activeSelf);
		Assert.Equal("badge-1", hud.LostBadge.spriteName);
		Play.Run("HUD watchAdsOnClick");
		Assert.True(Play.Logged("Toast: Video unavailable"));
		Play.Run("HUD IsVideoWatchedComplete true");
		// The finished video adds 50 to the 5 gems saved before the level.
		Assert.Equal(55, PlayerPrefs.GetInt("GEMS"));
		Assert.True(hud.continueGemsBtn.isEnabled);
		PlayerPrefs.SetInt("GEMS", 40);
		// With gems set to 40 the label updates and the gem continue turns off, though it was on
		// at 55.
		Play.Run("HUD SetGemCountInAppPurchase");
		Assert.Equal("40", hud.continueGemsLabel.text);
		Assert.False(hud.continueGemsBtn.isEnabled);

		Play.Run("HUD tiltPressed");
		Assert.True(hud.car.canSendInput && hud.car.tiltEnabled);
		Assert.Equal("Tilt", PlayerPrefs.GetString("INPUT"));
		Play.Run("HUD touchePressed");
		Assert.False(hud.car.tiltEnabled);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Gives the car's GameLogics, held by the HUD, whose distanceTravelled the game-over labels
	/// are built from.
	/// </summary>
	static GameLogics car(HUDValues hud) => hud.gameLogics;
}

public class WinTests
{
	[Fact]
	public void TheFinishCompletesTheChallengeStopsTheCarAndLeadsOn()
	{
		// Challenge 3 with the Ambulance on level 1; challenge n maps to Constants.Achievements[n
		// - 1] and to badge-n below.
		var car = Play.Level(1, "Ambulance", 3);
		Constants.CurrentTrackName = "SILVER";
		World.Drive(60);
		Play.Logged("");
		Play.Run("touch FinishLine");
		var level = Play.Get<LevelLogic>("LevelLogic");
		Assert.True(level.completedMenu.activeSelf);
		Assert.Equal("You have earned  '" + Constants.Achievements[2] + "'", level.completeText.text);
		Assert.Equal("badge-3", level.WonBadge.spriteName);
		Assert.Equal(3, PlayerPrefs.GetInt("AcheivementsCompleted"));
		Assert.True(Play.Logged("Ads: video or interstitial requested"));
		Assert.True(car.rigidbody.isKinematic);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Get<HUDValues>("HUD").screenBlur.activeSelf);
		// A second touch of the finish line must request no further ad.
		Play.Run("touch FinishLine");
		Assert.False(Play.Logged("Ads"));

		Play.Run("HUD RescueRetry");
		Assert.Equal(1, Application.loadedLevel);
		// RescueRetry reloads scene 1, which builds a new car object.
		Assert.NotSame(car, World.Car);
		Play.Run("HUD ReturnToLevels");
		Play.Run("frames 1");
		Assert.Equal(0, Application.loadedLevel);
		// As in the menu tests, the current challenge is one past the completed count: 3 done
		// gives 4.
		Assert.Equal(4, Constants.currentAcheivementNumber);
		Assert.True(Play.Active("Menu/acheivemntSelector"));
		Assert.Empty(Host.Errors);
	}
}

public class PauseTests
{
	[Fact]
	public void EscapePausesAndResumeCountsDownInRealTime()
	{
		Play.Level(1);
		var pause = Play.Get<Pause>("PauseManager");
		Play.Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.pauseMenu.activeSelf && pause.isPaused && !pause.pauseCollider.enabled);
		Assert.True(Play.Logged("Ads: interstitial requested"));
		Play.Run("PauseManager Resumed");
		var labels = new System.Collections.Generic.List<string>();
		int frames = 0;
		for (; frames < 100 && Time.timeScale == 0; frames++)
		{
			Host.Frame();
			if (labels.Count == 0 || labels[labels.Count - 1] != pause.resumeCount.text) labels.Add(pause.resumeCount.text);
		}
		// 0.5 s steps of real time; the last step shows 0 and resets to 3 in the same frame.
		Assert.Equal(new[] { "3", "2", "1", "3" }, labels);
		// 1.5 s of real time at 60 frames a second is 90 frames; the range allows one frame either
		// way.
		Assert.InRange(frames, 89, 91);
		Assert.Equal(2, pause.audio.oneShots);
		Assert.False(pause.resumeCount.gameObject.activeSelf);

		// Losing focus leaves the game paused.
		Play.Run("focus false");
		Assert.True(pause.isPaused);
		Play.Run("PauseManager Settings");
		Assert.True(pause.settingsMenu.activeSelf && !pause.pauseMenu.activeSelf);
		Play.Run("frames 1");
		Play.Run("slide UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Music 0.2");
		Play.Run("PauseManager ResetSettings");
		// ResetSettings moves the music slider from 0.2 back to 0.5 and saves 0.5 as MUSIC.
		Assert.Equal(0.5f, Play.Get<UISlider>("UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Music").value);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MUSIC"));
		Assert.Equal("Tilt", PlayerPrefs.GetString("INPUT"));
		Play.Run("PauseManager Back");
		Assert.True(pause.pauseMenu.activeSelf && !pause.settingsMenu.activeSelf);
		Play.Run("PauseManager Store");
		Play.Run("PauseManager Back");
		Assert.True(pause.pauseMenu.activeSelf && !pause.storeMenu.activeSelf);
		Play.Run("PauseManager tiltBtnPressed");
		Assert.Equal("Touch", PlayerPrefs.GetString("INPUT"));
		Play.Run("PauseManager RestartConfirmation");
		Assert.True(pause.RestartConfirmationObj.activeSelf);
		Play.Run("PauseManager CancelRestart");
		Play.Run("PauseManager MenuBtnClicked");
		Assert.True(pause.ConfirmationMsg.activeSelf);
		Play.Run("PauseManager CancelMenu");
		Assert.False(pause.ConfirmationMsg.activeSelf || pause.RestartConfirmationObj.activeSelf);
		pause.InfoMsgPopup.SetActive(true);
		pause.GTAdGameObj.SetActive(true);
		Play.Run("PauseManager ToastSideClick");
		Play.Run("PauseManager GTAdClosed");
		Assert.False(pause.InfoMsgPopup.activeSelf || pause.GTAdGameObj.activeSelf);

		Constants.CurrentTrackName = "WHITE";
		Play.Run("PauseManager Restart");
		// Restart loads the current track's scene: WHITE gives 3, while the SILVER run in the win
		// test reloads 1, and time runs again.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Play.Run("frames 1");
		Play.Run("PauseManager MenuConfirmationOkBtnClicked");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}
}
