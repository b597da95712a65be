// Starts the game for a test the way the example does: a fresh engine, the example's scenes, the
// game's static values back at their start.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// The game's static values as the program starts, put back before each test.
	static readonly (FieldInfo field, object value)[] start = typeof(Constants).GetFields(BindingFlags.Static | BindingFlags.Public)
		.Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null) is System.Array a ? a.Clone() : f.GetValue(null))).ToArray();

	/// <summary>First launch: scene 0 built, Awake/OnEnable run, then one frame for Start.</summary>
	public static MainMenu Menu()
	{
		foreach (var (field, value) in start) field.SetValue(null, value);
		World.Start();
		Host.Frame();
		return Host.FindAny("Menu").GetComponent<MainMenu>();
	}

	/// <summary>A track loaded with this car and challenge, past its first frame.</summary>
	public static GameObject Level(int scene, string vehicle = "Ambulance", int challenge = 1)
	{
		Menu();
		return Load(scene, vehicle, challenge);
	}

	/// <summary>Level without a fresh start, keeping the prefs a test set.</summary>
	public static GameObject Load(int scene, string vehicle = "Ambulance", int challenge = 1)
	{
		Constants.currentVehicleName = vehicle;
		Constants.currentAcheivementNumber = challenge;
		Host.Load(scene);
		Host.Frame();
		return World.Car;
	}

	public static T Get<T>(string path) where T : class => Host.FindAny(path).GetComponent<T>();

	/// <summary>Drives until the condition holds, a second at a time, for at most a minute.</summary>
	public static void DriveUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 60 && !done(); i++) World.Drive(60);
		Assert.True(done());
	}

	public static bool Active(string path) => Host.FindAny(path) is GameObject go && go && go.activeInHierarchy;

	/// <summary>A line of the example's commands.</summary>
	public static void Run(string command) => Program.Run(command);

	/// <summary>Whether a line with this text was logged since the last call, which forgets the log.</summary>
	public static bool Logged(string text)
	{
		bool found = Host.Log.Exists(line => line.Contains(text));
		Host.Log.Clear();
		return found;
	}
}
