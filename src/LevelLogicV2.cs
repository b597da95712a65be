/*
 * Decides at the end of a run whether the current achievement's conditions were met, then shows
 * either the won panel or the lost panel. Start finds the vehicle's GameLogics and
 * CarCollisionTester by Constants.currentVehicleName, sets the waypoint limit and switches the
 * ground and patch objects for the achievement's band. It must run before checkIfCompleted, which
 * needs those references. checkIfCompleted calls checkAcheivement, which tests hud lives, hud
 * gems, minor collisions and the vehicle name against per-achievement thresholds. On failure it
 * fills the lost panel's condition rows through the message helpers; a win may raise the progress
 * saved in PlayerPrefs.
 */
using UnityEngine;
[System.Serializable]
public class LevelLogicV2 : MonoBehaviour {
		public GameObject completedMenu;
		public GameObject inCompleteMenu;
	
		public UILabel completeText;
		public UILabel compliment;
		public UILabel inCompleteText;
		/// <summary>
		/// Set to true in Start and overwritten by each checkIfCompleted with the result of
		/// checkAcheivement.
		/// </summary>
		public bool acheivementCompleted;
		/// <summary>
		/// Zero-based copy of Constants.currentAcheivementNumber minus one, so achievement 1 maps
		/// to 0. Start uses it to pick the ground band, and checkIfCompleted uses it to index
		/// Constants.Achievements.
		/// </summary>
		public int currentAcheivementNumber;
		/// <summary>
		/// checkIfCompleted only picks indices 0 to 2, so this needs at least three entries and any
		/// entries beyond those are never shown.
		/// </summary>
		public string[] compliments;
		public HUDValues hud;
		public CarCollisionTester collisionInfo;
		public GameLogics gameLogic;
		/* Achieve Ground Displays */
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
		/// Start reads indices 0, 1 and 3, so the array must hold at least four entries for the
		/// third band to work.
		/// </summary>
		public int[] wayPointAdditions;
	
		/// <summary>
		/// Both badges take their sprite name from hud.badgeSprite at the moment the result is
		/// shown.
		/// </summary>
		public UISprite WonBadge;
		public UISprite LostBadge;
	
