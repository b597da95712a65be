/*
 * Runs the in-game HUD for one driving run. Start pulls the gem count, distance unit, best
 * distance and volume from PlayerPrefs and finds the vehicle's GameLogics, and Update needs that
 * to have run first. Each frame, Update turns the vehicle's distance and speed into km or mile
 * labels and tracks the best distance, which can trigger the trophy popup. Gems are spent on
 * health (30), a life (70) or a continue (50), and earned from pickups or a rewarded video; every
 * change is written back to "GEMS". When decreaseLife reaches zero lives, the continue screen
 * opens and leads to ContinueWithGems, CancelContinue or CancelContinueRescue.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Hud values.
/// </summary>
[System.Serializable]
public class HUDValues : MonoBehaviour
{	
	/// <summary>
	/// The game logics scriptd.
	/// </summary>
	public GameLogics gameLogics;
	
	/// <summary>
	/// The car.
	/// </summary>
	public CarMain car;
	
	/// <summary>
	/// The gem count.
	/// </summary>
	public int gem;
	
	/// <summary>
	/// The distance label.
	/// </summary>
	public UILabel distance;
	
	/// <summary>
	/// The speed label.
	/// </summary>
	public UILabel speed;
	
	/// <summary>
	/// The gem label.
	/// </summary>
	public UILabel gemText;
	
	/// <summary>
	/// The player car.
	/// </summary>
	public GameObject playerCar;
	
	/// <summary>
	/// The lives count array.
	/// </summary>
	public GameObject[] lives;

	/// <summary>
	/// The life finish array.
	/// </summary>
	public GameObject[] lifeFinish;

	/// <summary>
	/// The life.
	/// </summary>
	public int life = 3;
	
	/// <summary>
	/// The animated text.
	/// </summary>
	public UILabel animatedText;
	
	/// <summary>
	/// The animated gem object.
	/// </summary>
	public GameObject animGem;
	
	/// <summary>
	/// The game over menu.
	/// </summary>
	public GameObject gameOverMenu;
	
	/// <summary>
	/// Not enough gems screen.
	/// </summary>
	public GameObject notEnoughGemsScreen;

	/// <summary>
	/// Continue screen.
	/// </summary>
	public GameObject continueScreen;

	/// <summary>
	/// The is life already decrease or not.
	/// </summary>
	public bool alreadyDecrease;

	/// <summary>
	/// The max distance Label.
	/// </summary>
	public UILabel maxDistLabel;

	/// <summary>
	/// The max distance.
	/// </summary>
	public float maxDistance;
	
	/// <summary>
	/// The trophy animator.
	/// </summary>
	public Animator animator;

	/// <summary>
	/// The sound vloume.
	/// </summary>
	public float vloume;

	/// <summary>
	/// The pop up sound.
	/// </summary>
	public AudioClip popUpSound;

	/// <summary>
	/// The mile stone sound.
	/// </summary>
	public AudioClip mileStoneSound;

	/// <summary>
	/// The tutorial screen.
	/// </summary>
	public GameObject tutorialScreen;

	/// <summary>
	/// The rescue Game Over.
	/// </summary>
	public GameObject rescueGameOver;

	/// <summary>
	/// Cleared once the trophy has popped, so it shows at most once per run.
	/// </summary>
	public bool popUp = true;

	/// <summary>
	/// Becomes false only on a frame where the run is behind the stored best, so a trophy needs the
	/// run to fall behind the best and then pass it. With no stored best, the best keeps pace from
	/// zero, this stays true, and no trophy shows.
	/// </summary>
	public bool firstTime;

	/// <summary>
	/// Last displayed speed, always in the game's km/h value; Update converts it for miles.
	/// </summary>
	public int curSpeed;

	int mileStone = 1500;

	/// <summary>
	/// Floored distance from the latest Update, also used by CancelContinue for the final score.
	/// </summary>
	float distancetravel;

	public GameObject wonScreen;

	public LevelLogicV3 levelLogicV3;

	public LevelLogicV2 levelLogicV2;

	public LevelLogic levelLogic;

	public int healthKitCollected;

	public GameObject screenBlur;

	public GameObject InAppManager;

	public GameObject TwitterManager;

	public GameObject FBManager;

	public GameObject buyLifeBtn;

	public GameObject buyHealthBtn;

	public UISprite badgeSprite;

	public UISprite LostBadge;

	public UILabel levelLabel;

	public string[] badgesName;

	public AudioClip healthSound;

	public AudioClip lifeSound;

	public GameObject UnityAdObj;

	public UIButton continueGemsBtn;

	public UILabel continueGemsLabel;

	public UIButton healthBtn;

	public UIButton LifeBtn;

	public bool IsKmCurrentDistance = true;

	public GameObject removeAdPopup;

	public GameObject StarterInAppPopup;

	public GameObject SuperInAppPopup;

	public GameObject MegaInAppPopup;

	public GameObject SuperMegaInAppPopup;

	public GameObject JumboInAppPopup;

	public GameObject TwitterInAppPopup;

	public GameObject FBInAppPopup;

	void Start ()
	{

		// Needs a scene object named exactly Constants.currentVehicleName that carries a
		// GameLogics; otherwise the following lines fail.
		playerCar = GameObject.Find(Constants.currentVehicleName);
		gameLogics = (GameLogics)playerCar.GetComponent ("GameLogics");
		distance = (UILabel)GameObject.Find ("Distance").GetComponent ("UILabel");
		// Raw number only until the first Update formats it with a unit.
		distance.text = "" + gameLogics.distanceTravelled;

		if (PlayerPrefs.HasKey ("GEMS"))
			gem = PlayerPrefs.GetInt ("GEMS");
		else
			gem = 0;

		gemText = (UILabel)GameObject.Find ("Gem").GetComponent ("UILabel");
		gemText.text = "" + gem;
		healthKitCollected = 0;
		// Overrides any inspector value, so every run starts with three lives and no health kits.
		life = 3;

		// A missing key means km; any stored value other than "KM" means miles.
		if (PlayerPrefs.HasKey (Constants.PREF_DIST_UNIT)) {
			if (PlayerPrefs.GetString (Constants.PREF_DIST_UNIT) == "KM")
				IsKmCurrentDistance = true;
			else
				IsKmCurrentDistance = false;
		} else
			IsKmCurrentDistance = true;

		if (!PlayerPrefs.HasKey ("MaxDistance")) {
			// Update has not run yet, so this is 0 and the best starts at zero.
			maxDistance = distancetravel;
			// 1609.344 is metres per mile; for example, 2500 shows as "2.50 km" or "1.55 mi".
			if (IsKmCurrentDistance)
				maxDistLabel.text = (maxDistance / 1000).ToString ("F2") + " km";
			else
				maxDistLabel.text = (maxDistance / 1609.344f).ToString ("F2") + " mi";
		} else {
			maxDistance = PlayerPrefs.GetFloat ("MaxDistance");
			Debug.Log ("Current Max Dist = "+ maxDistance);
			if (IsKmCurrentDistance)
				maxDistLabel.text = (maxDistance / 1000).ToString ("F2") + " km";
			else
				maxDistLabel.text = (maxDistance / 1609.344f).ToString ("F2") + " mi";
		}

		popUp = true;
		firstTime = true;
		if (PlayerPrefs.HasKey ("SOUND"))
			vloume = PlayerPrefs.GetFloat ("SOUND");
		else
			vloume = 0.5f;
		gameOverMenu.active = false;
		// Hidden until the first life is lost.
		buyLifeBtn.SetActive (false);


		levelLabel.text =  "" + Constants.currentAcheivementNumber + " of 25";
		// The achievement number is 1-based, so number 1 picks badgesName[0]; a value of 0 would
		// index -1.
		badgeSprite.spriteName = badgesName [Constants.currentAcheivementNumber-1];
		// These button components are cached so Update can enable or disable them against the gem
		// balance.
		healthBtn = (UIButton)buyHealthBtn.GetComponent ("UIButton");
		LifeBtn = (UIButton)buyLifeBtn.GetComponent ("UIButton");
	}

	public void ShowTutorial()
	{
		tutorialScreen.SetActive (true);
	}

	/// <summary>
	/// Stores the choice of input, lets the car take input and sets timeScale to 1 so the game
	/// runs.
	/// </summary>
	public void tiltPressed()
	{
		PlayerPrefs.SetString ("INPUT", "Tilt");
		car.canSendInput = true;
		car.tiltEnabled = true;
		tutorialScreen.SetActive (false);
		Time.timeScale = 1;
	}

	public void touchePressed()
	{
		PlayerPrefs.SetString ("INPUT", "Touch");
		car.canSendInput = true;
		car.tiltEnabled = false;
		tutorialScreen.SetActive (false);
		Time.timeScale = 1;
	}

	void OnDisable ()
	{
		// Saves the best distance so it survives the scene being unloaded.
		PlayerPrefs.SetFloat("MaxDistance", maxDistance);
	}
	
	
	void Update ()
	{

		distancetravel = gameLogics.distanceTravelled;
		// Drops the fraction: 1234.7 becomes 1234 and shows as "1.23 km".
		distancetravel = Mathf.FloorToInt (distancetravel);
		if (IsKmCurrentDistance) {
			distance.text = (distancetravel / 1000).ToString ("F2") + " km";
			// With t = 1, Lerp returns the target, so this is just the current speed cut to an
			// int.
			curSpeed = (int)Mathf.Lerp (curSpeed, gameLogics.currentSpeed, 1);
			speed.text = curSpeed + "  kmph";
		} else {
			distance.text = (distancetravel  / 1609.344f).ToString ("F2") + " mi";
			curSpeed = (int)Mathf.Lerp (curSpeed, gameLogics.currentSpeed, 1);
			// 0.6214 converts km/h to mph: 100 gives Mathf.Round(62.14) = 62 MPH.
			speed.text = Mathf.Round (curSpeed * 0.6214f) + "  MPH";
		}

		// The equal case counts, so a run that only matches the best still updates it.
		if (maxDistance <= distancetravel) {
			maxDistance = distancetravel;
			// Passing the stored best shows the trophy once in a run.
			if (popUp && !firstTime) {
				// StartCoroutine runs TrophyPop up to its first yield at once, so its check still
				// sees popUp as true before the next line clears it.
				StartCoroutine (TrophyPop ());
				popUp = false;
			}
			if (IsKmCurrentDistance)
				maxDistLabel.text = (distancetravel / 1000).ToString ("F2") + " km";
			else
				maxDistLabel.text = (distancetravel / 1609.344f).ToString ("F2") + " mi";
		} else {
			if (IsKmCurrentDistance)
				maxDistLabel.text = (maxDistance / 1000).ToString ("F2") + " km";
			else
				maxDistLabel.text = (maxDistance / 1609.344f).ToString ("F2") + " mi";
			firstTime = false;
		}

		// Each button is enabled only while the balance covers its price: 70 for a life, 30 for
		// health.
		if (buyLifeBtn.active) {
			if (gem < 70)
				LifeBtn.isEnabled = false;
			else
				LifeBtn.isEnabled = true;
		}

		if (buyHealthBtn.active) {
			if (gem < 30)
				healthBtn.isEnabled = false;
			else
				healthBtn.isEnabled = true;
		}
	}

	public void buyHealth()
	{
		// Does nothing below the price, so the balance cannot go negative here.
		if(gem < 30)
			return;

		gem = gem - 30;
		PlayerPrefs.SetInt("GEMS",gem);
		gemText.text = gem.ToString ();
		// Asks the vehicle to restore full health, then destroys every object tagged "Health" in
		// the scene.
		playerCar.SendMessage ("RecoverCompleteHealth");
		buyHealthBtn.SetActive(false);
		AudioSource.PlayClipAtPoint (healthSound, Vector3.zero,Constants.soundVolume);

		GameObject[] healthObjs = GameObject.FindGameObjectsWithTag ("Health");

		for (int i = healthObjs.Length - 1; i >= 0; i--)
		{
			Destroy(healthObjs[i]);
		}
	}

	public void buyLife()
	{
		// No purchase when lives are already at the cap of 3.
		if (gem < 70 || life == 3)
			return;
	
			life ++;
			
			// lives and lifeFinish are paired by index and show the filled and used forms of each
			// slot; going from 2 to 3 lives shows slot 2.
			lives [life - 1].active = true;
			lifeFinish [life - 1].active = false;
		
		gem = gem - 70;
		gemText.text = gem.ToString ();
		PlayerPrefs.SetInt ("GEMS", gem);
		
		// At full lives, the offer is hidden until decreaseLife shows it again.
		if (life == 3)
			buyLifeBtn.SetActive (false);

		AudioSource.PlayClipAtPoint (lifeSound, Vector3.zero,Constants.soundVolume);
		
	}

	public IEnumerator TrophyPop()
	{
		// The conditions are checked again here, and no trophy shows once the player has no lives.
		if (popUp && !firstTime && life > 0) {
			audio.PlayOneShot(popUpSound, vloume);
			animator.SetBool ("TrophyPopUp", true);
			// Holds the animation flag for 3.9 seconds before resetting it.
			yield return new WaitForSeconds (3.9f);
			animator.SetBool ("TrophyPopUp", false);
			popUp = false;
		}
	}

	public IEnumerator gemCount()
	{
		// Plays the gem animation for 0.63 seconds, then adds the gem and saves it.
		animGem.active = true;
		yield return new WaitForSeconds (0.63f);
		animGem.active = false;
		gem += 1;
		gemText = (UILabel)GameObject.Find ("Gem").GetComponent ("UILabel");
		gemText.text = "" + gem;
		PlayerPrefs.SetInt ("GEMS", gem);
	}

	public void SetGemCountInAppPurchase()
	{
		// Reloads the balance from PlayerPrefs, where an in-app purchase stored it, and refreshes
		// the labels and the 50-gem continue button.
		gem = PlayerPrefs.GetInt ("GEMS");
		gemText = (UILabel)GameObject.Find ("Gem").GetComponent ("UILabel");
		gemText.text = "" + gem;
		continueGemsLabel.text = "" + gem;
		if (gem < 50) {
			continueGemsBtn.isEnabled = false;
		} else {
			continueGemsBtn.isEnabled = true;
		}
	}

	public void increaseHealthKitCount()
	{
		healthKitCollected++;
	}

	public int decreaseLife()
	{
		life--;

		// Runs exactly once, with i equal to the new life count; going from 3 to 2 clears slot 2.
		for (int i = life; i > life - 1; i--) {
			lives [i].active = false;
			lifeFinish [i].active = true;
		}

		// At zero lives the continue screen opens with the 50-gem button set by the balance;
		// otherwise a life can be bought back.
		if (life <= 0)
		{
			continueScreen.SetActive(true);
			screenBlur.SetActive(true);
			continueGemsLabel.text = gem.ToString();
			if (gem < 50) {
				continueGemsBtn.isEnabled = false;
			} else {
				continueGemsBtn.isEnabled = true;
			}
		}
		else
		{
			buyLifeBtn.SetActive (true);
		}
		return life;
	}

	public void CancelContinue()
	{
		// Saves the best now, since the game over menu follows rather than a scene unload.
		PlayerPrefs.SetFloat("MaxDistance", maxDistance);
		continueScreen.SetActive (false);
		notEnoughGemsScreen.SetActive (false);
		gameOverMenu.SetActive (true);
		gameOverMenu.SendMessage ("UpdateDistance", distancetravel);
		gameOverMenu.SendMessage ("UpdateGems", gem);
		gameOverMenu.SendMessage ("UpdateHealthKit", healthKitCollected);
		// The score is distance + 100 per gem + 100 per health kit; for example, 1500 + 10×100 +
		// 2×100 = 2700.
		int score = (int)(distancetravel + (gem*100) + healthKitCollected * 100);
		gameOverMenu.SendMessage ("updateTotalScore", score);
	}

	public void CancelContinueRescue()
	{
		continueScreen.SetActive (false);
		notEnoughGemsScreen.SetActive (false);
		rescueGameOver.SetActive(true);
		// Shows the badge being played for on the rescue game over screen.
		LostBadge.spriteName = badgeSprite.spriteName;
	}

	public void watchAdsOnClick()
	{
			// SendMessage is synchronous, so the flag read next reflects whatever the receiver set
			// during this call.
			UnityAdObj.SendMessage("IsUnityAdVideoAvailable");
			if(Constants.IsUnityRewardVideoAvailable)
				UnityAdObj.SendMessage("ShowUnityRewardVideo");
			else
				InAppManager.SendMessage("ShowToast", "Video unavailable");
	}

	public void WonRescueMode()
	{
		// V3 is checked on its own; V1 is checked only when there is no V2.
		if (levelLogicV3 != null)
			levelLogicV3.checkIfCompleted ();
		if (levelLogicV2 != null)
			levelLogicV2.checkIfCompleted ();
		else if (levelLogic != null)
			levelLogic.checkIfCompleted ();
		screenBlur.SetActive(true);
	}

	public void RescueRetry()
	{
		// Reloads the scene for the current track; any other track name does nothing.
		if (Constants.CurrentTrackName == "SILVER")
			Application.LoadLevel (1);
		else if (Constants.CurrentTrackName == "DECAYED")
			Application.LoadLevel (2);
		else if (Constants.CurrentTrackName == "WHITE")
			Application.LoadLevel (3);
	}

	public void RescueNextLevel()
	{
		Application.LoadLevel (1);
	}

	public void ReturnToMainMenu()
	{
		Application.LoadLevel (0);
	}

	public void ReturnToLevels()
	{
		// Sets the flag to open the missions view and restores normal time before loading scene 0.
		Constants.moveToMissions = true;
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public void ContinueWithGems()
	{
		// A continue costs 50 gems and brings back one life in slot 0, then respawns the vehicle
		// and unpauses the game.
		if (gem >= 50) {
			life = 1;
			continueScreen.SetActive (false);
			lives [0].active = true;
			lifeFinish [0].active = false;
			gem -= 50;
			PlayerPrefs.SetInt ("GEMS", gem);
			playerCar.SendMessage ("respawn");
			gemText = (UILabel)GameObject.Find ("Gem").GetComponent ("UILabel");
			gemText.text = "" + gem;
			Time.timeScale = 1;
			screenBlur.SetActive(false);
		} else {
			continueScreen.SetActive (false);
			// Below 50 gems, the not-enough-gems screen replaces the continue screen.
			notEnoughGemsScreen.SetActive (true);
		}
	}
	
	public void StoreFromContinue ()
	{
	}

	public void BuyGems ()
	{
		notEnoughGemsScreen.SetActive (false);
	}

	public void InAppBackBtnClick()
	{
		// One back button closes every in-app popup, whichever one is open.
		removeAdPopup.SetActive (false);
		StarterInAppPopup.SetActive (false);
		SuperInAppPopup.SetActive (false);
		MegaInAppPopup.SetActive (false);
		SuperMegaInAppPopup.SetActive (false);
		JumboInAppPopup.SetActive (false);
		TwitterInAppPopup.SetActive (false);
		FBInAppPopup.SetActive (false);
	}

	public void RemoveAdOnClick()
	{
		removeAdPopup.SetActive (true);
	}

	public void StarterInAppOnClick()
	{
		StarterInAppPopup.SetActive (true);
	}

	public void SuperInAppOnClick()
	{
		SuperInAppPopup.SetActive (true);
	}

	public void MegaInAppOnClick()
	{
		MegaInAppPopup.SetActive (true);
	}

	public void SuperMegaInAppOnClick()
	{
		SuperMegaInAppPopup.SetActive (true);
	}

	public void JumboInAppOnClick()
	{
		JumboInAppPopup.SetActive (true);
	}

	public void TwitterInAppPopupOnClick()
	{
		TwitterInAppPopup.SetActive (true);
	}

	public void FBFreeGemPopupOnClick()
	{
		FBInAppPopup.SetActive (true);
	}


	public void RemoveAdBuyOnClick()
	{
		// Sends the product id to the in-app manager; if no manager is assigned, the click does
		// nothing.
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.RemoveAdProdId);
	}

	public void StarterBuyOnClick()
	{
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.StarterPackProdId);
	}

	public void SuperBuyOnClick()
	{
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.SuperPackProdId);
	}

	public void MegaBuyOnClick()
	{
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.MegaPackProdId);
	}

	public void SuperMegaBuyOnClick()
	{
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.SuperMegaPackProdId);
	}

	public void JumboBuyOnClick()
	{
		if(InAppManager != null)
			InAppManager.SendMessage("PurchaseProduct",Constants.JumboPackProdId);
	}

	public void twitterForGems()
	{
		if(TwitterManager != null)
			TwitterManager.SendMessage("FollowOnTwitter");
	}

	public void fbForGems()
	{
		if(FBManager != null)
			FBManager.SendMessage("FBLogin");
	}

	/// <summary>
	/// Handles the rewarded video result: a finished video adds 50 gems, which meets the continue
	/// price as long as the balance was not negative, so the button is enabled.
	/// </summary>
	public void IsVideoWatchedComplete(bool isWatched)
	{
		if(isWatched)
		{
			gem += 50;
			PlayerPrefs.SetInt ("GEMS", gem);
			gemText.text = "" + gem;
			continueGemsLabel.text = "" + gem;
			continueGemsBtn.isEnabled = true;
			InAppManager.SendMessage("ShowToast", "Wow!! 50 Gems added");
		}
	}
}
