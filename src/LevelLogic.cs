/*
 * Runs the end-of-level flow for an achievement-based level. Start finds the current vehicle's
 * GameLogics and CarCollisionTester, then uses the achievement number to pick one of three track
 * layouts: it enables extra tracks, places the end point and ground, and sets the waypoint limit.
 * checkIfCompleted is called once the run ends. It asks checkAcheivement whether that
 * achievement's requirements were met, then shows either the completed menu or the incomplete
 * menu. On a miss, the OneMsgUI to fourMsgUI helpers fill a checklist of rows with tick or cross
 * sprites and requirement text.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LevelLogic : MonoBehaviour
{
	public GameObject completedMenu;

	public GameObject inCompleteMenu;

	/// <summary>
	/// Receives "You have earned 'name'" when the achievement is met, with the name read from
	/// Constants.Achievements.
	/// </summary>
	public UILabel completeText;

	public UILabel compliment;

	public UILabel inCompleteText;

	/// <summary>
	/// Set to true in Start and overwritten by checkIfCompleted with the result of
	/// checkAcheivement.
	/// </summary>
	public bool acheivementCompleted;

	/// <summary>
	/// Zero-based copy of Constants.currentAcheivementNumber, which is one-based. Start uses it to
	/// choose a layout tier and checkIfCompleted uses it to index Constants.Achievements.
	/// </summary>
	public int currentAcheivementNumber;

	/// <summary>
	/// Needs at least three entries, because checkIfCompleted picks an index from 0 to 2.
	/// </summary>
	public string[] compliments;

	public HUDValues hud;

	public CarCollisionTester collisionInfo;

	public GameLogics gameLogic;

	/// <summary>
	/// Start enables index 0 for the second tier, and indexes 0 and 1 for the third, so at least
	/// two entries are needed.
	/// </summary>
	public GameObject[] additionalTracks;

	/// <summary>
	/// Indexed by layout tier 0, 1 or 2. Start applies the value as the Y position of both the
	/// ground and the end point.
	/// </summary>
	public float[] groundYAddition;

	public GameObject ground;

	/// <summary>
	/// Indexed by layout tier like groundYAddition. The chosen value becomes gameLogic.maxWayPoint.
	/// </summary>
	public int[] wayPointAdditions;

	public GameObject endPoint;

	public UISprite WonBadge;

	public UISprite LostBadge;

	public GameObject EmptyMsg;

	/// <summary>
	/// Checklist rows shown when an achievement is missed. Each row must have direct children named
	/// "Sprite" and "Label" carrying a UISprite and a UILabel, and fourMsgUI and EmptyMsgUI reach
	/// index 3, so at least four rows are needed.
	/// </summary>
	public GameObject[] LostConditions;

	public string TickSpriteName;

	public string CrossSpriteName;

	/// <summary>
	/// Sets the default sprite names. Values serialized on the component in the scene replace these
	/// after construction.
	/// </summary>
	public LevelLogic()
	{
		this.TickSpriteName = "tick-box";
		this.CrossSpriteName = "cross-box";
	}

	public virtual void Start()
	{
		// Both components come from the scene object whose name equals
		// Constants.currentVehicleName, so that object must exist when Start runs.
		this.gameLogic = (GameLogics)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(GameLogics));
		this.collisionInfo = (CarCollisionTester)GameObject.Find(Constants.currentVehicleName).GetComponent(typeof(CarCollisionTester));
		this.acheivementCompleted = true;
		// Example: Constants.currentAcheivementNumber 7 gives index 6, which falls in the second
		// tier. The first extra track is enabled, groundYAddition[1] is used, and maxWayPoint
		// becomes wayPointAdditions[1].
		this.currentAcheivementNumber = Constants.currentAcheivementNumber - 1;
		// Default height for any index outside 0 to 25. In that case no track is enabled, the end
		// point is not moved and maxWayPoint is left unchanged.
		float y = this.groundYAddition[0];
		if (this.currentAcheivementNumber >= 0 && this.currentAcheivementNumber <= 4)
		{
			y = this.groundYAddition[0];
			// The first tier places the end point at x -13.1, while the two larger tiers place it
			// at x 0.
			this.endPoint.transform.position = new Vector3(-13.1f, y, 0);
			this.gameLogic.maxWayPoint = this.wayPointAdditions[0];
		}
		else if (this.currentAcheivementNumber >= 5 && this.currentAcheivementNumber <= 12)
		{
			this.additionalTracks[0].SetActive(true);
			y = this.groundYAddition[1];
			this.endPoint.transform.position = new Vector3(0, y, 0);
			this.gameLogic.maxWayPoint = this.wayPointAdditions[1];
		}
		else if (this.currentAcheivementNumber >= 13 && this.currentAcheivementNumber <= 25)
		{
			this.additionalTracks[0].SetActive(true);
			this.additionalTracks[1].SetActive(true);
			y = this.groundYAddition[2];
			this.endPoint.transform.position = new Vector3(0, y, 0);
			this.gameLogic.maxWayPoint = this.wayPointAdditions[2];
		}
		// Vector3 is a struct, so the position is copied, its Y changed, and the copy assigned
		// back. Only the ground's Y changes.
		Vector3 pos = this.ground.transform.position;
		pos.y = y;
		this.ground.transform.position = pos;
	}

	/// <summary>
	/// Needs Start to have run first, since it uses collisionInfo and hud through checkAcheivement
	/// and the achievement index. Whether the run passes or fails, exactly one of the two menus is
	/// activated.
	/// </summary>
	public virtual void checkIfCompleted()
	{
		this.acheivementCompleted = this.checkAcheivement();
		if (this.acheivementCompleted)
		{
			// With int arguments the upper bound is exclusive, so the index is 0, 1 or 2.
			this.compliment.text = this.compliments[UnityEngine.Random.RandomRange(0, 3)];
			this.completeText.text = "You have earned ";
			this.completeText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.completeText.text, " '"), Constants.Achievements[this.currentAcheivementNumber]), "'");
			// Both badges copy whatever sprite the HUD badge currently shows.
			this.WonBadge.spriteName = this.hud.badgeSprite.spriteName;
			this.completedMenu.SetActive(true);
			// The saved value is the highest one-based achievement number completed, and GetInt
			// returns 0 when the key is absent. It only ever rises: completing achievement 3 after
			// 5 is saved leaves 5.
			int savedCompletedAcheivement = PlayerPrefs.GetInt("AcheivementsCompleted");
			if (savedCompletedAcheivement < Constants.currentAcheivementNumber)
				PlayerPrefs.SetInt("AcheivementsCompleted", Constants.currentAcheivementNumber);
		}
		else
		{
			this.LostBadge.spriteName = this.hud.badgeSprite.spriteName;
			this.inCompleteMenu.SetActive(true);
		}
		// Sends the message by name to a scene object after either menu is shown, so that object
		// must be present in the scene.
		GameObject.Find("AdmobManager").SendMessage("ShowUnityAdOrInterestitial");
	}

	/// <summary>
	/// Maps each one-based achievement number from 3 to 25 to a set of requirements. These are no
	/// minor collisions (shown as "Full passengers power"), a minimum hud.life, a minimum hud.gem,
	/// or a specific vehicle name. Numbers 1 and 2, and any number not listed, always pass. On a
	/// failure it fills the checklist before returning false. Every condition is re-evaluated for
	/// display, so the rows show exactly which parts were met.
	/// </summary>
	public virtual bool checkAcheivement()
	{
		bool result;
		if (Constants.currentAcheivementNumber == 1)
		{
			result = true;
		}
		else if (Constants.currentAcheivementNumber == 2)
		{
			result = true;
		}
		else if (Constants.currentAcheivementNumber == 3)
		{
			// Only one requirement applies here, so the failing branch can always pass false and
			// show a cross.
			if (this.collisionInfo.minorColls == 0)
			{
				result = true;
			}
			else
			{
				this.OneMsgUI("Full passengers power", false);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 4)
		{
			if (this.hud.life >= 2)
			{
				result = true;
			}
			else
			{
				this.OneMsgUI("2x lives remaining", false);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 5)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.life >= 2)
			{
				result = true;
			}
			else
			{
				// Each condition is passed on its own, so a met requirement shows a tick even
				// though the achievement failed. Example: minorColls 0 and life 1 give a tick on
				// row 0 and a cross on row 1.
				this.TwoMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "2x Lives Remaining", this.hud.life >= 2);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 6)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.life >= 3)
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "3x Lives Remaining", this.hud.life >= 3);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 7)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.gem >= 120)
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "120 Gems in count", this.hud.gem >= 120);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 8)
		{
			if (this.hud.life >= 2 && this.hud.gem >= 140)
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("2x Lives Remaining", this.hud.life >= 2, "140 Gems in count", this.hud.gem >= 140);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 9)
		{
			if (this.hud.life >= 2 && this.hud.gem >= 160 && this.collisionInfo.minorColls == 0)
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("2x Lives Remaining", this.hud.life >= 2, "160 Gems in count", this.hud.gem >= 160, "Full passengers power", this.collisionInfo.minorColls == 0);
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 10)
		{
			// Vehicle requirements compare Constants.currentVehicleName exactly against the scene
			// object name. The label text shown in the checklist uses a different display name.
			if (this.collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Cart_Van")
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 11)
		{
			if (this.hud.life >= 2 && Constants.currentVehicleName == "Cart_Van")
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("2x Lives Remaining", this.hud.life >= 2, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 12)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.gem >= 160 && Constants.currentVehicleName == "Cart_Van")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "160 Gems in count", this.hud.gem >= 160, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 13)
		{
			if (this.hud.life >= 2 && this.hud.gem >= 180 && Constants.currentVehicleName == "Cart_Van")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("2x Lives Remaining", this.hud.life >= 2, "180 Gems in count", this.hud.gem >= 180, "Played with Rolling Trolley", Constants.currentVehicleName == "Cart_Van");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 14)
		{
			if (Constants.currentVehicleName == "Ambulance")
			{
				result = true;
			}
			else
			{
				this.OneMsgUI("Played with Ambulance", Constants.currentVehicleName == "Ambulance");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 15)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.gem >= 200 && Constants.currentVehicleName == "Ambulance")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "200 Gems in count", this.hud.gem >= 200, "Played with Ambulance", Constants.currentVehicleName == "Ambulance");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 16)
		{
			if (this.hud.life >= 2 && this.collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Convicted_Mover")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("2x Lives remaining", this.hud.life >= 2, "Full passengers power", this.collisionInfo.minorColls == 0, "Played with Convicted Mover", Constants.currentVehicleName == "Convicted_Mover");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 17)
		{
			if (this.hud.life >= 2 && this.hud.gem >= 250 && Constants.currentVehicleName == "Convicted_Mover")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("2x Lives remaining", this.hud.life >= 2, "250 Gems in count", this.hud.gem >= 250, "Played with Convicted Mover", Constants.currentVehicleName == "Convicted_Mover");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 18)
		{
			if (this.hud.life >= 2 && Constants.currentVehicleName == "Caterpillar")
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("2x Lives remaining", this.hud.life >= 2, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 19)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.gem >= 300 && Constants.currentVehicleName == "Caterpillar")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "300 Gems in count", this.hud.gem >= 300, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 20)
		{
			if (this.collisionInfo.minorColls == 0 && this.hud.life >= 3 && Constants.currentVehicleName == "Caterpillar")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("Full passengers power", this.collisionInfo.minorColls == 0, "3x Lives remaining", this.hud.life >= 3, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 21)
		{
			if (this.hud.gem >= 300 && this.hud.life >= 3 && Constants.currentVehicleName == "Caterpillar")
			{
				result = true;
			}
			else
			{
				this.ThreeMsgUI("300 Gems in count", this.hud.gem >= 300, "3x Lives remaining", this.hud.life >= 3, "Played with Grand Caterbolt", Constants.currentVehicleName == "Caterpillar");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 22)
		{
			if (this.hud.life >= 3 && Constants.currentVehicleName == "Peterbilt_379")
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("3x Lives remaining", this.hud.life >= 3, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 23)
		{
			// Achievements 23 and 25 check four requirements, so they use the four-row helper.
			if (this.hud.gem >= 350 && this.hud.life >= 2 && this.collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379")
			{
				result = true;
			}
			else
			{
				this.fourMsgUI("350 Gems in count", this.hud.gem >= 350, "2x Lives remaining", this.hud.life >= 2, "Full passengers power", this.collisionInfo.minorColls == 0, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 24)
		{
			if (this.hud.gem >= 500 && Constants.currentVehicleName == "Peterbilt_379")
			{
				result = true;
			}
			else
			{
				this.TwoMsgUI("500 Gems in count", this.hud.gem >= 500, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				result = false;
			}
		}
		else if (Constants.currentAcheivementNumber == 25)
		{
			if (this.hud.gem >= 400 && this.hud.life >= 3 && this.collisionInfo.minorColls == 0 && Constants.currentVehicleName == "Peterbilt_379")
			{
				result = true;
			}
			else
			{
				this.fourMsgUI("400 Gems in count", this.hud.gem >= 400, "3x Lives remaining", this.hud.life >= 3, "Full passengers power", this.collisionInfo.minorColls == 0, "Played with Peter Rooster", Constants.currentVehicleName == "Peterbilt_379");
				result = false;
			}
		}
		else
		{
			// Numbers 1 and 2 and anything outside 3 to 25 all pass without touching the
			// checklist.
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Hides all four checklist rows and shows the empty-message object instead. It is the opposite
	/// of the row helpers, which each hide EmptyMsg.
	/// </summary>
	public virtual void EmptyMsgUI()
	{
		for (int i = 0; i < 4; i++)
		{
			this.LostConditions[i].SetActive(false);
		}
		this.EmptyMsg.SetActive(true);
	}

	/// <summary>
	/// Fills only row 0. Rows 1 to 3 keep whatever active state and content they already had.
	/// </summary>
	public virtual void OneMsgUI(string Msg, bool Condi1)
	{
		this.EmptyMsg.SetActive(false);
		this.LostConditions[0].SetActive(true);
		// Looks up direct children by name, so the hierarchy must contain exactly "Sprite" and
		// "Label" for the component lookups below to succeed.
		var spriteChild = this.LostConditions[0].transform.FindChild("Sprite");
		var labelChild = this.LostConditions[0].transform.FindChild("Label");
		var compS = (UISprite)spriteChild.GetComponent(typeof(UISprite));
		var compT = (UILabel)labelChild.GetComponent(typeof(UILabel));
		if (Condi1)
			compS.spriteName = this.TickSpriteName;
		else
			compS.spriteName = this.CrossSpriteName;
		compT.text = Msg;
	}

	public virtual void TwoMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2)
	{
		this.EmptyMsg.SetActive(false);
		// The loop index chooses which message and condition pair goes into each row, so row i
		// always shows the (i+1)th pair. Rows 2 and 3 are left untouched.
		for (int i = 0; i < 2; i++)
		{
			this.LostConditions[i].SetActive(true);
			var spriteChild = this.LostConditions[i].transform.FindChild("Sprite");
			var labelChild = this.LostConditions[i].transform.FindChild("Label");
			var compS = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			var compT = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0)
			{
				if (Condi1)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg1;
			}
			else if (i == 1)
			{
				if (Condi2)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg2;
			}
		}
	}

	public virtual void ThreeMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2, string Msg3, bool Condi3)
	{
		this.EmptyMsg.SetActive(false);
		// Same row filling as TwoMsgUI, extended to rows 0 to 2. Row 3 is left untouched.
		for (int i = 0; i < 3; i++)
		{
			this.LostConditions[i].SetActive(true);
			var spriteChild = this.LostConditions[i].transform.FindChild("Sprite");
			var labelChild = this.LostConditions[i].transform.FindChild("Label");
			var compS = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			var compT = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0)
			{
				if (Condi1)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg1;
			}
			else if (i == 1)
			{
				if (Condi2)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg2;
			}
			else if (i == 2)
			{
				if (Condi3)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg3;
			}
		}
	}

	public virtual void fourMsgUI(string Msg1, bool Condi1, string Msg2, bool Condi2, string Msg3, bool Condi3, string Msg4, bool Condi4)
	{
		this.EmptyMsg.SetActive(false);
		// Uses all four rows, so LostConditions must hold at least four entries.
		for (int i = 0; i < 4; i++)
		{
			this.LostConditions[i].SetActive(true);
			var spriteChild = this.LostConditions[i].transform.FindChild("Sprite");
			var labelChild = this.LostConditions[i].transform.FindChild("Label");
			var compS = (UISprite)spriteChild.GetComponent(typeof(UISprite));
			var compT = (UILabel)labelChild.GetComponent(typeof(UILabel));
			if (i == 0)
			{
				if (Condi1)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg1;
			}
			else if (i == 1)
			{
				if (Condi2)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg2;
			}
			else if (i == 2)
			{
				if (Condi3)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg3;
			}
			else if (i == 3)
			{
				if (Condi4)
					compS.spriteName = this.TickSpriteName;
				else
					compS.spriteName = this.CrossSpriteName;
				compT.text = Msg4;
			}
		}
	}

	public virtual void Main()
	{
	}
}
