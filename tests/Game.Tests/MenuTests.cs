/*
 * Walks the main menu's screens: first-launch defaults and the return from a level, screen
 * navigation with ads and Escape, the car carousel and buying cars, track selection and purchase,
 * starting a run with its loading screen, the settings panel and the in-app store popups in both
 * the menu and the level HUD.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndReturnOpensTheNextChallenge()
	{
		var menu = Play.Menu();
		// A first launch saves 0.5 for both volumes and copies the music one into Constants.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MUSIC"));
		Assert.Equal(0.5f, Constants.musicVolume);
		// Each lock key starts at 0; buying a car or a hill sets its key to 1, whatever its name
		// says, as the tests below show.
		foreach (var key in new[] { "GEMS", "CARTVANUNLOCKED", "AMBULANCEUNLOCKED", "CONVICTEDUNLOCKED", "GRANDUNLOCKED", "PETERUNLOCKED", "IsDecayedHillLocked", "IsWhiteHillLocked" })
			Assert.True(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 0, key);
		Assert.Equal("KM", PlayerPrefs.GetString(Constants.PREF_DIST_UNIT));
		Assert.Equal(1, Constants.currentAcheivementNumber);
		Assert.False(menu.carsUnlocked[1]);
		Assert.True(menu.DecayedHillLocked.activeSelf);
		Assert.False(menu.acheivemntSelector.activeSelf);

		// Back from a level with ten challenges done and an unlocked car.
		PlayerPrefs.SetInt("AcheivementsCompleted", 10);
		PlayerPrefs.SetInt("CARTVANUNLOCKED", 1);
		Constants.moveToMissions = true;
		// The menu scene is loaded straight through Application.LoadLevel, settled and given one
		// frame before its state is read.
		Application.LoadLevel(0);
		Host.Settle();
		Host.Frame();
		menu = Play.Get<MainMenu>("Menu");
		// Ten challenges done makes 11 current, scrolls the challenge list to -1300 and opens it
		// in place of the main menu.
		Assert.Equal(11, Constants.currentAcheivementNumber);
		Assert.Equal(-1300, menu.LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset.y);
		Assert.True(menu.acheivemntSelector.activeSelf && !menu.mainMenu.activeSelf);
		Assert.True(menu.carsUnlocked[1]);
		Assert.Empty(Host.Errors);
	}
}

public class MenuNavigationTests
{
	[Fact]
	public void ScreensOpenWithAnAdAndEscapeClosesFromTheInnermostOut()
	{
		var menu = Play.Menu();
		// Each screen opens in place of the main menu with an interstitial request and closes back
		// to it; the store has its own back action.
		foreach (var (open, screen) in new[] { ("Settings", menu.settingMenu), ("HelpMenu", menu.helpMenu), ("StoreOnClick", menu.storeMenu) })
		{
			Play.Logged("");
			Play.Run("Menu " + open);
			Assert.True(screen.activeSelf && !menu.mainMenu.activeSelf, open);
			Assert.True(Play.Logged("Ads: interstitial requested"), open);
			Play.Run(open == "StoreOnClick" ? "Menu BackFromStore" : "Menu Back");
			Assert.True(menu.mainMenu.activeSelf && !screen.activeSelf, open);
		}

		// These steps end on the difficulty popup; each Escape then leaves exactly one of the five
		// screens shown, stepping out to acheivemntSelector, gameSelector, mainMenu and finally
		// exitMenu.
		foreach (var step in new[] { "Menu Play", "Menu carSelectorNext", "Menu SilverHillSelected", "Menu SelectComplexityLevel" }) Play.Run(step);
		var expected = new[] { menu.acheivemntSelector, menu.gameSelector, menu.mainMenu, menu.exitMenu };
		foreach (var shown in expected)
		{
			Play.Run("key Escape");
			Assert.True(shown.activeSelf, shown.name);
			Assert.Single(new[] { menu.LevelSelectPopup, menu.acheivemntSelector, menu.gameSelector, menu.mainMenu, menu.exitMenu }, g => g.activeSelf);
		}
		// dontExit goes back to the main menu; a second Escape and then Exit quit the application.
		Play.Run("Menu dontExit");
		Assert.True(menu.mainMenu.activeSelf && !menu.exitMenu.activeSelf);
		Play.Run("key Escape");
		Play.Run("Menu Exit");
		Assert.True(Play.Logged("Application.Quit"));

		// Escape with a store popup open closes the popup, whichever of the eight it is.
		Play.Run("Menu StoreOnClick");
		Play.Run("Menu JumboInAppOnClick");
		Play.Run("key Escape");
		Assert.False(menu.JumboInAppPopup.activeSelf);
		Play.Run("Menu BackFromStore");

		Play.Run("Menu HighScore");
		Assert.True(Play.Logged("Rate us: popup requested"));
		Play.Run("Menu facebookOnClick");
		Assert.True(Play.Logged("Application.OpenURL https://www.facebook.com/"));
		Play.Run("Menu twitterOnClick");
		Assert.True(Play.Logged("Application.OpenURL https://www.twitter.com/"));
		Assert.Empty(Host.Errors);
	}
}

public class CarouselTests
{
	[Fact]
	public void SwipesAndButtonsPickACarAndUpdateEasesTheCarousel()
	{
		var menu = Play.Menu();
		Play.Run("Menu Play");
		Play.Run("swipe left");
		// Swiping left from car 0 selects car 1, which is locked: the lock shows its price of 150
		// and the next button is off.
		Assert.Equal(1, menu.selectedCar);
		Assert.True(menu.lockImage.activeSelf);
		Assert.Equal("150", menu.priceLabel.text);
		Assert.False(menu.nextButton.isEnabled);

		Play.Run("frames 60");
		// After 60 frames the carousel has eased: the selected car is drawn at depth 21 and scale
		// 0.9, its neighbours, cars 0 and 2, at depth 19, scale 0.5 and offsets of ±0.36, and only
		// cars 0 to 2 of the six stay active.
		Assert.Equal(21, menu.cars[1].GetComponentInChildren<UISprite>().depth);
		Assert.Equal(19, menu.cars[0].GetComponentInChildren<UISprite>().depth);
		Assert.Equal(0.9f, menu.cars[1].transform.localScale.x, 2);
		Assert.Equal(0.5f, menu.cars[0].transform.localScale.y, 2);
		Assert.Equal(0.36f, menu.cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 2);
		Assert.Equal(-0.36f, menu.cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 2);
		Assert.Equal(new[] { true, true, true, false, false, false }, System.Array.ConvertAll(menu.cars, c => c.activeSelf));

		Play.Run("swipe right");
		Assert.Equal(0, menu.selectedCar);
		Assert.False(menu.lockImage.activeSelf);
		Assert.True(menu.nextButton.isEnabled);

		// The arrows check the lock like a swipe, but stop at the ends.
		Play.Run("Menu nextCarBtn");
		Assert.Equal(1, menu.selectedCar);
		Assert.True(menu.lockImage.activeSelf && !menu.nextButton.isEnabled);
		Assert.Equal("150", menu.priceLabel.text);
		Play.Logged("");
		Play.Run("Menu carSelectorNext");
		// The locked car refuses both moving on to the tracks and starting a level.
		Assert.True(Play.Logged("refused") && !menu.TrackSelectorUI.activeSelf);
		Play.Run("Menu EasyLevelBtn");
		Assert.True(Play.Logged("refused") && !menu.loadingContent.activeSelf);
		Play.Run("Menu previousCarBtn");
		Assert.True(!menu.lockImage.activeSelf && menu.nextButton.isEnabled);
		Play.Run("Menu previousCarBtn");
		Assert.Equal(0, menu.selectedCar);
		// A swipe wraps from car 0 to car 5, while the next arrow at car 5 stays there.
		Play.Run("swipe right");
		Assert.Equal(5, menu.selectedCar);
		Play.Run("Menu nextCarBtn");
		Assert.Equal(5, menu.selectedCar);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyingACarTakesItsPriceOrOpensTheStore()
	{
		var menu = Play.Menu();
		PlayerPrefs.SetInt("GEMS", 100);
		Play.Run("Menu Play");
		Play.Run("swipe left");
		Play.Run("Menu carUnlock");
		// 100 gems are short of the 150 price, so the store opens and nothing is taken.
		Assert.True(menu.storeMenu.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(0, PlayerPrefs.GetInt("CARTVANUNLOCKED"));

		Play.Run("Menu BackFromStore");
		// Back from the store returns to the car selector, not the main menu.
		Assert.False(menu.mainMenu.activeSelf);
		PlayerPrefs.SetInt("GEMS", 200);
		Play.Logged("");
		Play.Run("Menu carUnlock");
		// 200 − 150 leaves 50 gems, and the car is unlocked at once.
		Assert.Equal(50, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(1, PlayerPrefs.GetInt("CARTVANUNLOCKED"));
		Assert.True(menu.carsUnlocked[1] && menu.nextButton.isEnabled && !menu.lockImage.activeSelf);
		Assert.True(Play.Logged("Toast: Rolling Trolley Unlocked"));
		Play.Run("frames 1");
		Assert.Equal("50", menu.gemCountLabel.text);
	}
}

public class TrackTests
{
	[Fact]
	public void TracksOpenTheChallengeListAndLockedOnesAreBoughtWithGems()
	{
		var menu = Play.Menu();
		Play.Run("Menu Play");
		Play.Run("Menu carSelectorNext");
		Assert.True(menu.TrackSelectorUI.activeSelf);

		// A locked hill's select button is hidden, so nothing starts it until it is bought.
		Play.Logged("");
		Play.Run("Menu DecayedHillSelected");
		Assert.True(Play.Logged("refused") && menu.TrackSelectorUI.activeSelf && !menu.acheivemntSelector.activeSelf);
		// The price plus 100 buys the decayed hill, leaving 100 gems on the track label.
		PlayerPrefs.SetInt("GEMS", Constants.DecayedHillPrice + 100);
		Play.Run("Menu PurchaseDecayedHill");
		Assert.Equal(1, PlayerPrefs.GetInt("IsDecayedHillLocked"));
		Assert.True(menu.DecayedHillUnlocked.activeSelf && !menu.DecayedHillLocked.activeSelf);
		Assert.Equal("100", menu.GemsCountTrackLabel.text);
		Play.Run("Menu PurchaseWhiteHills");
		// With those 100 left the white hill purchase fails: nothing is taken and the store opens
		// with the hill still locked.
		Assert.Equal(0, PlayerPrefs.GetInt("IsWhiteHillLocked"));
		Assert.Equal(100, PlayerPrefs.GetInt("GEMS"));
		Assert.True(menu.storeMenu.activeSelf && menu.WhiteHillLocked.activeSelf);
		Play.Run("Menu BackFromStore");
		Assert.True(menu.TrackSelectorUI.activeSelf && !menu.mainMenu.activeSelf);
		// Exactly the price then buys the white hill, so the loop below can select all three
		// tracks.
		PlayerPrefs.SetInt("GEMS", Constants.WhiteHillPrice);
		Play.Run("Menu PurchaseWhiteHills");

		foreach (var (button, name) in new[] { ("SilverHillSelected", "SILVER"), ("DecayedHillSelected", "DECAYED"), ("WhiteHillSelected", "WHITE") })
		{
			// Each hill sets its track name and opens the challenge list; BackFromMission returns
			// to the tracks.
			Play.Run("Menu " + button);
			Assert.Equal(name, Constants.CurrentTrackName);
			Assert.True(menu.acheivemntSelector.activeSelf && !menu.TrackSelectorUI.activeSelf);
			Play.Run("Menu BackFromMission");
			Assert.True(menu.TrackSelectorUI.activeSelf && !menu.acheivemntSelector.activeSelf);
		}
		Play.Run("Menu BackFromTrackSelector");
		Assert.True(menu.gameSelector.activeSelf && !menu.TrackSelectorUI.activeSelf);
	}
}

public class StartRunTests
{
	[Fact]
	public void ADifficultyStartsTheChosenTrackWithTheChosenCar()
	{
		var menu = Play.Menu();
		// Two left swipes pick car 2, the Ambulance, whose unlock the extra 300 gems cover, and
		// the rest buys the decayed hill.
		PlayerPrefs.SetInt("GEMS", 300 + Constants.DecayedHillPrice);
		foreach (var step in new[] { "Menu Play", "swipe left", "swipe left", "Menu carUnlock", "Menu carSelectorNext", "Menu PurchaseDecayedHill", "Menu DecayedHillSelected" })
			Play.Run(step);
		Play.Run("Menu SelectComplexityLevel");
		Assert.True(menu.LevelSelectPopup.activeSelf);
		Play.Run("Menu HardLevelBtn");
		Assert.Equal("Hard", PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL));
		Assert.Equal("Ambulance", Constants.currentVehicleName);
		Assert.True(menu.loadingContent.activeSelf);
		// The loading bar moves within two frames and the DECAYED track's scene, 2, is loaded
		// within 30 more.
		Play.Run("frames 2");
		Assert.True(menu.loadingBar.value > 0);
		Play.Run("frames 30");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(World.Car && World.Car.name == "Ambulance");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoadingDotsCycleThroughOneTwoThreeAndNone()
	{
		var menu = Play.Menu();
		Play.Run("Menu EasyLevelBtn");
		var dots = Play.Get<UILabel>("Menu/loadingContent/Dots");
		var seen = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 4; i++)
		{
			// Ticks every 0.3 s from OnEnable; read halfway between them.
			Play.Run(i == 0 ? "frames 28" : "frames 18");
			seen.Add(dots.text);
		}
		// At 60 frames a second the ticks fall on frames 18, 36, 54 and 72, so reads at 28, 46, 64
		// and 82 each see one tick more, and the fourth tick clears the dots.
		Assert.Equal(new[] { " . ", " .  . ", " .  .  . ", "" }, seen);
		// Hidden and shown again, the dots go on.
		menu.loadingContent.SetActive(false);
		menu.loadingContent.SetActive(true);
		Play.Run("frames 28");
		Assert.Equal(" . ", dots.text);
	}
}

public class SettingsTests
{
	[Fact]
	public void TogglesAndSlidersSaveAndResetRestoresTheDefaults()
	{
		var menu = Play.Menu();
		Play.Run("Menu Settings");
		Play.Run("frames 1");
		// tiltBtnPressed switches the saved input to Touch and swaps which button shows;
		// KmBtnPressed does the same for the distance unit.
		Play.Run("Menu tiltBtnPressed");
		Assert.Equal("Touch", PlayerPrefs.GetString("INPUT"));
		Assert.True(menu.touchBtn.activeSelf && !menu.tiltBtn.activeSelf);
		Play.Run("Menu KmBtnPressed");
		Assert.Equal("MILES", PlayerPrefs.GetString(Constants.PREF_DIST_UNIT));
		Assert.True(menu.MilesBtn.activeSelf && !menu.KmBtn.activeSelf);

		var music = Play.Get<UISlider>("UI Root/Camera/Anchor-Setting/Panel/Slider-Music");
		var sound = Play.Get<UISlider>("UI Root/Camera/Anchor-Setting/Panel/Slider-Sound");
		Play.Run("slide UI Root/Camera/Anchor-Setting/Panel/Slider-Music 0.2");
		Play.Run("slide UI Root/Camera/Anchor-Setting/Panel/Slider-Sound 0.7");
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("MUSIC"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SOUND"));
		// The sound slider also sets Constants.soundVolume; the music volume reaches the music
		// source on the next frame.
		Assert.Equal(0.7f, Constants.soundVolume);
		Play.Run("frames 1");
		Assert.Equal(0.2f, Play.Get<AudioSource>("BackgroundMusic").volume);

		Time.timeScale = 0;
		Play.Run("frames 1");
		// With time stopped the music source is silenced; time is restored right after.
		Assert.Equal(0, Play.Get<AudioSource>("BackgroundMusic").volume);
		Time.timeScale = 1;

		// Resetting moves the sliders, whose change saves the defaults.
		Play.Run("Menu ResetSettings");
		Assert.Equal(0.5f, music.value);
		Assert.Equal(0.5f, sound.value);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MUSIC"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal("KM", PlayerPrefs.GetString(Constants.PREF_DIST_UNIT));
		Assert.Equal("Tilt", PlayerPrefs.GetString("INPUT"));
		Assert.True(menu.tiltBtn.activeSelf && !menu.touchBtn.activeSelf);
		Assert.Empty(Host.Errors);
	}
}

public class StoreTests
{
	[Fact]
	public void PopupsOpenAndCloseAndPurchasesAnswerUnpaid()
	{
		// The same popups and purchases are checked on the menu scene and on the level HUD.
		foreach (var scene in new[] { 0, 1 })
		{
			if (scene == 0) Play.Menu(); else Play.Level(1);
			string target = scene == 0 ? "Menu" : "HUD";
			var owner = Host.FindAny(target);
			var popups = new[] { "removeAdPopup", "StarterInAppPopup", "SuperInAppPopup", "MegaInAppPopup", "SuperMegaInAppPopup", "JumboInAppPopup", "TwitterInAppPopup", "FBInAppPopup" };
			var opens = new[] { "RemoveAdOnClick", "StarterInAppOnClick", "SuperInAppOnClick", "MegaInAppOnClick", "SuperMegaInAppOnClick", "JumboInAppOnClick", "TwitterInAppPopupOnClick", "FBFreeGemPopupOnClick" };
			for (int i = 0; i < popups.Length; i++)
			{
				// Opening each of the eight popups in turn leaves it active; one InAppBackBtnClick
				// then closes them all.
				Play.Run(target + " " + opens[i]);
				Assert.True(Play.Active(target + "/" + popups[i]), opens[i]);
			}
			Play.Run(target + " InAppBackBtnClick");
			Assert.All(popups, p => Assert.False(Play.Active(target + "/" + p)));

			var buys = new[] { ("RemoveAdBuyOnClick", Constants.RemoveAdProdId), ("StarterBuyOnClick", Constants.StarterPackProdId), ("SuperBuyOnClick", Constants.SuperPackProdId),
				("MegaBuyOnClick", Constants.MegaPackProdId), ("SuperMegaBuyOnClick", Constants.SuperMegaPackProdId), ("JumboBuyOnClick", Constants.JumboPackProdId) };
			Play.Logged("");
			foreach (var (buy, id) in buys)
			{
				Play.Run(target + " " + buy);
				Assert.True(Play.Logged("Billing: purchase of " + id + " requested; answered unpaid"), buy);
			}
			// Every purchase is answered unpaid, so no gems are added.
			Assert.Equal(0, PlayerPrefs.GetInt("GEMS"));
			Play.Run(target + " twitterForGems");
			Assert.True(Play.Logged("Twitter: follow requested; signed out"));
			Play.Run(target + " fbForGems");
			Assert.True(Play.Logged("Facebook: login requested; signed out"));
			Assert.Empty(Host.Errors);
		}
	}
}
