/*
 * Runs the game's front-end menu. At startup it restores saved settings, progress and unlock flags
 * from PlayerPrefs. It switches NGUI panels on button clicks and on the Escape key, and it runs a
 * six-slot vehicle carousel that Update redraws every frame from selectedCar. Play goes from the
 * main menu to the vehicle selector, then the track selector, the mission list and an Easy/Hard
 * popup, after which StartGame loads the scene picked by Constants.CurrentTrackName; Escape walks
 * most of that chain backwards. Gems live in the PlayerPrefs key GEMS and are spent by carUnlock
 * and the two track purchases, each of which opens the store when the balance is too low.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour {
    /// <summary>
    /// Panels switched by the navigation methods below; Update's Escape handler tests several of
    /// them in a fixed order to decide which one to close.
    /// </summary>
    public GameObject mainMenu;
    public GameObject settingMenu;
    public GameObject exitMenu;
    public GameObject loadingContent;
    public GameObject helpMenu;
    public GameObject storeMenu;
    public GameObject modeChooser;
    /// <summary>
    /// Every menu button guarded by this flag acts only while it is false; Start, Exit and dontExit
    /// set it back to false.
    /// </summary>
    public bool isBackPress = false;
    public GameObject TwitterManager;
    public GameObject FBManager;
    public GameObject tiltBtn;
    public GameObject touchBtn;
    public GameObject InAppManager;
    public GameObject PlayServiceMang;
    /// <summary>
    /// acheivemntSelector is the mission list that TrackSelectorNext opens and BackFromMission
    /// closes.
    /// </summary>
    public GameObject acheivemntSelector, carSelector;
    /// <summary>
    /// Carousel entries. The branches in Update address indexes 0 to 5 directly while swipes wrap
    /// at cars.Length, so six entries keep both in step; carsUnlocked and prices are indexed by the
    /// same number.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// Start fills indexes 1 to 5 from one PlayerPrefs flag each; index 0 keeps the value set on
    /// the component.
    /// </summary>
    public bool[] carsUnlocked;
    public GameObject lockImage;
    public UILabel priceLabel;
    /// <summary>
    /// Gem cost for each car index; swipes show it in priceLabel and carUnlock charges it.
    /// </summary>
    public int[] prices;
    public UIButton nextCarSelectionBtn;
    public GameObject nextCarButton, previousCarButton;
    public GameObject gameSelector;
    public GameObject LevelSelectPopup;
    public UILabel gemCountLabel;
    /// <summary>
    /// Index of the car in the centre of the carousel, 0 to 5. OnEnable sets it from
    /// Constants.currentVehicleName, and carSelectorNext and StartGame turn it back into a name
    /// with the same table.
    /// </summary>
    public int selectedCar;
    /// <summary>
    /// Shows the current mission as "n of 25" and is rewritten every frame by Update.
    /// </summary>
    public UILabel currentLevelLabel;
    public GameObject RateUsAndroid;
    public GameObject AdMobMang;
    public UIButton nextButton;

#region Async Load
    /// <summary>
    /// StartGame, RescueOnClick and EndlessOnClick set this; while it is non-null, Update copies
    /// its progress into loadingBar each frame.
    /// </summary>
    public AsyncOperation async;
    public UISlider loadingBar;
#endregion
public bool storeFromGarage;

#region Distance Unit
    public GameObject KmBtn,MilesBtn;
#endregion

#region InAppPurchase
    public GameObject removeAdPopup, StarterInAppPopup, SuperInAppPopup, MegaInAppPopup,SuperMegaInAppPopup,JumboInAppPopup,
        TwitterInAppPopup, FBInAppPopup;

#endregion

#region TrackSelectorUI

    /// <summary>
    /// Scroll view whose panel clip offset and position SetScrollPosition sets, so the current
    /// mission row is in view when the list opens.
    /// </summary>
    public GameObject LevelSelectorScrollView;

    public GameObject TrackSelectorUI;

    // Decayed Hill
    public GameObject DecayedHillLocked;
    /// <summary>
    /// Each buyable track has a locked and an unlocked object, and exactly one of each pair is
    /// shown. Start chooses from PlayerPrefs and the purchase methods swap the pair at once.
    /// </summary>
    public GameObject DecayedHillUnlocked;
    public GameObject WhiteHillLocked;
    public GameObject WhiteHillUnlocked;

    /// <summary>
    /// Gem balance on the track selector. Update keeps it equal to gemCountLabel while the vehicle
    /// selector is open, and a track purchase sets it directly.
    /// </summary>
    public UILabel GemsCountTrackLabel;

    /// <summary>
    /// PlayerPrefs keys for the two buyable tracks. A stored 1 means bought, and 0 is written on
    /// first run.
    /// </summary>
    public string KEY_DECAYED_Hill = "IsDecayedHillLocked";
    public string KEY_WHITE_HILL = "IsWhiteHillLocked";

#endregion

    /// <summary>
    /// Swipe tracking is shared by all touches: the last touch to begin sets the start time and
    /// position that every ending touch is measured against.
    /// </summary>
    private float fingerStartTime;
    private Vector2 fingerStartPos = Vector2.zero;
    private bool isSwipe;
    /// <summary>
    /// A swipe must cover more than 50 pixels and end in under 0.5 seconds; both tests are strict.
    /// </summary>
    private float minSwipeDist = 50f;
    private float maxSwipeTime = 0.5f;

    void Awake()
    {
         // Restores the time scale in case the previous scene left it at 0. The carousel's Lerp
         // steps use Time.deltaTime, which stays 0 under a zero time scale and would freeze the
         // animation.
         Time.timeScale = 1;
        //settings
        if (PlayerPrefs.HasKey("SOUND"))
            Constants.soundVolume = PlayerPrefs.GetFloat("SOUND");
        else
        {
            // First run: 0.5 is stored so later launches take the first branch, and the same
            // default goes into Constants for this session.
            PlayerPrefs.SetFloat("SOUND", 0.5f);
            Constants.soundVolume = 0.5f;
        }

        // Music follows the same read-or-create pattern as sound, with the same 0.5 default.
        if (PlayerPrefs.HasKey("MUSIC"))
            Constants.musicVolume = PlayerPrefs.GetFloat("MUSIC");
        else
        {
            PlayerPrefs.SetFloat("MUSIC", 0.5f);
            Constants.musicVolume = 0.5f;
        }
    }

    /// <summary>
    /// Restores progress in order: mission count, scroll position, gem balance, car flags, track
    /// flags and a pending jump to the missions. Each missing key is written with a 0 default, so
    /// later reads find a stored value.
    /// </summary>
    void Start()
    {
        isBackPress = false;
        Screen.fullScreen = true;
        if(PlayerPrefs.HasKey("AcheivementsCompleted"))
            Constants.acheivementsCompleted = PlayerPrefs.GetInt("AcheivementsCompleted");
        else
        {
            Constants.acheivementsCompleted = 0;
            PlayerPrefs.SetInt("AcheivementsCompleted", Constants.acheivementsCompleted);
        }
        // The next mission is one past the number completed; for example, 7 completed gives
        // mission 8.
        Constants.currentAcheivementNumber = Constants.acheivementsCompleted + 1;
        // Once all 25 are done, the count is held at 25 and the list starts again at mission 1.
        if(Constants.acheivementsCompleted >= 25)
        {
            Constants.acheivementsCompleted = 25;
            Constants.currentAcheivementNumber = 1;
        }

        // Must run after the two steps above, because the scroll position is computed from
        // currentAcheivementNumber.
        SetScrollPosition();

        // Creates the balance at 0 on first run; an existing balance is never touched here.
        if(!PlayerPrefs.HasKey("GEMS"))
            PlayerPrefs.SetInt("GEMS", 0);

        // val is reused for every flag. For cars, any nonzero stored value counts as unlocked.
        int val;
        // The key-to-index pairs in this block are CONVICTED 3, CARTVAN 1, AMBULANCE 2, GRAND 4
        // and PETER 5. They must match the keys carUnlock writes for the same index, or a bought
        // car would load as locked.
        if(PlayerPrefs.HasKey("CONVICTEDUNLOCKED"))
            val = PlayerPrefs.GetInt("CONVICTEDUNLOCKED");
        else
        {
            val = 0;
            PlayerPrefs.SetInt("CONVICTEDUNLOCKED",0);
        }
        if (val == 0)
            carsUnlocked[3] = false;
        else
            carsUnlocked[3] = true;

        if (PlayerPrefs.HasKey("CARTVANUNLOCKED"))
            val = PlayerPrefs.GetInt("CARTVANUNLOCKED");
        else
        {
            val = 0;
            PlayerPrefs.SetInt("CARTVANUNLOCKED", 0);
        }
        if (val == 0)
            carsUnlocked[1] = false;
        else
            carsUnlocked[1] = true;

        if (PlayerPrefs.HasKey("AMBULANCEUNLOCKED"))
            val = PlayerPrefs.GetInt("AMBULANCEUNLOCKED");
        else
        {
            val = 0;
            PlayerPrefs.SetInt("AMBULANCEUNLOCKED", 0);
        }
        if (val == 0)
            carsUnlocked[2] = false;
        else
            carsUnlocked[2] = true;

        if (PlayerPrefs.HasKey("GRANDUNLOCKED"))
            val = PlayerPrefs.GetInt("GRANDUNLOCKED");
        else
        {
            val = 0;
            PlayerPrefs.SetInt("GRANDUNLOCKED", 0);
        }
        if (val == 0)
            carsUnlocked[4] = false;
        else
            carsUnlocked[4] = true;
        
        if (PlayerPrefs.HasKey("PETERUNLOCKED"))
            val = PlayerPrefs.GetInt("PETERUNLOCKED");
        else
        {
            val = 0;
            PlayerPrefs.SetInt("PETERUNLOCKED", 0);
        }
        if (val == 0)
            carsUnlocked[5] = false;
        else
            carsUnlocked[5] = true;

        // For tracks, only a stored 1 shows the unlocked object; 0 or any other value shows the
        // locked one.
        if (PlayerPrefs.HasKey(KEY_DECAYED_Hill))
            val = PlayerPrefs.GetInt(KEY_DECAYED_Hill);
        else
        {
            val = 0;
            PlayerPrefs.SetInt(KEY_DECAYED_Hill, 0);
        }
        if (val == 1)
        {
            DecayedHillLocked.SetActive(false);
            DecayedHillUnlocked.SetActive(true);
        }
        else
        {
            DecayedHillLocked.SetActive(true);
            DecayedHillUnlocked.SetActive(false);
        }

        if (PlayerPrefs.HasKey(KEY_WHITE_HILL))
            val = PlayerPrefs.GetInt(KEY_WHITE_HILL);
        else
        {
            val = 0;
            PlayerPrefs.SetInt(KEY_WHITE_HILL, 0);
        }
        if (val == 1)
        {
            WhiteHillLocked.SetActive(false);
            WhiteHillUnlocked.SetActive(true);
        }
        else
        {
            WhiteHillLocked.SetActive(true);
            WhiteHillUnlocked.SetActive(false);
        }

        // Another scene can ask to return straight to the mission list. The flag is cleared so the
        // jump happens only on this load, and the main menu is hidden so the two do not overlap.
        if (Constants.moveToMissions)
        {
            acheivemntSelector.SetActive(true);
            mainMenu.SetActive(false);
            Constants.moveToMissions = false;
        }
        // Set here because Update refreshes this label only while the vehicle selector is open.
        GemsCountTrackLabel.text = PlayerPrefs.GetInt("GEMS") + "";
    }

    /// <summary>
    /// Each mission row is taken as 130 units tall, so mission n scrolls by (n-1)*130 units; for
    /// example, mission 8 gives 910 and mission 1 gives 0. The panel's local position and its clip
    /// offset move by opposite amounts, which keeps the clipped window in place while the list
    /// content shifts under it.
    /// </summary>
    public void SetScrollPosition()
    {
        // Above mission 22 the scroll is fixed at 3075 and grows no further; mission 22 itself
        // gives 21*130 = 2730.
        if (Constants.currentAcheivementNumber > 22)
        {
            LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, - 3075);
            LevelSelectorScrollView.transform.localPosition = new Vector3(LevelSelectorScrollView.transform.position.x,
                                                                      3075, LevelSelectorScrollView.transform.position.z);
        }
        else
        {
            LevelSelectorScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -(Constants.currentAcheivementNumber - 1) * 130);
            LevelSelectorScrollView.transform.localPosition = new Vector3(LevelSelectorScrollView.transform.position.x,
                                                                      (Constants.currentAcheivementNumber - 1) * 130, LevelSelectorScrollView.transform.position.z);
        }
    }

    /// <summary>
    /// Runs each time this object is enabled, and before Start on the first load. It syncs the two
    /// toggle pairs and selectedCar with saved state. In each pair, the button that is visible
    /// names the mode currently in effect.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("INPUT"))
        {
            // Only the exact string "Touch" selects touch; a missing key or any other value shows
            // the tilt button.
            if (PlayerPrefs.GetString("INPUT") == "Touch")
            {
                tiltBtn.SetActive(false);
                touchBtn.SetActive(true);
            }
            else
            {
                tiltBtn.SetActive(true);
                touchBtn.SetActive(false);
            }
        }
        else
        {
            tiltBtn.SetActive(true);
            touchBtn.SetActive(false);
        }

        // A missing unit key is written as KM, so the visible button and the stored value agree
        // from the first run.
        if (!PlayerPrefs.HasKey(Constants.PREF_DIST_UNIT))
        {
            KmBtn.SetActive(true);
            MilesBtn.SetActive(false);
            PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "KM");
        }
        else
        {
            if (PlayerPrefs.GetString(Constants.PREF_DIST_UNIT) == "KM")
            {
                KmBtn.SetActive(true);
                MilesBtn.SetActive(false);
            }
            else
            {
                KmBtn.SetActive(false);
                MilesBtn.SetActive(true);
            }
        }

        // These names must match the ones carSelectorNext and StartGame write. An unknown name
        // leaves selectedCar at its current or inspector value.
        if (Constants.currentVehicleName == "Convicted_Mover")
            selectedCar = 3;
        else if (Constants.currentVehicleName == "Ambulance")
            selectedCar = 2;
        else if (Constants.currentVehicleName == "Cart_Van")
            selectedCar = 1;
        else if (Constants.currentVehicleName == "Kiddie_School")
            selectedCar = 0;
        else if (Constants.currentVehicleName == "Caterpillar")
            selectedCar = 4;
        else if (Constants.currentVehicleName == "Peterbilt_379")
            selectedCar = 5;
        
    }

    /// <summary>
    /// Pressing the visible KM button switches to miles: the pair swaps and MILES is stored.
    /// MilesBtnPressed is the exact reverse.
    /// </summary>
    public void KmBtnPressed()
    {
        KmBtn.SetActive(false);
        MilesBtn.SetActive(true);   

        PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "MILES");
    }

    public void MilesBtnPressed()
    {
        KmBtn.SetActive(true);
        MilesBtn.SetActive(false);

        PlayerPrefs.SetString(Constants.PREF_DIST_UNIT, "KM");
    }

    /// <summary>
    /// Input uses the same swap pattern: the tilt button is visible while tilt is in effect,
    /// pressing it stores Touch, and touchBtnPressed restores Tilt.
    /// </summary>
    public void tiltBtnPressed()
    {
        tiltBtn.SetActive(false);
        touchBtn.SetActive(true);
        PlayerPrefs.SetString("INPUT", "Touch");
    }

    public void touchBtnPressed()
    {
        touchBtn.SetActive(false);
        tiltBtn.SetActive(true);
        PlayerPrefs.SetString("INPUT", "Tilt");
    }

    /// <summary>
    /// Puts the volumes in Constants back to 0.5 and asks both sliders to reset their own display.
    /// </summary>
    public void ResetSettings()
    {
        Constants.musicVolume = 0.5f;
        Constants.soundVolume = 0.5f;

        // GameObject.Find returns only active objects, so the settings panel must be open, with
        // these exact hierarchy paths, when this runs; each slider object then runs its
        // ResetValues handler.
        GameObject.Find("UI Root/Camera/Anchor-Setting/Panel/Slider-Music").SendMessage("ResetValues");
        GameObject.Find("UI Root/Camera/Anchor-Setting/Panel/Slider-Sound").SendMessage("ResetValues");

        // These calls go through the toggle handlers. The result is the defaults, INPUT "Tilt" and unit "KM".
        touchBtnPressed();
        MilesBtnPressed();
    }

    void OnGUI()
    {
        
    }

    /// <summary>
    /// Each frame this reports loading progress and handles Escape. While the vehicle selector is
    /// open it also checks swipes, redraws the carousel and refreshes the gem labels.
    /// </summary>
    void Update()
    {
        // async stays set after a load starts, so the bar keeps following that operation until the
        // scene changes.
        if(async !=null)
        loadingBar.value = async.progress;
        // Escape closes the front-most screen, and the order of the tests sets the priority. The
        // difficulty popup comes first, then the mission list, track selector, vehicle selector
        // and main menu; on the main menu, Escape opens the exit prompt instead of quitting.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (LevelSelectPopup.active)
                LevelSelectPopup.SetActive(false);
            else if (acheivemntSelector.active)
            {
                // From the mission list, Escape returns to the vehicle selector rather than the
                // track selector.
                acheivemntSelector.SetActive(false);
                gameSelector.SetActive(true);
            }
            else if (TrackSelectorUI.active)
                BackFromTrackSelector();
            else if (gameSelector.active)
            {
                gameSelector.SetActive(false);
                mainMenu.SetActive(true);
            }
            else if (mainMenu.active)
            {
                mainMenu.SetActive(false);
                exitMenu.SetActive(true);
            }
            else if (removeAdPopup.active || StarterInAppPopup.active || SuperInAppPopup.active ||
                MegaInAppPopup.active || SuperMegaInAppPopup.active || JumboInAppPopup.active || TwitterInAppPopup.active || FBInAppPopup.active)
                InAppBackBtnClick();
            else
            {
                // Fallback for settings, help, the store and the exit prompt: all are closed and
                // the main menu comes back, so a second Escape on the exit prompt cancels it.
                settingMenu.active = false;
                helpMenu.active = false;
                storeMenu.active = false;
                mainMenu.SetActive(true);
                exitMenu.active = false;
            }
        }

        if(gameSelector.active)
        {
            // Swipes are read only while the vehicle selector is open, so touches on other screens
            // never change selectedCar.
            CheckSwipe();

            // Every branch follows one pattern for centre c = selectedCar. Car c gets depth 21 and
            // the rest get 19, so the centre draws on top. Car c's scale eases toward 0.9 and
            // every other car's toward 0.5. Neighbour c+1 eases to anchor offset 0.36 on the
            // right, c-1 to -0.36 on the left, both wrapping over 0..5, and the rest toward 0.
            // Finally only c and its two neighbours stay active.
            if(this.selectedCar==0)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 21;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 19;

				// Lerp with t = 6*deltaTime closes that share of the gap each frame. At 60 fps t
				// is 0.1, so a car growing from 0.5 toward 0.9 reaches 0.54 after one frame.
				// Mathf.Lerp clamps t at 1, so a frame of 1/6 second or longer snaps straight to
				// the target.
				float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.9f, 6*Time.deltaTime);
				Vector3 tempScale = cars[0].transform.localScale;
				tempScale.x = x;
				cars[0].transform.localScale = tempScale;
				float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.9f, 6*Time.deltaTime);
				tempScale = cars[0].transform.localScale;
				tempScale.y = y;
				cars[0].transform.localScale = tempScale;
				
				// Scale is eased on all six cars, shown or not, so a hidden car is already near
				// 0.5 when it comes back into view.
				x = Mathf.Lerp(cars[1].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.x = x;
				cars[1].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[1].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.y = y;
				cars[1].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[2].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.x = x;
				cars[2].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[2].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.y = y;
				cars[2].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[3].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.x = x;
				cars[3].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[3].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.y = y;
				cars[3].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[4].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.x = x;
				cars[4].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[4].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.y = y;
				cars[4].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[5].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.x = x;
                cars[5].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[5].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.y = y;
                cars[5].transform.localScale = tempScale;

                // Offsets move only on active cars. A car that is switched on at the end of this
                // frame starts easing on the next frame, from the offset it held when it was last
                // hidden.
                if (cars[0].active)
                    cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

				if(cars[1].active)
					cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6*Time.deltaTime);
				
				if(cars[2].active)
					cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[3].active)
					cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[4].active)
					cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
                
                if (cars[5].active)
                    cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6 * Time.deltaTime);

				// Activation is set after the depth and offset steps, which is why those steps
				// test .active first. For centre 0 the visible set wraps to 5, 0 and 1.
				cars[0].SetActive(true);
				cars[1].SetActive(true);
				cars[5].SetActive(true);
				
				cars[4].SetActive(false);
				cars[3].SetActive(false);
				cars[2].SetActive(false);
				
			}
			else if(this.selectedCar==1)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 21;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 19;

				float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				Vector3 tempScale = cars[0].transform.localScale;
				tempScale.x = x;
				cars[0].transform.localScale = tempScale;
				float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[0].transform.localScale;
				tempScale.y = y;
				cars[0].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[1].transform.localScale.x, 0.9f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.x = x;
				cars[1].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[1].transform.localScale.y, 0.9f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.y = y;
				cars[1].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[2].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.x = x;
				cars[2].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[2].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.y = y;
				cars[2].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[3].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.x = x;
				cars[3].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[3].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.y = y;
				cars[3].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[4].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.x = x;
				cars[4].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[4].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.y = y;
				cars[4].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[5].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.x = x;
                cars[5].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[5].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.y = y;
                cars[5].transform.localScale = tempScale;

                // With car 1 in the centre, car 0 is the left neighbour and goes to -0.36, and car
                // 2 on the right goes to 0.36.
                if (cars[0].active)
                    cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6 * Time.deltaTime);

				if(cars[1].active)
					cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[2].active)
					cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6*Time.deltaTime);
				
				if(cars[3].active)
					cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[4].active)
					cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
                
                if (cars[5].active)
                    cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

				// For centre 1 the visible set is 0, 1 and 2.
				cars[0].SetActive(true);
				cars[1].SetActive(true);
				cars[2].SetActive(true);
				
				cars[5].SetActive(false);
				cars[4].SetActive(false);
				cars[3].SetActive(false);
				
			}
			else if(this.selectedCar==2)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 21;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 19;

				float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				Vector3 tempScale = cars[0].transform.localScale;
				tempScale.x = x;
				cars[0].transform.localScale = tempScale;
				float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[0].transform.localScale;
				tempScale.y = y;
				cars[0].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[1].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.x = x;
				cars[1].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[1].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.y = y;
				cars[1].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[2].transform.localScale.x, 0.9f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.x = x;
				cars[2].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[2].transform.localScale.y, 0.9f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.y = y;
				cars[2].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[3].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.x = x;
				cars[3].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[3].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.y = y;
				cars[3].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[4].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.x = x;
				cars[4].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[4].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.y = y;
				cars[4].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[5].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.x = x;
                cars[5].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[5].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.y = y;
                cars[5].transform.localScale = tempScale;

                // With car 2 in the centre, car 1 moves left to -0.36 and car 3 right to 0.36.
                if (cars[0].active)
                    cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

				if(cars[1].active)
					cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6*Time.deltaTime);
				
				if(cars[2].active)
					cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[3].active)
					cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6*Time.deltaTime);
				
				if(cars[4].active)
					cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);

                if (cars[5].active)
                    cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);
				
				// For centre 2 the visible set is 1, 2 and 3.
				cars[1].SetActive(true);
				cars[2].SetActive(true);
				cars[3].SetActive(true);
				
				cars[0].SetActive(false);
				cars[4].SetActive(false);
                cars[5].SetActive(false);
			}
			else if(this.selectedCar==3)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 21;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 19;

				float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				Vector3 tempScale = cars[0].transform.localScale;
				tempScale.x = x;
				cars[0].transform.localScale = tempScale;
				float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[0].transform.localScale;
				tempScale.y = y;
				cars[0].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[1].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.x = x;
				cars[1].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[1].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.y = y;
				cars[1].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[2].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.x = x;
				cars[2].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[2].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.y = y;
				cars[2].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[3].transform.localScale.x, 0.9f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.x = x;
				cars[3].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[3].transform.localScale.y, 0.9f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.y = y;
				cars[3].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[4].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.x = x;
				cars[4].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[4].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.y = y;
				cars[4].transform.localScale = tempScale;

				x = Mathf.Lerp(cars[5].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[5].transform.localScale;
				tempScale.x = x;
				cars[5].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[5].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[5].transform.localScale;
				tempScale.y = y;
				cars[5].transform.localScale = tempScale;

				if(cars[0].active)
					cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);

				if(cars[1].active)
					cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[2].active)
					cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6*Time.deltaTime);
				
				if(cars[3].active)
					cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[4].active)
					cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6*Time.deltaTime);

				if(cars[5].active)
					cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				// For centre 3 the visible set is 2, 3 and 4.
				cars[2].SetActive(true);
				cars[3].SetActive(true);
				cars[4].SetActive(true);
				
				cars[0].SetActive(false);
				cars[1].SetActive(false);
				
				cars[5].SetActive(false);
			}
			else if(this.selectedCar==4)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 21;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 19;

				float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				Vector3 tempScale = cars[0].transform.localScale;
				tempScale.x = x;
				cars[0].transform.localScale = tempScale;
				float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[0].transform.localScale;
				tempScale.y = y;
				cars[0].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[1].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.x = x;
				cars[1].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[1].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[1].transform.localScale;
				tempScale.y = y;
				cars[1].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[2].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.x = x;
				cars[2].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[2].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[2].transform.localScale;
				tempScale.y = y;
				cars[2].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[3].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.x = x;
				cars[3].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[3].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[3].transform.localScale;
				tempScale.y = y;
				cars[3].transform.localScale = tempScale;
				
				x = Mathf.Lerp(cars[4].transform.localScale.x, 0.9f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.x = x;
				cars[4].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[4].transform.localScale.y, 0.9f, 6*Time.deltaTime);
				tempScale = cars[4].transform.localScale;
				tempScale.y = y;
				cars[4].transform.localScale = tempScale;

				x = Mathf.Lerp(cars[5].transform.localScale.x, 0.5f, 6*Time.deltaTime);
				tempScale = cars[5].transform.localScale;
				tempScale.x = x;
				cars[5].transform.localScale = tempScale;
				y = Mathf.Lerp(cars[5].transform.localScale.y, 0.5f, 6*Time.deltaTime);
				tempScale = cars[5].transform.localScale;
				tempScale.y = y;
				cars[5].transform.localScale = tempScale;

				if(cars[0].active)
					cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);

				if(cars[1].active)
					cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[2].active)
					cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);
				
				if(cars[3].active)
					cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6*Time.deltaTime);
				
				if(cars[4].active)
					cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6*Time.deltaTime);

				if(cars[5].active)
					cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
						Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6*Time.deltaTime);
				
				// For centre 4 the visible set is 3, 4 and 5.
				cars[3].SetActive(true);
				cars[4].SetActive(true);
				cars[5].SetActive(true);
				
				cars[0].SetActive(false);
				cars[1].SetActive(false);
				cars[2].SetActive(false);
			}
			else if(this.selectedCar==5)
			{
				if(cars[0].active)
					cars[0].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[1].active)
					cars[1].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[2].active)
					cars[2].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[3].active)
					cars[3].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[4].active)
					cars[4].GetComponentInChildren<UISprite>().depth = 19;
				if(cars[5].active)
					cars[5].GetComponentInChildren<UISprite>().depth = 21;

                float x = Mathf.Lerp(cars[0].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                Vector3 tempScale = cars[0].transform.localScale;
                tempScale.x = x;
                cars[0].transform.localScale = tempScale;
                float y = Mathf.Lerp(cars[0].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[0].transform.localScale;
                tempScale.y = y;
                cars[0].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[1].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[1].transform.localScale;
                tempScale.x = x;
                cars[1].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[1].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[1].transform.localScale;
                tempScale.y = y;
                cars[1].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[2].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[2].transform.localScale;
                tempScale.x = x;
                cars[2].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[2].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[2].transform.localScale;
                tempScale.y = y;
                cars[2].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[3].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[3].transform.localScale;
                tempScale.x = x;
                cars[3].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[3].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[3].transform.localScale;
                tempScale.y = y;
                cars[3].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[4].transform.localScale.x, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[4].transform.localScale;
                tempScale.x = x;
                cars[4].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[4].transform.localScale.y, 0.5f, 6 * Time.deltaTime);
                tempScale = cars[4].transform.localScale;
                tempScale.y = y;
                cars[4].transform.localScale = tempScale;

                x = Mathf.Lerp(cars[5].transform.localScale.x, 0.9f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.x = x;
                cars[5].transform.localScale = tempScale;
                y = Mathf.Lerp(cars[5].transform.localScale.y, 0.9f, 6 * Time.deltaTime);
                tempScale = cars[5].transform.localScale;
                tempScale.y = y;
                cars[5].transform.localScale = tempScale;

                // With car 5 in the centre, car 0 wraps round to the right at 0.36 and car 4 sits
                // on the left at -0.36.
                if (cars[0].active)
                    cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[0].GetComponentInParent<UIAnchor>().relativeOffset.x, 0.36f, 6 * Time.deltaTime);

                if (cars[1].active)
                    cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[1].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

                if (cars[2].active)
                    cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[2].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

                if (cars[3].active)
                    cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[3].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

                if (cars[4].active)
                    cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[4].GetComponentInParent<UIAnchor>().relativeOffset.x, -0.36f, 6 * Time.deltaTime);

                if (cars[5].active)
                    cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x =
                        Mathf.Lerp(cars[5].GetComponentInParent<UIAnchor>().relativeOffset.x, 0, 6 * Time.deltaTime);

                // For centre 5 the visible set wraps to 4, 5 and 0.
                cars[0].SetActive(true);
                cars[4].SetActive(true);
                cars[5].SetActive(true);

                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
            }
            
            // The balance is read from PlayerPrefs every frame while the selector is open, so a
            // store purchase or a car unlock appears without an explicit refresh; the track label
            // copies the same text.
            gemCountLabel.text = PlayerPrefs.GetInt("GEMS").ToString();
            GemsCountTrackLabel.text = gemCountLabel.text;
        }

        // The object test passes whenever the reference is assigned and not destroyed; the label
        // then reads, for example, "8 of 25".
        if (acheivemntSelector)
            currentLevelLabel.text = Constants.currentAcheivementNumber + " of 25";
    }

	/// <summary>
	/// Recognises quick horizontal swipes. A touch must end within 0.5 seconds of the last Began
	/// and more than 50 pixels from its start point. A swipe to the right steps to the previous car
	/// and a swipe to the left to the next; vertical swipes and the Moved and Stationary phases do
	/// nothing.
	/// </summary>
	public void CheckSwipe(){
		
		if(Input.touchCount > 0){
			
			foreach(Touch touch in Input.touches){
				
				switch(touch.phase){
				case TouchPhase.Began :
					
					/* this is a new touch */
					isSwipe = true;
					// These are shared fields, so with two fingers down the second Began replaces
					// the first one's start time and point.
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					
					break;
					
				case TouchPhase.Canceled :
					
					/* The touch is being canceled */
					isSwipe = false;
					
					break;
					
				case TouchPhase.Ended :
					
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					// Example: a touch that ends 0.3 seconds after it began and 80 pixels to the
					// right passes both tests. One that lasts 0.6 seconds or moves only 40 pixels
					// is ignored. A cancelled touch clears isSwipe until the next Began.
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist){
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						// The larger axis decides. An exact diagonal, where |x| equals |y|, counts
						// as vertical and is dropped.
						if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)){
							// the swipe is horizontal:
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}else{
							// the swipe is vertical:
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}
						
						// A horizontal swipe always has a nonzero x here, so only the sign of the
						// drag picks the direction.
						if(swipeType.x != 0.0f){
							if(swipeType.x > 0.0f){
                                swipedRight();
							}else{
                                swipedLeft();
							}
						}
					}
					
					break;
				}
			}
		}
	}

    /// <summary>
    /// Steps to the next car, wrapping from the last index to 0 (with six cars, 5 becomes 0). It
    /// then shows the lock and price, or hides the lock and enables nextButton, according to
    /// carsUnlocked. The carousel movement itself comes from Update.
    /// </summary>
    public void swipedLeft()
    {
        selectedCar++;
        if (selectedCar > cars.Length - 1)
            selectedCar = 0;

        // A locked car shows its price and disables nextButton; prices needs an entry for every
        // index of cars.
        if (!carsUnlocked[selectedCar])
        {
            lockImage.SetActive(true);
            priceLabel.text = prices[selectedCar] + "";
            nextButton.isEnabled = false;
        }
        else
        {
            lockImage.SetActive(false);
            nextButton.isEnabled = true;
        }
    }

    /// <summary>
    /// Mirror of swipedLeft: steps to the previous car and wraps from 0 to cars.Length - 1, so 0
    /// becomes 5 with six cars.
    /// </summary>
    public void swipedRight()
    {
        selectedCar--;
        if (selectedCar < 0)
            selectedCar = cars.Length - 1;

        if (!carsUnlocked[selectedCar])
        {
            lockImage.SetActive(true);
            priceLabel.text = prices[selectedCar] + "";
            nextButton.isEnabled = false;
        }
        else
        {
            lockImage.SetActive(false);
            nextButton.isEnabled = true;
        }
    }

    /// <summary>
    /// Buys the centred car with gems. The test is &gt;=, so an exact balance is enough; for
    /// example, 500 gems and a price of 300 leave 200. The unlock is saved under the same per-index
    /// key that Start reads. Index 0 has no key here, so for it only carsUnlocked changes. A short
    /// balance opens the store over the selector and charges nothing.
    /// </summary>
    public void carUnlock()
    {
        Debug.Log("Selected Car");

        int gems = PlayerPrefs.GetInt("GEMS");
        if(gems >= prices[selectedCar])
        {
            carsUnlocked[selectedCar] = true;
            // The new balance is written straight away, so Update's gem label shows it on the next
            // frame.
            gems -= prices[selectedCar];
            PlayerPrefs.SetInt("GEMS", gems);
            // Each index writes its flag and asks InAppManager for a toast. That object is called
            // without a null check, so it must be assigned.
            if(this.selectedCar == 1)
            {
                PlayerPrefs.SetInt("CARTVANUNLOCKED", 1);
                InAppManager.SendMessage("ShowToast", "Rolling Trolley Unlocked");
            }
            if (this.selectedCar == 2)
            {
                PlayerPrefs.SetInt("AMBULANCEUNLOCKED", 1);
                InAppManager.SendMessage("ShowToast", "Ambulance Unlocked");
            }
            if (this.selectedCar == 3)
            {
                PlayerPrefs.SetInt("CONVICTEDUNLOCKED", 1);
                InAppManager.SendMessage("ShowToast", "Convicted Mover Unlocked");
            }
            if (this.selectedCar == 4)
            {
                PlayerPrefs.SetInt("GRANDUNLOCKED", 1);
                InAppManager.SendMessage("ShowToast", "Grand Caterbolt Unlocked");
            }

            if (this.selectedCar == 5)
            {
                PlayerPrefs.SetInt("PETERUNLOCKED", 1);
                InAppManager.SendMessage("ShowToast", "Peter Rooster Unlocked");
            }
            // The lock clears immediately, so the player can continue without swiping away and
            // back.
            lockImage.SetActive(false);
            nextButton.isEnabled = true;
        }
        else
        {
            storeMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Final step of the play flow. It saves the centred car's name to Constants, shows the loading
    /// panel and starts an asynchronous load of the scene for the track: SILVER loads scene 1,
    /// DECAYED scene 2 and WHITE scene 3. Any other track name starts no load. Update reads async
    /// to drive loadingBar.
    /// </summary>
    IEnumerator StartGame()
    {
        // Same index-to-name table as carSelectorNext and the reverse of OnEnable's mapping; all
        // three must change together.
        if (this.selectedCar == 0)
            Constants.currentVehicleName = "Kiddie_School";
        if (this.selectedCar == 1)
            Constants.currentVehicleName = "Cart_Van";
        if (this.selectedCar == 2)
            Constants.currentVehicleName = "Ambulance";
        if (this.selectedCar == 3)
            Constants.currentVehicleName = "Convicted_Mover";
        if (this.selectedCar == 4)
            Constants.currentVehicleName = "Caterpillar";
        if (this.selectedCar == 5)
            Constants.currentVehicleName = "Peterbilt_379";

        // The loading panel goes up before the load starts, so the bar is visible from the first
        // progress update.
        ShowLoading();
        if (Constants.CurrentTrackName == "SILVER")
            async = Application.LoadLevelAsync(1);
        else if (Constants.CurrentTrackName == "DECAYED")
            async = Application.LoadLevelAsync(2);
        else if (Constants.CurrentTrackName == "WHITE")
            async = Application.LoadLevelAsync(3);
        
        // Yielding the operation keeps the coroutine running until the scene load completes.
        yield return async;
    }

    /// <summary>
    /// Opens the Easy/Hard popup. With int arguments, Random.Range excludes the upper bound and
    /// returns 0 to 4, so the test passes for 4 of 5 values, an 80% chance of sending
    /// ShowInterstitial. The object named AdmobManager must be active, or Find returns null.
    /// </summary>
    public void SelectComplexityLevel()
    {
        LevelSelectPopup.SetActive(true);
        if(Random.Range(0,5) <= 3)
            GameObject.Find("AdmobManager").SendMessage("ShowInterstitial");
    }

    /// <summary>
    /// The difficulty is stored in PlayerPrefs before the load starts, so it is in place before the
    /// next scene begins; HardLevelBtn does the same with "Hard".
    /// </summary>
    public void EasyLevelBtn()
    {
        PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, "Easy");
        StartCoroutine(StartGame());
    }

    public void HardLevelBtn()
    {
        PlayerPrefs.SetString(Constants.PREF_COMPLEXITY_LEVEL, "Hard");
        StartCoroutine (StartGame());
    }

    /// <summary>
    /// Starts the flow by swapping the main menu for the vehicle selector. The selector being
    /// active is what turns on Update's carousel and swipe handling.
    /// </summary>
    public void Play()
    {
        if (!isBackPress)
        {
            mainMenu.active = false;
            gameSelector.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves the vehicle selector for the track selector and stores the chosen car's name, the
    /// same value StartGame writes again at load time. No unlock check is made here.
    /// </summary>
    public void carSelectorNext()
    {
        gameSelector.SetActive(false);
        TrackSelectorUI.SetActive(true);
        if (this.selectedCar == 0)
            Constants.currentVehicleName = "Kiddie_School";
        if (this.selectedCar == 1)
            Constants.currentVehicleName = "Cart_Van";
        if (this.selectedCar == 2)
            Constants.currentVehicleName = "Ambulance";
        if (this.selectedCar == 3)
            Constants.currentVehicleName = "Convicted_Mover";
        if (this.selectedCar == 4)
            Constants.currentVehicleName = "Caterpillar";
        if (this.selectedCar == 5)
            Constants.currentVehicleName = "Peterbilt_379";
    }

    /// <summary>
    /// Called by the three track buttons after they set CurrentTrackName; it hides the selectors
    /// and opens the mission list.
    /// </summary>
    public void TrackSelectorNext()
    {
        gameSelector.SetActive(false);
        acheivemntSelector.SetActive(true);
        TrackSelectorUI.SetActive(false);
    }

    /// <summary>
    /// Shows the loading panel and loads scene 1 directly, skipping the track and difficulty steps;
    /// EndlessOnClick does the same.
    /// </summary>
    IEnumerator RescueOnClick()
    {
        if (!isBackPress)
        {
            loadingContent.SetActive(true);
            async = Application.LoadLevelAsync(1);
            yield return async;

        }
    }

    /// <summary>
    /// Only shows the panel; the load itself and the progress bar are handled by the caller and by
    /// Update.
    /// </summary>
    void ShowLoading()
    {
        loadingContent.SetActive(true);
    }

    IEnumerator EndlessOnClick()
    {
        

        if (!isBackPress)
        {
            loadingContent.SetActive(true);
            async = Application.LoadLevelAsync(1);
            yield return async;
        }
    }

    /// <summary>
    /// Opens settings over a hidden main menu and sends ShowInterstitial to the AdmobManager object
    /// every time it opens.
    /// </summary>
    public void Settings()
    {
        if (!isBackPress)
        {
            mainMenu.active = false;
            settingMenu.active = true;
            GameObject.Find("AdmobManager").SendMessage("ShowInterstitial");
        }
    }

    /// <summary>
    /// Same pattern as Settings, for the help panel.
    /// </summary>
    public void HelpMenu()
    {
        if (!isBackPress)
        {
            mainMenu.active = false;
            helpMenu.active = true;
            GameObject.Find("AdmobManager").SendMessage("ShowInterstitial");
        }
    }

    /// <summary>
    /// Only asks RateUsAndroid, when it is assigned, to create its rate popup.
    /// </summary>
    public void HighScore()
    {
        if (!isBackPress)
        {
            if (RateUsAndroid != null)
                RateUsAndroid.SendMessage("CreateRateUsPopup");
        }
    }

    /// <summary>
    /// Returns to the main menu from settings, help, the store or the vehicle selector by showing
    /// it and hiding each of those.
    /// </summary>
    public void Back()
    {
        mainMenu.SetActive(true);
        settingMenu.SetActive(false);
        helpMenu.SetActive(false);
        storeMenu.SetActive(false);
        gameSelector.SetActive(false);
    }

    /// <summary>
    /// The store can be opened from the vehicle selector through carUnlock, or from the track
    /// selector through a track purchase. In those cases that selector is still active, and the
    /// main menu is left hidden.
    /// </summary>
    public void BackFromStore()
    {
        if (!gameSelector.active && !TrackSelectorUI.active) {
            mainMenu.SetActive (true);
        }
        settingMenu.SetActive(false);
        helpMenu.SetActive(false);
        storeMenu.SetActive(false);
    }

    /// <summary>
    /// Steps back from the mission list to the track selector; Escape takes a different route and
    /// goes to the vehicle selector.
    /// </summary>
    public void BackFromMission()
    {
        TrackSelectorUI.SetActive(true);
        acheivemntSelector.SetActive(false);
    }

    /// <summary>
    /// Also called by the Escape handler when the track selector is open.
    /// </summary>
    public void BackFromTrackSelector()
    {
        TrackSelectorUI.SetActive(false);
        gameSelector.SetActive(true);
    }

    /// <summary>
    /// Application.Quit closes the app on a device and does nothing in the editor.
    /// </summary>
    public void Exit()
    {
        isBackPress = false;
        exitMenu.active = false;
        Application.Quit();
    }

    /// <summary>
    /// Cancels the exit prompt and brings back the main menu.
    /// </summary>
    public void dontExit()
    {
        isBackPress = false;
        exitMenu.active = false;
        mainMenu.SetActive(true);
    }

    public void StoreOnClick()
    {
        if (!isBackPress)
        {
            mainMenu.active = false;
            storeMenu.active = true;
            GameObject.Find("AdmobManager").SendMessage("ShowInterstitial");
        }
    }

    /// <summary>
    /// Opens the page in the external browser through Application.OpenURL; twitterOnClick does the
    /// same with its own page.
    /// </summary>
    public void facebookOnClick()
    {
        Application.OpenURL("https://www.facebook.com/pages/example-studio-page");
    }

    public void twitterOnClick()
    {
        Application.OpenURL("https://www.twitter.com/examplestudio");
    }
    #region Store
    /// <summary>
    /// Closes the difficulty popup without starting a game, as Escape does.
    /// </summary>
    public void EasyhardSideClick()
    {
        LevelSelectPopup.SetActive(false);
    }

    /// <summary>
    /// Hides all eight store popups at once, so it works whichever one is open; the Escape handler
    /// calls it too.
    /// </summary>
    public void InAppBackBtnClick()
    {
        removeAdPopup.SetActive(false);
        StarterInAppPopup.SetActive(false);
        SuperInAppPopup.SetActive(false);
        MegaInAppPopup.SetActive(false);
        SuperMegaInAppPopup.SetActive(false);
        JumboInAppPopup.SetActive(false);
        TwitterInAppPopup.SetActive(false);
        FBInAppPopup.SetActive(false);
    }

    /// <summary>
    /// Each of these opens one popup; the matching Buy method below sends the purchase.
    /// </summary>
    public void RemoveAdOnClick()
    {
        removeAdPopup.SetActive(true);
    }

    public void StarterInAppOnClick()
    {
        StarterInAppPopup.SetActive(true);
    }

    public void SuperInAppOnClick()
    {
        SuperInAppPopup.SetActive(true);
    }

    public void MegaInAppOnClick()
    {
        MegaInAppPopup.SetActive(true);
    }

    public void SuperMegaInAppOnClick()
    {
        SuperMegaInAppPopup.SetActive(true);
    }

    public void JumboInAppOnClick()
    {
        JumboInAppPopup.SetActive(true);
    }

    public void TwitterInAppPopupOnClick()
    {
        TwitterInAppPopup.SetActive(true);
    }

    public void FBFreeGemPopupOnClick()
    {
        FBInAppPopup.SetActive(true);
    }

    /// <summary>
    /// Sends the product id to InAppManager's PurchaseProduct handler; when the manager is
    /// unassigned, the click does nothing. The other Buy methods differ only in the product id.
    /// </summary>
    public void RemoveAdBuyOnClick()
    {
		if(InAppManager!=null)
		InAppManager.SendMessage("PurchaseProduct", Constants.RemoveAdProdId);
    }

    public void StarterBuyOnClick()
    {
		if(InAppManager != null)
		InAppManager.SendMessage("PurchaseProduct", Constants.StarterPackProdId);
    }

    public void SuperBuyOnClick()
    {
		if(InAppManager != null)
		InAppManager.SendMessage("PurchaseProduct", Constants.SuperPackProdId);
    }

    public void MegaBuyOnClick()
    {
		if(InAppManager != null)
		InAppManager.SendMessage("PurchaseProduct", Constants.MegaPackProdId);
    }

    public void SuperMegaBuyOnClick()
    {
		if(InAppManager != null)
		InAppManager.SendMessage("PurchaseProduct", Constants.SuperMegaPackProdId);
    }

    public void JumboBuyOnClick()
    {
		if(InAppManager != null)
		InAppManager.SendMessage("PurchaseProduct", Constants.JumboPackProdId);
    }


    /// <summary>
    /// Forwards to TwitterManager's FollowOnTwitter handler when it is assigned; fbForGems does the
    /// same with FBManager's FBLogin.
    /// </summary>
    public void twitterForGems()
    {
        if (TwitterManager != null)
            TwitterManager.SendMessage("FollowOnTwitter");
    }

    public void fbForGems()
    {
        if (FBManager != null)
            FBManager.SendMessage("FBLogin");
    }

    /// <summary>
    /// Records the track for StartGame's scene choice, then moves on to the mission list; the other
    /// two track buttons differ only in the name.
    /// </summary>
    public void SilverHillSelected()
    {
        Constants.CurrentTrackName = "SILVER";
        TrackSelectorNext();
    }

    public void DecayedHillSelected()
    {
        Constants.CurrentTrackName = "DECAYED";
        TrackSelectorNext();
    }

    public void WhiteHillSelected()
    {
        Constants.CurrentTrackName = "WHITE";
        TrackSelectorNext();
    }

    /// <summary>
    /// Buys the second track with gems; for example, 1000 gems and a price of 400 leave 600. The
    /// stored 1 under KEY_DECAYED_Hill is what Start reads on later loads, while here the pair is
    /// swapped and the track label updated at once. A short balance opens the store, and
    /// BackFromStore then keeps the track selector in view.
    /// </summary>
    public void PurchaseDecayedHill()
    {
        int gems = PlayerPrefs.GetInt("GEMS");
        if (gems >= Constants.DecayedHillPrice)
        {
            gems -= Constants.DecayedHillPrice;
            PlayerPrefs.SetInt("GEMS", gems);
            PlayerPrefs.SetInt(KEY_DECAYED_Hill, 1);
            DecayedHillLocked.SetActive(false);
            DecayedHillUnlocked.SetActive(true);
            GemsCountTrackLabel.text = gems + "";
            // InAppManager must be assigned for this toast, since it is called without a check.
            InAppManager.SendMessage("ShowToast", "The Fractured Pinnacle unlocked");
        }
        else
        {
            storeMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as PurchaseDecayedHill for the third track, using WhiteHillPrice and
    /// KEY_WHITE_HILL.
    /// </summary>
    public void PurchaseWhiteHills()
    {
        int gems = PlayerPrefs.GetInt("GEMS");
        if (gems >= Constants.WhiteHillPrice)
        {
            gems -= Constants.WhiteHillPrice;
            PlayerPrefs.SetInt("GEMS", gems);
            PlayerPrefs.SetInt(KEY_WHITE_HILL, 1);
            WhiteHillLocked.SetActive(false);
            WhiteHillUnlocked.SetActive(true);
            GemsCountTrackLabel.text = gems + "";
            InAppManager.SendMessage("ShowToast", "The Snowy Highlands unlocked");
        }
        else
        {
            storeMenu.SetActive(true);
        }
    }

    #endregion

    #region GTAD
    public GameObject GTParseProd,GTAdGameObj;

    /// <summary>
    /// Hides the ad object when its close action fires.
    /// </summary>
    public void GTAdClosed()
    {
        GTAdGameObj.SetActive(false);
    }
    #endregion 


	/// <summary>
	/// Unlike swipes, these two stop at the ends instead of wrapping. Inside the ends they step like
	/// a swipe, which does the lock check, and Update redraws the carousel from selectedCar.
	/// </summary>
	public void nextCarBtn()
	{
		if (selectedCar == cars.Length - 1)
			return;
		swipedLeft();
		
		
	}
	
	/// <summary>
	/// At index 0 this returns, so the first car does not wrap to the last.
	/// </summary>
	public void previousCarBtn()
	{
		if (selectedCar == 0)
			return;
		swipedRight();
		
	}






}
