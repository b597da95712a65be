/*
 * Replays the non-blank, non-'#' lines of example/play.txt through Program.Run from the menu, then
 * checks saved achievements, gems, the next challenge and the game-over screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExampleTests
{
	[Fact]
	public void ThePlayFileGoesFromFirstLaunchThroughAFinishedRunToASecondRunsBest()
	{
		// Climbs up from the test binaries' folder to the one holding example/play.txt.
		var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "example", "play.txt"))) dir = dir.Parent;
		Play.Menu();
		foreach (var line in File.ReadAllLines(Path.Combine(dir.FullName, "example", "play.txt")).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")))
			Program.Run(line);
		Assert.Empty(Host.Errors);
		Assert.Equal(1, PlayerPrefs.GetInt("AcheivementsCompleted"));
		Assert.Equal(1, PlayerPrefs.GetInt("GEMS"));
		Assert.Equal(2, Constants.currentAcheivementNumber);
		Assert.True(Play.Active("HUD/gameOverMenu"));
		Assert.False(Play.Get<HUDValues>("HUD").popUp);
	}
}
