using UnityEngine;

/// <summary>
/// The game-over menu: shows the run's distance, gems, health kits and score that
/// HUDValues.CancelContinue sends. Distance is shown in the unit the HUD uses.
/// </summary>
[System.Serializable]
public class GameOverMenu : MonoBehaviour {

	public UILabel distanceLabel;
	public UILabel gemsLabel;
	public UILabel healthKitLabel;
	public UILabel scoreLabel;

	public virtual void UpdateDistance (float distance)
	{
		// As in HUDValues, a missing unit counts as KM.
		if (!PlayerPrefs.HasKey(Constants.PREF_DIST_UNIT) || PlayerPrefs.GetString(Constants.PREF_DIST_UNIT) == "KM")
			distanceLabel.text = (distance / 1000).ToString ("F2") + " km";
		else
			distanceLabel.text = (distance / 1609.344f).ToString ("F2") + " mi";
	}

	public virtual void UpdateGems (int gems)
	{
		gemsLabel.text = "" + gems;
	}

	public virtual void UpdateHealthKit (int healthKits)
	{
		healthKitLabel.text = "" + healthKits;
	}

	public virtual void updateTotalScore (int score)
	{
		scoreLabel.text = "" + score;
	}
}
