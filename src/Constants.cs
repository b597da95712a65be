using UnityEngine;

/// <summary>
/// Values shared by every scene: the player's current car, track and challenge, the volumes, the
/// PlayerPrefs key names, the track prices, the store product ids and the 25 challenge names.
/// </summary>
public static class Constants
{
	// Empty until the player picks a car; VehicleActivator then falls back to Ambulance.
	public static string currentVehicleName = string.Empty;
	public static string CurrentTrackName = string.Empty;
	// One-based; MainMenu sets it to the challenge after the last one completed.
	public static int currentAcheivementNumber = 1;
	public static int acheivementsCompleted = 0;
	public static float musicVolume = 0.5f;
	public static float soundVolume = 0.5f;
	// Set when a level returns to the menu, so the menu opens the challenge list.
	public static bool moveToMissions = false;
	public static bool IsUnityRewardVideoAvailable = false;

	/* PlayerPrefs keys */
	public const string PREF_COMPLEXITY_LEVEL = "ComplexityLevel";
	public const string PREF_DIST_UNIT = "DistanceUnit";

	/* Gem prices of the locked tracks */
	public static int DecayedHillPrice = 500;
	public static int WhiteHillPrice = 1000;

	/* Store product ids */
	public const string RemoveAdProdId = "remove_ads";
	public const string StarterPackProdId = "starter_pack";
	public const string SuperPackProdId = "super_pack";
	public const string MegaPackProdId = "mega_pack";
	public const string SuperMegaPackProdId = "super_mega_pack";
	public const string JumboPackProdId = "jumbo_pack";

	// Indexed by challenge number - 1.
	public static string[] Achievements = new string[] {
		"First Ride", "Safe Arrival", "Gentle Driver", "Second Chance", "Careful Carrier",
		"Flawless Run", "Gem Finder", "Gem Keeper", "Treasure Driver", "Trolley Rookie",
		"Trolley Survivor", "Trolley Collector", "Trolley Master", "Ambulance Driver", "Rescue Hero",
		"Mover Rookie", "Mover Master", "Caterbolt Rookie", "Caterbolt Collector", "Caterbolt Survivor",
		"Caterbolt Master", "Rooster Rookie", "Rooster Collector", "Rooster Treasurer", "Hill Legend"
	};
}
