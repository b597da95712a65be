using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndReturnOpensTheNextChallenge()
	{
		var menu = Play.Menu();
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SOUND"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MUSIC"));
		Assert.Equal(0.5f, Constants.musicVolume);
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
		Application.LoadLevel(0);
		Host.Settle();
		Host.Frame();
		menu = Play.Get<MainMenu>("Menu");
		Assert.Equal(11, Constants.currentAcheivementNumber);
		Assert.Equal(-1300, menu.LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset.y);
		Assert.True(menu.acheivemntSelector.activeSelf);
		Assert.True(menu.carsUnlocked[1]);
		Assert.Empty(Host.Errors);
	}
}
