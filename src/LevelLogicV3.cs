/*
 * Sets up an achievement level and decides at the end whether the player earned it. Start converts
 * the one-based achievement number in Constants into a zero-based index, finds the current
 * vehicle's GameLogics and CarCollisionTester, and enables the track patches and ground for that
 * index's band, also setting the waypoint limit. When checkIfCompleted is called, checkAcheivement
 * tests that achievement's rules against HUD lives, gems, minor collisions and the vehicle name.
 * Success shows the completed menu and records progress in PlayerPrefs. On failure the message
 * helpers first fill LostConditions rows with tick or cross sprites, and then the incomplete menu
 * is shown.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelLogicV3 : MonoBehaviour
{
	public GameObject completedMenu;
	public GameObject inCompleteMenu;
	public UILabel completeText;
	public UILabel compliment;
	public UILabel inCompleteText;
	/// <summary>
	/// Set to true in Start, then replaced by the result of checkAcheivement each time
	/// checkIfCompleted runs.
	/// </summary>
	public bool acheivementCompleted = false; 
	/// <summary>
	/// Zero-based index, one less than Constants.currentAcheivementNumber; it picks the patch band
	/// in Start and the Constants.Achievements entry shown on success.
	/// </summary>
	public int currentAcheivementNumber = 0;
	/// <summary>
	/// Needs at least three entries, because checkIfCompleted picks index 0, 1 or 2.
	/// </summary>
	public string[] compliments;
	public HUDValues hud;
	public CarCollisionTester collisionInfo;
	public GameLogics gameLogic;
	public GameObject Patch2;
	public GameObject Ground2;
	public GameObject Patch3;
	public GameObject Ground3;
	public GameObject Patch4;
	public GameObject Ground4;
	public GameObject Patch5;
	public GameObject Ground5;
	public GameObject Patch6;
	public GameObject Ground6;
	/// <summary>
	/// Start reads index 0, 1, 2 or 3 depending on the band, so four entries are needed to cover
	/// every band.
	/// </summary>
	public int[] wayPointAdditions;
	public UISprite WonBadge;
	public UISprite LostBadge;
	public GameObject EmptyMsg;
	/// <summary>
	/// Each row needs direct children named "Sprite" and "Label"; the helpers fill rows 0 to 3, so
	/// four rows are needed for the four-condition achievements.
	/// </summary>
	public GameObject[] LostConditions;	
	/// <summary>
	/// Shown beside a condition that held; CrossSpriteName is shown beside one that did not.
	/// </summary>
	public string TickSpriteName = "tick-box";
	public string CrossSpriteName = "cross-box";
	public new void Start ()
	{
		// Both lookups use the GameObject named by Constants.currentVehicleName. If no object has
		// that name, Find returns null and the chained GetComponent call throws.
		gameLogic = (GameLogics)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(GameLogics));
		collisionInfo = (CarCollisionTester)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(CarCollisionTester));
		acheivementCompleted = true;
		// Example: achievement 7 gives index 6. That falls in the 5–10 band, so maxWayPoint comes
		// from wayPointAdditions[1], Patch2 and Patch3 are on, and only Ground3 is on.
		currentAcheivementNumber = Constants.currentAcheivementNumber - 1;
		// Each band turns on every patch from 2 up to its newest one, but only the ground piece
		// under the newest patch. An index outside 0–25, such as -1 when Constants holds 0,
		// matches no band and leaves the objects and maxWayPoint as they were in the scene.
		if (currentAcheivementNumber >= 0 && currentAcheivementNumber <= 4) {
			gameLogic.maxWayPoint = wayPointAdditions[0];
			Patch2.SetActive(true);
			Ground2.SetActive(true);
			Patch3.SetActive(false);
			Ground3.SetActive(false);
			Patch4.SetActive(false);
			Ground4.SetActive(false);
			Patch5.SetActive(false);
			Ground5.SetActive(false);
			Patch6.SetActive(false);
			Ground6.SetActive(false);
		} else if (currentAcheivementNumber >= 5 && currentAcheivementNumber <= 10) {
			gameLogic.maxWayPoint = wayPointAdditions[1];
			Patch2.SetActive(true);
			Ground2.SetActive(false);
			Patch3.SetActive(true);
			Ground3.SetActive(true);
			Patch4.SetActive(false);
			Ground4.SetActive(false);
			Patch5.SetActive(false);
			Ground5.SetActive(false);
			Patch6.SetActive(false);
			Ground6.SetActive(false);
		} else if (currentAcheivementNumber >= 11 && currentAcheivementNumber <= 18) {
			gameLogic.maxWayPoint = wayPointAdditions[2];
			Patch2.SetActive(true);
			Ground2.SetActive(false);
			Patch3.SetActive(true);
			Ground3.SetActive(false);
			Patch4.SetActive(true);
			Ground4.SetActive(true);
			Patch5.SetActive(false);
			Ground5.SetActive(false);
			Patch6.SetActive(false);
			Ground6.SetActive(false);
		} else if (currentAcheivementNumber >= 19 && currentAcheivementNumber <= 25) {
			gameLogic.maxWayPoint = wayPointAdditions[3];
			Patch2.SetActive(true);
			Ground2.SetActive(false);
			Patch3.SetActive(true);
			Ground3.SetActive(false);
			Patch4.SetActive(true);
			Ground4.SetActive(false);
			Patch5.SetActive(true);
			Ground5.SetActive(true);
			Patch6.SetActive(false);
			Ground6.SetActive(false);
		}
	}
	/// <summary>
	/// Relies on Start having run first, because checkAcheivement reads collisionInfo and
	/// currentAcheivementNumber indexes the achievement names.
	/// </summary>
	public void checkIfCompleted () {
		acheivementCompleted = checkAcheivement ();
		if (acheivementCompleted) {
			// The integer overload excludes its upper bound, so only indices 0 to 2 are chosen.
			compliment.text = compliments[UnityEngine.Random.RandomRange(0,3)];
			completeText.text = "You have earned ";
			// Uses the zero-based index. Example: Constants.currentAcheivementNumber 3 reads
			// Constants.Achievements[2].
			completeText.text = completeText.text + " '" + Constants.Achievements[currentAcheivementNumber] + "'";
			// Both outcomes copy the badge sprite currently shown on the HUD.
			WonBadge.spriteName = hud.badgeSprite.spriteName;
			completedMenu.SetActive(true);
			// Stores the highest one-based achievement number won and never lowers it. GetInt
			// returns 0 for a missing key, so the first win is always saved, and replaying an
			// earlier achievement leaves the stored value unchanged.
			if(PlayerPrefs.GetInt("AcheivementsCompleted") < Constants.currentAcheivementNumber)
				PlayerPrefs.SetInt("AcheivementsCompleted",Constants.currentAcheivementNumber);
		} else {
			// The condition rows were already filled by checkAcheivement before this branch runs.
			LostBadge.spriteName = hud.badgeSprite.spriteName;
			inCompleteMenu.SetActive(true);
		}
	}
	/// <summary>
	/// Switches on the one-based Constants value, not on the zero-based index. Each case returns
	/// true only when all its conditions hold. Otherwise it writes one to four condition rows, each
	/// paired with whether that condition held, and returns false. Achievements 1 and 2 and any
	/// number outside 1–25 always pass. Because of these UI writes, calling this method alone still
	/// changes the incomplete menu.
	/// </summary>
	public virtual bool checkAcheivement() {
		
		if (Constants.currentAcheivementNumber == 1) {
			return true; 
		} else if (Constants.currentAcheivementNumber == 2) {
			return true;
		} else if (Constants.currentAcheivementNumber == 3) {
			if (collisionInfo.minorColls == 0)
				return true;
			else {
				// This branch is reached only when minorColls is nonzero, so the row is always
				// marked with a cross.
				OneMsgUI("Full passengers power", false);
				return false;
			}
		} else if (Constants.currentAcheivementNumber == 4) {
			if (hud.life >= 2) 
				return true;
			else {
				OneMsgUI ("2x lives remaining", false);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 5) {
			if (collisionInfo.minorColls == 0 && hud.life >= 2) {
				return true;
			} else {
				// Example: minorColls 0 and life 1 gives a tick in row 0 and a cross in row 1.
				TwoMsgUI ("Full passengers power", collisionInfo.minorColls == 0, "2x Lives Remaining", hud.life >= 2);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 6) {
			if (collisionInfo.minorColls == 0 && hud.life >= 3) {
				return true;
			} else {
				TwoMsgUI ("Full passengers power", collisionInfo.minorColls == 0, "3x Lives Remaining", hud.life >= 3);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 7) {
			if (collisionInfo.minorColls == 0 && hud.gem >= 120)
				return true;
			else {
				TwoMsgUI ("Full passengers power", collisionInfo.minorColls == 0, "120 Gems in count", hud.gem >= 120);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 8) {
			if(hud.life >= 2 && hud.gem >= 140)
				return true;
			else {
				TwoMsgUI("2x Lives Remaining", hud.life >= 2, "140 Gems in count", hud.gem >= 140);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 9) {
			if(hud.life >= 2 && hud.gem >= 160 && collisionInfo.minorColls == 0)
				return true;
			else {
				ThreeMsgUI("2x Lives Remaining", hud.life >= 2, "160 Gems in count", hud.gem >= 160, "Full passengers power", collisionInfo.minorColls == 0);
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 10) {
			// Vehicle rules compare the exact GameObject name, the same name Start used to find
			// the vehicle, not the text shown in the row.
			if (collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Cart_Van")
				return true;
			else {
				TwoMsgUI("Full passengers power", collisionInfo.minorColls == 0, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 11) {
			if (hud.life >= 2 && Constants.currentVehicleName == "Cart_Van")
				return true;
			else {
				TwoMsgUI("2x Lives Remaining", hud.life >= 2, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 12) {
			if (collisionInfo.minorColls == 0 && hud.gem >= 160 && Constants.currentVehicleName == "Cart_Van")
				return true;
			else {
				ThreeMsgUI("Full passengers power", collisionInfo.minorColls == 0, "160 Gems in count", hud.gem >= 160, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 13) {
			if (hud.life >= 2 && hud.gem >= 180 && Constants.currentVehicleName == "Cart_Van")
				return true;
			else {
				ThreeMsgUI("2x Lives Remaining", hud.life >= 2, "180 Gems in count", hud.gem >= 180, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 14) {
			if (Constants.currentVehicleName == "Ambulance")
				return true;
			else {
				// In this branch the vehicle check is always false, so the row shows a cross.
				OneMsgUI("Played with Ambulance", Constants.currentVehicleName == "Ambulance");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 15) {
			if (collisionInfo.minorColls == 0 && hud.gem >= 200 && Constants.currentVehicleName == "Ambulance")
				return true;
			else {
				ThreeMsgUI("Full passengers power", collisionInfo.minorColls == 0, "200 Gems in count", hud.gem >= 200, "Played with Ambulance", Constants.currentVehicleName == "Ambulance");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 16) {
			if (hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Convicted_Mover")
				return true;
			else {
				ThreeMsgUI("2x Lives remaining", hud.life >= 2, "Full passengers power" , collisionInfo.minorColls == 0, "Played with Convicted Mover", Constants.currentVehicleName == "Convicted_Mover");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 17) {
			if (hud.life >= 2 && hud.gem >= 250 && Constants.currentVehicleName == "Convicted_Mover")
				return true;
			else {
				ThreeMsgUI("2x Lives remaining", hud.life >= 2, "250 Gems in count" , hud.gem >= 250, "Played with Convicted Mover", Constants.currentVehicleName == "Convicted_Mover");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 18) {
			if (hud.life >= 2 &&  Constants.currentVehicleName == "Caterpillar")
				return true;
			else {
				TwoMsgUI("2x Lives remaining", hud.life >= 2,  "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 19) {
			if (collisionInfo.minorColls == 0 && hud.gem >= 300 && Constants.currentVehicleName == "Caterpillar")
				return true;
			else {
				ThreeMsgUI("Full passengers power", collisionInfo.minorColls == 0, "300 Gems in count" , hud.gem >= 300, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 20) {
			if (collisionInfo.minorColls == 0 && hud.life >= 3 && Constants.currentVehicleName == "Caterpillar")
				return true;
			else {
				ThreeMsgUI("Full passengers power", collisionInfo.minorColls == 0, "3x Lives remaining", hud.life >= 3, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 21) {
			if (hud.gem >= 300 && hud.life >= 3 && Constants.currentVehicleName == "Caterpillar")
				return true;
			else {
				ThreeMsgUI("300 Gems in count" , hud.gem >= 300, "3x Lives remaining", hud.life >= 3, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 22) {
			if (hud.life >= 3 && Constants.currentVehicleName == "Peterbilt_379")
				return true;
			else {
				TwoMsgUI("3x Lives remaining", hud.life >= 3, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 23) {
			if (hud.gem >= 350 && hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379")
				return true;
			else {
				// Four conditions use rows 0 to 3, so LostConditions needs at least four entries
				// here.
				fourMsgUI("350 Gems in count", hud.gem >= 350, "2x Lives remaining", hud.life >= 2, "Full passengers power", collisionInfo.minorColls == 0, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 24) {
			if (hud.gem >= 500 && Constants.currentVehicleName=="Peterbilt_379")
				return true;
			else {
				TwoMsgUI("500 Gems in count" , hud.gem >= 500, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				return false;
			}
		} else if(Constants.currentAcheivementNumber == 25) {
			if (hud.gem >= 400 && hud.life >= 3 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379")
				return true;
			else {
				fourMsgUI("400 Gems in count" , hud.gem >= 400, "3x Lives remaining", hud.life >= 3, "Full passengers power", collisionInfo.minorColls == 0,"Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				return false;
			}
		} else {
			// Any achievement number without its own case counts as earned.
			return true;
		}
	}
	
	/// <summary>
	/// Hides the EmptyMsg placeholder and writes only row 0. Rows above those being written are not
	/// switched off, so rows left from an earlier call stay visible.
	/// </summary>
	public virtual void OneMsgUI(string Msg, bool Condi1) {
		EmptyMsg.SetActive(false);
		LostConditions[0].SetActive(true);
		// FindChild searches only direct children by name. If a child is missing it returns null,
		// and the GetComponent call on it throws.
		Transform spriteChild = LostConditions[0].transform.FindChild("Sprite");
		Transform labelChild = LostConditions[0].transform.FindChild("Label");
		UISprite spriteL = (UISprite)spriteChild.GetComponent(typeof(UISprite));
		UILabel textL = (UILabel)labelChild.GetComponent(typeof(UILabel));
		if (Condi1)
			spriteL.spriteName = TickSpriteName;
		else
			spriteL.spriteName = CrossSpriteName;
		textL.text = Msg;
	}
	
	/// <summary>
	/// Writes rows 0 and 1. The loop index decides which message and condition pair goes in each
	/// row: i 0 takes Msg1 and Condi1, i 1 takes Msg2 and Condi2.
	/// </summary>
	public virtual void TwoMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2) {
		EmptyMsg.SetActive(false);
		for (int i = 0; i < 2; i++) {
			LostConditions[i].SetActive(true);
			Transform spriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform labelChild = LostConditions[i].transform.FindChild("Label");
			UISprite spriteL = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			UILabel textL = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0) {
				if (Condi1)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg1;
			} else if (i == 1) {
				if (Condi2)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg2;
			}
		}
	}
	
	/// <summary>
	/// Writes rows 0 to 2 the same way, pairing each message with its own condition.
	/// </summary>
	public virtual void ThreeMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2, string Msg3, bool Condi3) {
		EmptyMsg.SetActive(false);
		for (int i = 0; i < 3; i++) {
			LostConditions[i].SetActive(true);
			Transform spriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform labelChild = LostConditions[i].transform.FindChild("Label");
			UISprite spriteL = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			UILabel textL = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0) {
				if (Condi1)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg1;
			} else if (i == 1) {
				if (Condi2)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg2;
			} else if (i == 2) {
				if (Condi3)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg3;
			}
		}
	}
	
	/// <summary>
	/// Writes rows 0 to 3 the same way. It is the only helper that touches row 3.
	/// </summary>
	public virtual void fourMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2, string Msg3, bool Condi3, string Msg4, bool Condi4) {
		EmptyMsg.SetActive(false);
		for (int i = 0; i < 4; i++) {
			LostConditions[i].SetActive(true);
			Transform spriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform labelChild = LostConditions[i].transform.FindChild("Label");
			UISprite spriteL = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			UILabel textL = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0) {
				if (Condi1)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg1;
			} else if (i == 1) {
				if (Condi2)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg2;
			} else if (i == 2) {
				if (Condi3)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg3;
			}
			else if (i == 3) {
				if (Condi4)
					spriteL.spriteName = TickSpriteName;
				else
					spriteL.spriteName = CrossSpriteName;
				textL.text = Msg4;
			}
		}
	}
}
