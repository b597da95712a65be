/*
 * Pause overlay logic for a driving scene: Escape, loss of application focus, or a direct call to
 * Paused freezes the game by setting Time.timeScale to 0 and shows the pause menu and blur.
 * Resumed hides them and starts a 1.5 second countdown that Update drives on real time, and
 * playGame restores timeScale to 1 when the countdown ends. The other methods are button handlers
 * that toggle menus, store the input mode and volumes, and load scenes, setting timeScale back to
 * 1 before each load. isPaused, resume and enablePauseMenu are the flags these handlers share.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class Pause : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject pauseMenu = default(UnityEngine.GameObject);
    public UnityEngine.GameObject storeMenu = default(UnityEngine.GameObject);
    public UnityEngine.GameObject settingsMenu = default(UnityEngine.GameObject);
    public UnityEngine.GameObject gameOverMenu = default(UnityEngine.GameObject);
    public UnityEngine.GameObject playerCar = default(UnityEngine.GameObject);
    public bool isPaused = default(bool);
    public bool resume = default(bool);
    public float seconds = 3f;
    public UILabel resumeCount = default(UILabel);
    public float timer = default(float);
    public UnityEngine.BoxCollider pauseCollider = default(UnityEngine.BoxCollider);
    public UnityEngine.GameObject screenBlur = default(UnityEngine.GameObject);
    public UnityEngine.GameObject tiltBtn = default(UnityEngine.GameObject);
    public UnityEngine.GameObject touchBtn = default(UnityEngine.GameObject);
    public UnityEngine.AudioClip counterSound = default(UnityEngine.AudioClip);
    public UnityEngine.GameObject ConfirmationMsg = default(UnityEngine.GameObject);
    public UnityEngine.GameObject RestartConfirmationObj = default(UnityEngine.GameObject);
    public UIButton ResumeButton = default(UIButton);
    public UnityEngine.GameObject InfoMsgPopup = default(UnityEngine.GameObject);
    /// <summary>
    /// Both are real seconds since startup; nextTime marks the moment the countdown ends.
    /// </summary>
    private float currentTime = default(float);  //for resume count downset
    private float nextTime = default(float);     //for resume count downset
    /// <summary>
    /// canPlay and playedNumber together limit each countdown tick sound to one play per resume.
    /// </summary>
    private bool canPlay = true;       //for counter sound..
    private int playedNumber = default(int); //for counter sound
    public UnityEngine.GameObject GTParseProd = default(UnityEngine.GameObject); //..parseprod
    public UnityEngine.GameObject GTAdGameObj = default(UnityEngine.GameObject);
    /// <summary>
    /// Records whether the pause menu was visible when Store opened, so Back can restore that same
    /// state.
    /// </summary>
    private bool enablePauseMenu = true; //for parsing window to pause window..

	public virtual void Start() 
	{
		// The player car is looked up by name, and checkPause reads its rigidbody, so this lookup
		// must find the car.
		playerCar = UnityEngine.GameObject.Find(Constants.currentVehicleName);
		((UILabel)resumeCount).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)seconds);
        pauseMenu.active = false;
		isPaused = false;
	}
	
	public virtual void OnApplicationFocus(bool focusStatus) 
	{
        // Losing focus pauses the game under the same checks as Escape.
        if (!focusStatus)
            this.checkPause();
	}
	
	public virtual void Update() 
	{
		
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) 
        {
            this.checkPause();
        }
		
		// Real time is used because timeScale is still 0 during the countdown, so scaled time
		// would not advance. The three checks are not exclusive: once a later threshold passes,
		// the earlier blocks still run each frame and the later one overwrites the label and
		// colour. Example: Resumed at t=10 gives nextTime=11.5, so the label shows 2 from 10.5, 1
		// from 11.0, and 0 at 11.5, when play resumes.
		if (resume) 
		{
			currentTime = UnityEngine.Time.realtimeSinceStartup;
			this.resumeCount.active = true;
			if(currentTime >= (nextTime-1))
            {
                // This call repeats every frame, but playCounterTick ignores the number it has
                // just played.
                this.playCounterTick(1);
				((UILabel)resumeCount).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)(seconds-1));
				resumeCount.gradientTop = new UnityEngine.Color((float)255, (float)111, (float)0, (float)255);
				resumeCount.gradientBottom = new UnityEngine.Color((float)255, (float)111, (float)0, (float)255);
			}
			if(currentTime >= (nextTime-0.5f))
            {
				this.playCounterTick(2);
				((UILabel)resumeCount).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)(seconds-2));
				resumeCount.gradientTop = UnityEngine.Color.green;
				resumeCount.gradientBottom = UnityEngine.Color.green;
			}
			if(currentTime >= (nextTime))
			{
				((UILabel)resumeCount).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, (object)(seconds-3));
				// Clearing resume ends the countdown so playGame runs once, and canPlay is
				// re-armed for the next resume.
				resume = false;
				this.playGame();
				this.canPlay = true;
			}
		}  
	}
	
    public virtual void playCounterTick(int number)
    {
        // playedNumber is not reset between resumes; the next resume starts with tick 1, which
        // differs from the stored 2, so it still plays.
        if (number == playedNumber || !canPlay) //play only one at time
        {
            return;
        }
        playedNumber = number;
        this.audio.PlayOneShot(counterSound, Constants.soundVolume);
        if(number == 2)
        {
            // Stopping after tick 2 means no sound plays for the final zero.
            this.canPlay = false; //stop playing after 2...
        }
    }
    public virtual void OnEnable()
    {
	    if (UnityEngine.PlayerPrefs.HasKey("INPUT"))
	    {
            // A stored "Touch" shows the touch button; any other stored value, or no key at all,
            // shows the tilt button.
            if (UnityEngine.PlayerPrefs.GetString("INPUT") == "Touch")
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
    }
	
	public virtual void Settings() 
	{
		this.pauseMenu.SetActive(false);
		this.settingsMenu.SetActive(true);
	}
	
	/// <summary>
	/// The visible button shows the current mode; pressing it switches the mode, swaps the buttons
	/// and saves the choice under the INPUT key.
	/// </summary>
	public virtual void tiltBtnPressed() 
	{
		this.tiltBtn.SetActive(false);
		this.touchBtn.SetActive(true);
		UnityEngine.PlayerPrefs.SetString("INPUT", "Touch");
	}
	
	public virtual void touchBtnPressed() 
	{
		this.touchBtn.SetActive(false);
		this.tiltBtn.SetActive(true);
		UnityEngine.PlayerPrefs.SetString("INPUT", "Tilt");
	}

	/// <summary>
	/// Puts the countdown label back to a hidden red "3" and resets seconds, so the next resume
	/// starts from the same values.
	/// </summary>
	public virtual void playGame() 
	{
		resumeCount.gradientTop = UnityEngine.Color.red;
		resumeCount.gradientBottom = UnityEngine.Color.red;
		this.resumeCount.active = false;
		// Time resumes here; Resumed itself leaves timeScale at 0.
		UnityEngine.Time.timeScale = 1;
		this.seconds = 3;
		((UILabel)resumeCount).text = "3";
	}

	public virtual void checkPause() 
	{
		// Each condition blocks a pause: already paused, time already stopped, or a kinematic
		// player car.
		if (!isPaused && UnityEngine.Time.timeScale != 0 && (!playerCar.rigidbody.isKinematic))
			Paused();
	}

    public virtual void Paused()
    {
        // The interstitial request is skipped when the scene has no AdmobManager object.
        var admanager = UnityEngine.GameObject.Find("AdmobManager");
        if (admanager)
            admanager.SendMessage("ShowInterstitial");
        
		this.isPaused = true;
		this.pauseMenu.active = true;
		// A timeScale of 0 stops physics and scaled time; pauseCollider stays off until Resumed
		// enables it again.
		UnityEngine.Time.timeScale = 0;
		((UnityEngine.Collider)pauseCollider).enabled = false;
		this.screenBlur.SetActive(true);
		this.ResumeButton.isEnabled = true;
	}

    public virtual void GTAdClosed() 
	{
		this.GTAdGameObj.SetActive(false);
	}
	
	public virtual void Resumed() 
	{
		this.pauseMenu.SetActive(false);
		this.resume = true;
		this.currentTime = UnityEngine.Time.realtimeSinceStartup;
		// The countdown lasts 1.5 real seconds from this point.
		this.nextTime = (UnityEngine.Time.realtimeSinceStartup+1.5f);
		this.isPaused = false;
		((UnityEngine.Collider)pauseCollider).enabled = true;
		this.screenBlur.SetActive(false);
	}
	
	public virtual void ResetSettings() 
	{
		Constants.musicVolume = 0.5f;
		Constants.soundVolume = 0.5f;
		// Each slider's Settings component rereads the reset volume from Constants through
		// ResetValues.
		UnityEngine.GameObject.Find("UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Music").SendMessage("ResetValues");
		UnityEngine.GameObject.Find("UI Root-Scene/Camera/Anchor-Setting/Panel/Slider-Sound").SendMessage("ResetValues");
		// This also saves the input mode as Tilt and shows the tilt button.
		touchBtnPressed();
	}
	
	public virtual void Restart() 
	{
		// timeScale is global and survives a scene load, so it is reset first. A track name other
		// than the three listed loads nothing, though time and the pause flag are still reset.
		UnityEngine.Time.timeScale = 1;
		isPaused = false;
		if (Constants.CurrentTrackName == "SILVER")
			UnityEngine.Application.LoadLevel(1);
		else if (Constants.CurrentTrackName == "DECAYED")
			UnityEngine.Application.LoadLevel(2);
		else if (Constants.CurrentTrackName == "WHITE")
			UnityEngine.Application.LoadLevel(3);
	}
	
	public virtual void RestartConfirmation() 
	{
		RestartConfirmationObj.SetActive(true);//only this will Come
	}
	
	public virtual void CancelRestart() 
	{
		RestartConfirmationObj.SetActive(false);
	}
	
	public virtual void MenuBtnClicked() 
	{
		this.ConfirmationMsg.SetActive(true);
	}
	
	public virtual void CancelMenu() 
	{
		this.ConfirmationMsg.SetActive(false);
	}
	
	public virtual void MenuConfirmationOkBtnClicked() 
	{
		isPaused = false;
		UnityEngine.Debug.Log(isPaused);
		UnityEngine.Time.timeScale = 1;
		UnityEngine.Application.LoadLevel("MainMenu");
	}
	
	public virtual void MainMenu() 
	{
		isPaused = false;
		UnityEngine.Debug.Log(isPaused);
		UnityEngine.Time.timeScale = 1;
		UnityEngine.Application.LoadLevel("MainMenu");
	}

	public virtual void Store() 
	{
		if (!(this.pauseMenu.active))
			enablePauseMenu = false;
		else
			enablePauseMenu = true;
		this.pauseMenu.active = false;
		this.storeMenu.active = true;
	}

	public virtual void Back() 
	{
		this.isPaused = false;
		this.storeMenu.active = false;
		this.settingsMenu.SetActive(false);
		// Both the store and settings menus close, and the pause menu comes back only if it was
		// visible when Store opened.
		this.pauseMenu.active = enablePauseMenu;		
	}
	
	public virtual void cancelContinue() 
	{
		
	}
	
	public virtual void continueWithGems() 
	{
		
	}
	
	public virtual void ToastSideClick() 
	{
		InfoMsgPopup.SetActive(false);
	}
}
