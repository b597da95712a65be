/*
 * Drives the skid marks, the saved volumes, the menu and level animations and the naming tools
 * through the Play and Host helpers, checking each effect after a set number of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkidTests
{
	[Fact]
	public void SlipSwitchesMarksAndSoundWithHysteresisAndDrawsTheMarks()
	{
		var car = Play.Level(1);
		var marks = car.transform.Find("WheelRL").GetComponent<SkidMarks>();
		// Slip 1.5 turns marks and sound on, 0.9 keeps them on, 0.5 turns them off, 0.9 keeps them
		// off and 1.2 turns them on, so turning on needs a slip between 0.9 and 1.2 and turning
		// off one between 0.5 and 0.9.
		foreach (var (slip, on) in new[] { (1.5f, true), (0.9f, true), (0.5f, false), (0.9f, false), (1.2f, true) })
		{
			Play.Run("slip " + slip.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Play.Run("frames 1");
			Assert.True(marks.skidMarkPrefab.activeSelf == on && marks.skidSound.activeSelf == on, "slip " + slip);
		}
		Assert.Equal(Constants.soundVolume, marks.skidSound.audio.volume);
		World.Drive(10);
		var mesh = Play.Get<MeshFilter>("Skidmarks").mesh;
		// Four vertices and six triangle indices make one quad, so 2 × 9 = 18 quads are drawn
		// after World.Drive(10).
		Assert.Equal(2 * 9 * 4, mesh.vertices.Length);
		Assert.Equal(2 * 9 * 6, mesh.triangles.Length);
	}
}

public class SoundTests
{
	[Fact]
	public void TheLevelTakesMusicAndCarVolumeFromTheSavedSettings()
	{
		Play.Menu();
		PlayerPrefs.SetFloat("MUSIC", 0.3f);
		PlayerPrefs.SetFloat("SOUND", 0.7f);
		Host.Load(0);
		Play.Load(1);
		Assert.Equal(0.3f, Play.Get<AudioSource>("BackgroundMusic").volume);
		Assert.Equal(0.7f, Play.Get<AudioSource>("MAIN").volume);
	}
}

public class AnimationTests
{
	[Fact]
	public void MenuAndLevelEffectsRunTheirCourse()
	{
		Play.Menu();
		var cloud = Host.FindAny("Clouds").transform.rotation;
		Play.Run("frames 60");
		Assert.Equal(200, Host.FindAny("Menu/mainMenu/Title").transform.localPosition.y);
		Assert.InRange(Host.FindAny("Menu/mainMenu/Buttons").transform.localPosition.x, -2, 0);
		Assert.NotEqual(cloud.y, Host.FindAny("Clouds").transform.rotation.y);
		Play.Run("key Escape");
		Play.Run("frames 1");
		var popup = Host.FindAny("Menu/exitMenu/Popup").transform;
		// The exit popup has grown to 0.55 after one frame and reaches full size within ten more.
		Assert.Equal(0.55f, popup.localScale.x, 3);
		Play.Run("frames 10");
		Assert.Equal(1, popup.localScale.y);

		Play.Level(1);
		var cam = Camera.main.transform;
		float z = cam.position.z;
		Play.Run("mouse 1");
		// The mouse 1 command moves the camera two units back along z.
		Assert.Equal(z - 2, cam.position.z);
		Play.Run("frames 30");
		Assert.Equal("60.00", Play.Get<GUIText>("FPS").text);
		Assert.True(GameObject.Find("StartBanner"));
		Play.Run("frames 150");
		Assert.False(GameObject.Find("StartBanner"));
		Camera.main.aspect = 4f / 3f;
		var won = Play.Get<WinLossScaleAnimator>("LevelLogic/completedMenu");
		won.gameObject.SetActive(true);
		Play.Run("frames 20");
		Assert.Equal(0.8f, won.transform.localScale.x);
	}
}

public class ToolTests
{
	[Fact]
	public void NamingToolsRenameChildrenAndTheClickAsksThePlayServices()
	{
		Play.Level(1);
		Assert.Equal(new[] { "1", "2", "3" }, Host.FindAny("Markers").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal(new[] { "1", "2", "3" }, Host.FindAny("Signs").transform.Cast<Transform>().Select(t => t.name));
		Play.Menu();
		Play.Run("gui Click");
		Assert.Contains("Play services: connect requested; signed out", Host.Log);
		Assert.Contains("Player Disconected Event received", Host.Log);
		Assert.Empty(Host.Errors);
	}
}