		/* ------Msgs------ */
		public GameObject EmptyMsg;
		/// <summary>
		/// Each row needs direct children named "Sprite" (with a UISprite) and "Label" (with a
		/// UILabel). fourMsgUI uses rows 0 to 3, so the array needs at least four rows.
		/// </summary>
		public GameObject[] LostConditions;
		/// <summary>
		/// Rows whose condition was met get the tick sprite; unmet rows get the cross sprite.
		/// </summary>
		public string TickSpriteName = "tick-box";
		public string CrossSpriteName = "cross-box";
		// Use this for initialization
	    public virtual void Start () {

			/* intial references are set here because below this point all references may not be filled up */
			gameLogic = (GameLogics)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(GameLogics));
			// Both components come from the same GameObject, found by the current vehicle's name,
			// so an object with exactly that name must exist in the scene when Start runs.
			collisionInfo = (CarCollisionTester)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(CarCollisionTester));
			

			// Starts as true before any check has run; only checkIfCompleted changes it.
			acheivementCompleted = true;
			// Example: Constants value 6 gives index 5, which falls in the second band below.
			currentAcheivementNumber = Constants.currentAcheivementNumber - 1;
			/* Setting maxwaypoint */
			if(currentAcheivementNumber >= 0 && currentAcheivementNumber <= 4) {
					// First band, achievements 1 to 5 (index 0 to 4): Ground3 and Patch3 are shown
					// and the other grounds and patches are hidden.
					gameLogic.maxWayPoint = wayPointAdditions[0];
					/*===Achieve Ground Display ===*/
					Ground2.SetActive(false);
					Ground3.SetActive(true);
					Patch3.SetActive(true);
					Ground4.SetActive(false);
					Patch4.SetActive(false);	
					Ground5.SetActive(false);
					Patch5.SetActive(false);	
					Ground6.SetActive(false);
					Patch6.SetActive(false);
			}
			else if(currentAcheivementNumber >= 5 && currentAcheivementNumber <= 10) {
					// Second band, achievements 6 to 11 (index 5 to 10): Ground4 is shown with
					// Patch3 and Patch4.
					gameLogic.maxWayPoint = wayPointAdditions[1];
					/*===Achieve Ground Display ===*/
					Ground2.SetActive(false);
					Ground3.SetActive(false);
					Patch3.SetActive(true);
					Ground4.SetActive(true);
					Patch4.SetActive(true);
					Ground5.SetActive(false);
					Patch5.SetActive(false);	
					Ground6.SetActive(false);
					Patch6.SetActive(false);
			}
			else if(currentAcheivementNumber >= 11 && currentAcheivementNumber <= 25) {
					// Third band, achievements 12 to 26 (index 11 to 25): uses
					// wayPointAdditions[3] and shows Ground6 with Patch3 through Patch6. An index
					// outside 0 to 25, such as from a Constants value of 0, leaves maxWayPoint and
					// every ground object as the scene set them.
					gameLogic.maxWayPoint = wayPointAdditions[3];
					/*===Achieve Ground Display ===*/
					Ground2.SetActive(false);
					Ground3.SetActive(false);
					Patch3.SetActive(true);
					Ground4.SetActive(false);
					Patch4.SetActive(true);
					Ground5.SetActive(false);
					Patch5.SetActive(true);	
					Ground6.SetActive(true);
					Patch6.SetActive(true);
			}

	}

	    /// <summary>
	    /// Shows exactly one of the two menus per call. It depends on Start having filled
	    /// collisionInfo and on hud being assigned, because checkAcheivement reads both.
	    /// </summary>
	    public virtual void  checkIfCompleted () {

			acheivementCompleted = checkAcheivement();
			if(acheivementCompleted) {
				// The integer overload excludes the upper bound, so only compliments 0, 1 or 2 can
				// appear.
				compliment.text = compliments[Random.RandomRange(0, 3)];
				completeText.text = "You have earned ";
				// Uses the zero-based index; for example, achievement 3 shows
				// Constants.Achievements[2].
				completeText.text += " '"+Constants.Achievements[currentAcheivementNumber]+"'"; 
				/* badge display */
				 WonBadge.spriteName = hud.badgeSprite.spriteName;
				 completedMenu.SetActive(true);
				/* writing current achievement number only if it is greater than previous*/
				int previousUAcheivementNumber = PlayerPrefs.GetInt("AcheivementsCompleted");
				// Keeps the highest one-based number reached. For example, with 7 stored,
				// completing achievement 4 leaves 7 in place.
				if(previousUAcheivementNumber < Constants.currentAcheivementNumber)
					PlayerPrefs.SetInt("AcheivementsCompleted", Constants.currentAcheivementNumber);
			}
			else {
				/* badge display */
				 LostBadge.spriteName = hud.badgeSprite.spriteName;
				// The condition rows on this panel were already filled by checkAcheivement before
				// the panel is activated.
				inCompleteMenu.SetActive(true);
			}
	}

		/// <summary>
		/// Branches on the one-based Constants.currentAcheivementNumber and requires every
		/// condition in its branch to hold. When a branch fails, it fills one lost-panel row per
		/// condition with a tick or a cross, so the player sees which conditions passed.
		/// Achievements 1 and 2 pass with no conditions and fill no rows.
		/// </summary>
		public virtual bool checkAcheivement () {
			bool retValue = false;
			if(Constants.currentAcheivementNumber == 1) {
				retValue = true;
			}
			else if(Constants.currentAcheivementNumber == 2) {
					retValue = true;
			}
			else if(Constants.currentAcheivementNumber == 3) {
					// The row labelled "Full passengers power" stands for zero minor collisions
					// throughout this method.
					if(collisionInfo.minorColls == 0) {
						retValue = true; 
					}
					else { 
						// A literal false is passed because this branch is reached only when
						// minorColls is not zero.
						OneMsgUI("Full passengers power", false);
						retValue = false;
					}
			}
			else if(Constants.currentAcheivementNumber == 4) {
					// The comparison is >=, so exactly two lives passes; the same holds for every
					// life and gem threshold below.
					if(hud.life >= 2) { 
						retValue = true;
					}
					else { 
						OneMsgUI("2x lives remaining", false);
						retValue = false;
					}
			}
			else if(Constants.currentAcheivementNumber == 5) {
					if(collisionInfo.minorColls == 0 && hud.life >= 2) { 
						retValue=  true;
					}
					else { 
						// Each row gets its own condition re-evaluated. Example: with minorColls 0
						// and life 1, row 0 gets a tick, row 1 gets a cross, and the method
						// returns false.
						TwoMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "2x Lives Remaining" , (hud.life >= 2)	);
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 6) {
					if(collisionInfo.minorColls == 0 && hud.life >= 3) { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "3x Lives Remaining" , (hud.life >= 3));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 7) {
					if(collisionInfo.minorColls == 0 && hud.gem >= 120) { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "120 Gems in count" , (hud.gem >= 120));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 8) {
					if(hud.life >= 2 && hud.gem >= 140) { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("2x Lives Remaining" , (hud.life >= 2),"140 Gems in count" , (hud.gem >= 140));
						retValue=  false;
					}
			}		
			else if(Constants.currentAcheivementNumber == 9) {
					if( hud.life >= 2 && hud.gem >= 160 && collisionInfo.minorColls == 0) { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("2x Lives Remaining" , (hud.life >= 2),"160 Gems in count" , (hud.gem >= 160) , "Full passengers power" , (collisionInfo.minorColls == 0));
						retValue=  false;
					}
			}		
	
			else if(Constants.currentAcheivementNumber == 10) {
					// The vehicle check is an exact, case-sensitive string match on the object
					// name, while the row label shows a different display name.
					if(collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Cart_Van") { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "Played with Rolling Trolley" , (Constants.currentVehicleName == "Cart_Van")	);
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 11) {
					if(hud.life >= 2 && Constants.currentVehicleName == "Cart_Van") { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("2x Lives Remaining" , (hud.life >= 2) ,"Played with Rolling Trolley" , (Constants.currentVehicleName == "Cart_Van"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 12) {
					if(collisionInfo.minorColls == 0 && hud.gem >= 160 && Constants.currentVehicleName == "Cart_Van") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "160 Gems in count" , (hud.gem >= 160) , "Played with Rolling Trolley" , (Constants.currentVehicleName == "Cart_Van"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 13) {
					if(hud.life >= 2 && hud.gem >= 180 && Constants.currentVehicleName == "Cart_Van") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("2x Lives Remaining" , (hud.life >= 2) , "180 Gems in count" , (hud.gem >= 180) , "Played with Rolling Trolley" , (Constants.currentVehicleName == "Cart_Van"));
						retValue=  false;
					}
			}
			
			
			else if(Constants.currentAcheivementNumber == 14) {
					if(Constants.currentVehicleName == "Ambulance") { 
						retValue=  true;
					}
					else { 
						// Passes the evaluated comparison, which is false whenever this branch is
						// reached.
						OneMsgUI("Played with Ambulance", (Constants.currentVehicleName == "Ambulance"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 15) {
					if(collisionInfo.minorColls == 0 && hud.gem >= 200 && Constants.currentVehicleName == "Ambulance") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("Full passengers power", (collisionInfo.minorColls == 0) , "200 Gems in count" , (hud.gem >= 200) , "Played with Ambulance" , (Constants.currentVehicleName == "Ambulance"));
						retValue=  false;
					}
			}
	
			else if(Constants.currentAcheivementNumber == 16) {
					if(hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Convicted_Mover") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("2x Lives remaining" , (hud.life >= 2) , "Full passengers power" , (collisionInfo.minorColls == 0) , "Played with Convicted Mover" , (Constants.currentVehicleName == "Convicted_Mover"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 17) {
					if(hud.life >= 2 && hud.gem >= 250 && Constants.currentVehicleName == "Convicted_Mover") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("2x Lives remaining" , (hud.life >= 2) , "250 Gems in count" , (hud.gem >= 250) , "Played with Convicted Mover" , (Constants.currentVehicleName == "Convicted_Mover"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 18) {
					if(hud.life >= 2 && Constants.currentVehicleName == "Caterpillar") { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("2x Lives remaining"	, (hud.life >= 2) ,	"Played with Grand Caterbolt" , (Constants.currentVehicleName == "Caterpillar"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 19) {
					if(collisionInfo.minorColls == 0 && hud.gem >= 300 && Constants.currentVehicleName == "Caterpillar") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("Full passengers power" , (collisionInfo.minorColls == 0) , "300 Gems in count" , (hud.gem >= 300) , "Played with Grand Caterbolt" , (Constants.currentVehicleName == "Caterpillar"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 20) {
					if(collisionInfo.minorColls == 0 && hud.life >= 3 && Constants.currentVehicleName == "Caterpillar") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("Full passengers power" , (collisionInfo.minorColls == 0) , "3x Lives remaining" , (hud.life >= 3) , "Played with Grand Caterbolt" , (Constants.currentVehicleName == "Caterpillar"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 21) {
					if(hud.gem >= 300 && hud.life >= 3 && Constants.currentVehicleName == "Caterpillar") { 
						retValue=  true;
					}
					else { 
						ThreeMsgUI("300 Gems in count" , (hud.gem >= 300) , "3x Lives remaining" , (hud.life >= 3) , "Played with Grand Caterbolt" , (Constants.currentVehicleName == "Caterpillar"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 22) {
					if(hud.life >= 3 && Constants.currentVehicleName == "Peterbilt_379") { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("3x Lives remaining"	, (hud.life >= 3) ,	"Played with Peter Rooster" , (Constants.currentVehicleName == "Peterbilt_379"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 23) {
					if(hud.gem >= 350 && hud.life >= 2 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379") { 
						retValue=  true;
					}
					else { 
						// Four conditions here need four LostConditions rows through fourMsgUI.
						fourMsgUI("350 Gems in count" , (hud.gem >= 350) ,	"2x Lives remaining"	, (hud.life >= 2), "Full passengers power" , (collisionInfo.minorColls == 0) , "Played with Peter Rooster" , (Constants.currentVehicleName == "Peterbilt_379"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 24) {
					if(hud.gem >= 500 && Constants.currentVehicleName == "Peterbilt_379") { 
						retValue=  true;
					}
					else { 
						TwoMsgUI("500 Gems in count"	, (hud.gem >= 500) ,	"Played with Peter Rooster" , (Constants.currentVehicleName == "Peterbilt_379"));
						retValue=  false;
					}
			}
			else if(Constants.currentAcheivementNumber == 25) {
					if(hud.gem >= 400 && hud.life >= 3 && collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379") { 
						retValue=  true;
					}
					else { 
						fourMsgUI("400 Gems in count" , (hud.gem >= 400) ,	"3x Lives remaining"	, (hud.life >= 3), "Full passengers power" , (collisionInfo.minorColls == 0) , "Played with Peter Rooster" , (Constants.currentVehicleName == "Peterbilt_379"));
						retValue=  false;
					}
			}
			else {
				// Any number outside 1 to 25, including 26 even though Start gives it a ground
				// band, counts as complete.
				retValue = true;
			}
			return retValue;
		}
	
	/// <summary>
	/// Fills only row 0. Rows 1 to 3 keep whatever active state they already had.
	/// </summary>
	public virtual void  OneMsgUI (string Msg ,bool Condi1) {
		EmptyMsg.SetActive(false);
		
		/* msg 1 */
		LostConditions[0].SetActive(true);
		// FindChild searches only direct children by name, so a missing "Sprite" or "Label" child
		// leaves this Transform null and the GetComponent call below fails.
		Transform SpriteChild = LostConditions[0].transform.FindChild("Sprite");
		Transform LabelChild = LostConditions[0].transform.FindChild("Label");
		UISprite MsgSprite = (UISprite)SpriteChild.GetComponent(typeof(UISprite));
		UILabel MsgLabel = (UILabel)LabelChild.GetComponent(typeof(UILabel));
		// The condition flag alone chooses between the tick and cross sprite names set on this
		// component.
		if(Condi1)
			MsgSprite.spriteName = TickSpriteName;
		else 	MsgSprite.spriteName = CrossSpriteName;
		MsgLabel.text = Msg;
	}
	
	/// <summary>
	/// Fills rows 0 and 1; the loop index chooses which message and flag pair each row receives.
	/// </summary>
	public virtual void  TwoMsgUI (string Msg1 ,bool Condi1,string Msg2 ,bool Condi2) {
		EmptyMsg.SetActive(false);
		for(int i = 0; i<2; i++) {
			LostConditions[i].SetActive(true);
			Transform SpriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform LabelChild = LostConditions[i].transform.FindChild("Label");
			UISprite MsgSprite = (UISprite)SpriteChild.GetComponent(typeof(UISprite));
			UILabel MsgLabel = (UILabel)LabelChild.GetComponent(typeof(UILabel));
			if(i == 0) {
				if(Condi1)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg1;
			} 
			else if(i == 1) {
				if(Condi2)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg2;
			}
		}
	}
	
	/// <summary>
	/// Same row-filling as TwoMsgUI, extended to rows 0 to 2.
	/// </summary>
	public virtual void  ThreeMsgUI (string Msg1 ,bool Condi1,string Msg2 ,bool Condi2,string Msg3 ,bool Condi3) {
		EmptyMsg.SetActive(false);
		for(int i = 0; i<3; i++) {
			LostConditions[i].SetActive(true);
			Transform SpriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform LabelChild = LostConditions[i].transform.FindChild("Label");
			UISprite MsgSprite = (UISprite)SpriteChild.GetComponent(typeof(UISprite));
			UILabel MsgLabel = (UILabel)LabelChild.GetComponent(typeof(UILabel));
			if(i == 0) {
				if(Condi1)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg1;
			} 
			else if(i == 1) {
				if(Condi2)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg2;
			}
			else if(i == 2) {
				if(Condi3)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg3;
			}
		}
	}
	
	/// <summary>
	/// Fills rows 0 to 3, so LostConditions with fewer than four entries throws an index error on
	/// the missing row.
	/// </summary>
	public virtual void  fourMsgUI (string Msg1 ,bool Condi1,string Msg2 ,bool Condi2,string Msg3 ,bool Condi3,string Msg4 ,bool Condi4) {
		EmptyMsg.SetActive(false);
		for(int i = 0; i<4; i++) {
			LostConditions[i].SetActive(true);
			Transform SpriteChild = LostConditions[i].transform.FindChild("Sprite");
			Transform LabelChild = LostConditions[i].transform.FindChild("Label");
			UISprite MsgSprite = (UISprite)SpriteChild.GetComponent(typeof(UISprite));
			UILabel MsgLabel = (UILabel)LabelChild.GetComponent(typeof(UILabel));
			if(i == 0) {
				if(Condi1)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg1;
			} 
			else if(i == 1) {
				if(Condi2)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg2;
			}
			else if(i == 2) {
				if(Condi3)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg3;
			}
			else if(i == 3) {
				if(Condi4)
					MsgSprite.spriteName = TickSpriteName;
				else 	MsgSprite.spriteName = CrossSpriteName;
				MsgLabel.text = Msg4;
			}
		}
	}
	}
