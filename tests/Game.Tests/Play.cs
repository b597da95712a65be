// Starts the game for a test the way the example does: a fresh engine, the example's scenes, the
// game's static values back at their start.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>First launch: scene 0 built, Awake/OnEnable run, then one frame for Start.</summary>
	public static MainMenu Menu()
	{
		typeof(Constants).TypeInitializer.Invoke(null, null);
		World.Start();
		Host.Frame();
		return Host.FindAny("Menu").GetComponent<MainMenu>();
	}

	/// <summary>A track loaded with this car and challenge, past its first frame.</summary>
	public static GameObject Level(int scene, string vehicle = "Ambulance", int challenge = 1)
	{
		Menu();
		Constants.currentVehicleName = vehicle;
		Constants.currentAcheivementNumber = challenge;
		Host.Load(scene);
		Host.Frame();
		return World.Car;
	}

	public static T Get<T>(string path) where T : class => Host.FindAny(path).GetComponent<T>();
}
