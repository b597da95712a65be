/*
 * Runs the player car's game state each frame: it measures speed and distance travelled, and
 * raises the car's top speed with distance up to a difficulty cap. It also tracks progress along
 * the numbered children of wayPoints. When the car gets closer to nextPoint than to currentPoint,
 * the pair moves forward, the progress slider updates, trackUpdater is told the new number, and
 * traffic and gems spawn a set number of waypoints ahead. Straying more than 50 units from
 * currentPoint sends actionOnCollision. ActionOnCollision clears traffic, puts the car back at
 * currentPoint and takes a life. If lives remain, respawn makes the car blink for two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class GameLogics : MonoBehaviour
{
	public CarControl car;
	/// <summary>
	/// Sum of per-frame position changes; it drives both the top-speed ramp and the traffic
	/// density.
	/// </summary>
	public float distanceTravelled;
	public Vector3 lastPosition;
	public Renderer[] renderers;
	public GameObject wayPoints;
	public GameObject leftWayPoints;
	public Transform currentPoint;
	public Transform nextPoint;
	public TrafficGenerator2 trafficGenerator;
	public CarCollisionTester carState;
	/// <summary>
	/// Number of waypoint switches between traffic spawns, so a smaller value means denser traffic.
	/// </summary>
	public int trafficDensity = 10;
	/// <summary>
	/// How many waypoints past nextPoint new traffic appears.
	/// </summary>
	public int TrafficDistance = 7;
	public int gemDensity = 4;
	/// <summary>
	/// Gems are instantiated once in LoadGems and reused in turn by instantiateGem.
	/// </summary>
	public int gemPoolSize = 6;
	public int GemDistance = 8;
	/// <summary>
	/// Number of gem spawns that must pass before a heart may replace a gem.
	/// </summary>
	public int heartDensity = 5;
	public GameObject gem;
	public GameObject heart;
	public bool gemAtLeft;
	public bool gemAtRight;
	public GameObject trackUpdater;
	public AudioSource engineSound;
	public AudioSource windSound;
	public GameObject headLights;
	public float engineVolume;
	public float windVolume;
	public HUDValues hudValues;
	public GameObject skidObject;
	public bool isRescueMode = false;
	/// <summary>
	/// Highest waypoint number; numbering wraps back to 1 after it.
	/// </summary>
	public int maxWayPoint;
	public float currentSpeed;
	public UISlider cooperSlider;
	/// <summary>
	/// Target lap fraction; Update eases sliderTempVal toward it for display.
	/// </summary>
	public float sliderVal;
	public float sliderTempVal;
	/// <summary>
	/// Turns the 50-unit off-track check in updateCurrentPoint on or off.
	/// </summary>
	public bool checkWorngWay = false;
	public GameObject shadowObject;
	public bool gameWon = false;
	public int nextNumber;
	/// <summary>
	/// True only during respawn's two-second window, while Update toggles the renderers.
	/// </summary>
	private bool isBlinking = false;
	/// <summary>
	/// Chosen by randomizeTraffic, which never sets both sides true.
	/// </summary>
	private bool canSpawnRight;
	private bool canSpawnLeft;
	int speedRightTraffic = 10;
	int speedLeftTraffic = 30;
	private int tempPointsSwitched = 0;
	private int tempGemPointsSwitched = 0;
	private int tempHeartPointsSwitched = 0;
	private int spawnPointNumber = 1;
	List<GameObject> GemsArray = new List<GameObject>();
	/// <summary>
	/// Next pool slot to reuse; it wraps to 0 when it reaches the pool size.
	/// </summary>
	private int LastGemIndex = 0;
	bool IsPlayingFirstTime;
	/// <summary>
	/// Cap on car.maxSpeed: 45 unless a stored complexity level replaces it with 35 or 50.
	/// </summary>
	private int CarMaxSpeed = 45;
	private int EASY_MAX_SPEED = 35;
	private int HARD_MAX_SPEED = 50;
	/// <summary>
	/// Stays empty until a preference is read; any value other than "Easy" is treated as hard.
	/// </summary>
	private string ComplexityLevel = string.Empty;
	public bool inAction = true;
	public virtual void  Start()
	{
		sliderVal = 0;
		sliderTempVal = 0;
		lastPosition = transform.position;
		// Waypoints are looked up by child name, so tracking starts at the children named 3 and 4.
		currentPoint = wayPoints.transform.Find("3");
		nextPoint = wayPoints.transform.Find("4");
		// Needs at least two AudioSources on this object: the first is the engine and the second
		// the wind.
		Component[] components = gameObject.GetComponents(typeof(AudioSource));
		engineSound = (AudioSource)components[0];
		windSound = (AudioSource)components[1];
		setVolumes();
		speedLeftTraffic = 20;
		checkWorngWay = true;
		LoadGems();
		// A player with no stored MaxDistance counts as new.
		IsPlayingFirstTime = !PlayerPrefs.HasKey("MaxDistance");
		SetCarMaxSpeed();
		if (IsPlayingFirstTime)
		{
			// New players get a cap 10 lower for 30 seconds. If no complexity level is stored, the
			// reset leaves it unchanged, so 45 stays at 35.
			CarMaxSpeed -= 10;
			Invoke("ResetCarSpeedForFirstPlayer", 30);
		}
	}
	/// <summary>
	/// "Easy" caps top speed at 35 and any other stored level at 50; with no preference the cap is
	/// left as it is.
	/// </summary>
	public virtual void SetCarMaxSpeed()
	{
		if (PlayerPrefs.HasKey(Constants.PREF_COMPLEXITY_LEVEL))
		{
			ComplexityLevel = PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL);
			if (ComplexityLevel == "Easy")
				CarMaxSpeed = EASY_MAX_SPEED;
			else
				CarMaxSpeed = HARD_MAX_SPEED;
		}
	}
	public virtual void SetTrafficDensity()
	{
		if (PlayerPrefs.HasKey(Constants.PREF_COMPLEXITY_LEVEL))
		{
			ComplexityLevel = PlayerPrefs.GetString(Constants.PREF_COMPLEXITY_LEVEL);
			if (ComplexityLevel == "Easy")
				trafficDensity = 15;
			else
				trafficDensity = 8;
		}
	}
	public virtual void ResetCarSpeedForFirstPlayer()
	{
		SetCarMaxSpeed();
	}
	/// <summary>
	/// Must run before instantiateGem, which indexes this pool; each gem starts inactive and
	/// rotated 90 degrees on z.
	/// </summary>
	public virtual void LoadGems()
	{
		Debug.Log("Load Gems Called");
		for (int i = 0; i < gemPoolSize; i++)
		{
			GemsArray.Add((GameObject)Instantiate(gem, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 90)));
			GemsArray[i].SetActive(false);
		}
	}
	/// <summary>
	/// Engine plays at full and wind at 80 percent of Constants.soundVolume.
	/// </summary>
	public virtual void setVolumes()
	{
		engineSound.volume = 1 * Constants.soundVolume;
		windSound.volume = 0.8f * Constants.soundVolume;
	}
	public virtual void  Update()
	{
		if (Time.timeScale == 0)
			GetComponent<AudioSource>().volume = 0;
		// After WonRescueMode nothing below runs, so speed, blinking and waypoint checks stop.
		if ((gameWon))
			return;
		// Velocity magnitude times 2.6: a car moving 10 units per second reads 26.
		currentSpeed = GetComponent<Rigidbody>().velocity.magnitude * 2.6f;
		// Adds this frame's movement before lastPosition is overwritten, so the order of these
		// lines matters.
		distanceTravelled += Vector3.Distance(transform.position, lastPosition);
		doSoundChanges();
		lastPosition = transform.position;
		// Top speed starts at 40 and gains 2 per 1000 units: at 2500 units it reaches 45 and at
		// 5000 units 50. On Easy, with a cap of 35, it is capped at once.
		car.maxSpeed = (40 + distanceTravelled / 1000 * 2);
		if (car.maxSpeed > CarMaxSpeed)
			car.maxSpeed = (CarMaxSpeed);
		// Eases toward sliderVal at a factor of 2 per second, so a jump in progress slides
		// smoothly.
		sliderTempVal = Mathf.Lerp(sliderTempVal, sliderVal, 2 * Time.deltaTime);
		cooperSlider.sliderValue = sliderTempVal;
		if (isBlinking)
		{
			// Blinks on a 0.3-second cycle: hidden for the first 0.2 seconds and shown for the
			// last 0.1.
			if (Time.fixedTime % 0.3f < 0.2f)
			{
				foreach (var item in renderers)
				{
					item.enabled = false;
					shadowObject.SetActive(false);
				}
			}
			else
			{
				foreach (var item in renderers)
				{
					item.enabled = true;
					shadowObject.SetActive(true);
				}
			}
		}
		updateCurrentPoint();
	}
	public virtual void doSoundChanges()
	{
		if (Time.timeScale == 0)
		{
			engineSound.volume = 0;
			windSound.volume = 0;
		}
		else
		{
			// Downward speed raises pitch: falling at 5 targets 1.5. The 0.3 * deltaTime factor
			// makes the change gradual, and the clamp keeps pitch between 1 and 2.
			float yVal = -GetComponent<Rigidbody>().velocity.y;
			engineSound.pitch = Mathf.Lerp(engineSound.pitch, 1 + yVal / 10, 0.3f * Time.deltaTime);
			engineSound.pitch = Mathf.Clamp(engineSound.pitch, 1, 2);
			windSound.pitch = Mathf.Lerp(windSound.pitch, 1 + yVal / 10, 0.3f * Time.deltaTime);
			windSound.pitch = Mathf.Clamp(windSound.pitch, 1, 2);
			// Reapplies volumes every unpaused frame, which restores them after a pause muted
			// them.
			setVolumes();
		}
	}
	/// <summary>
	/// Once trafficDensity switches have built up, the count resets and one random side spawns.
	/// With density 7, traffic appears on every seventh switch; otherwise neither side spawns.
	/// </summary>
	public virtual void randomizeTraffic()
	{
		if (tempPointsSwitched >= trafficDensity)
		{
			tempPointsSwitched = 0;
			canSpawnRight = randomBoolean();
			canSpawnLeft = !canSpawnRight;
		}
		else
		{
			canSpawnRight = false;
			canSpawnLeft = false;
		}
	}
	public virtual void updateCurrentPoint()
	{
		float distanceToCurrent = Vector3.Distance(transform.position, currentPoint.position);
		float distanceToNext = Vector3.Distance(transform.position, nextPoint.position);
		// nextPoint being nearer means currentPoint has been passed; both spawn counters then
		// count one switch.
		if (distanceToCurrent > distanceToNext)
		{
			currentPoint = nextPoint;
			tempPointsSwitched++;
			tempGemPointsSwitched++;
			// The number after the reached point, wrapped to 1 past maxWayPoint.
			nextNumber = int.Parse(nextPoint.name) + 1;
			spawnPointNumber = nextNumber - 3;
			if (nextNumber > maxWayPoint)
				nextNumber = 1;
			// With maxWayPoint 200 and nextNumber 50 the slider targets 0.25. At the wrap,
			// nextNumber 1 would give almost zero, so it is forced to a full 1.
			sliderVal = float.Parse(nextNumber.ToString()) / maxWayPoint;
			if (nextNumber == 1)
				sliderVal = 1;
			nextPoint = wayPoints.transform.Find(nextNumber.ToString());
			// TrackGenerator adds and removes track patches by waypoint number.
			trackUpdater.SendMessage("UpdateTracks", nextNumber);
			// Order matters: randomizeTraffic picks the side that instantiateTraffic reads, using
			// the density from the previous switch before updateTrafficDensity recomputes it.
			randomizeTraffic();
			instantiateTraffic();
			updateTrafficDensity();
			instantiateGem();
		}
		// More than 50 units from the current waypoint counts as leaving the track.
		if (distanceToCurrent > 50 && checkWorngWay == true)
		{
			Debug.Log("Calling actionOnCollision    " + distanceToCurrent);
			gameObject.SendMessage("actionOnCollision", true);
		}
	}
	/// <summary>
	/// Ends a rescue run: it stops checks and updates, disables control, camera follow and
	/// collision testing, zeroes inputs, freezes the body and sets timeScale to 0.
	/// </summary>
	public virtual void WonRescueMode()
	{
		gameWon = true;
		checkWorngWay = false;
		((CarMain)GameObject.Find("MAIN").GetComponent(typeof(CarMain))).enabled = false;
		car.steerInput = 0;
		car.motorInput = 0;
		((CamSmoothFollow)Camera.main.GetComponent(typeof(CamSmoothFollow))).enabled = false;
		((CarCollisionTester)gameObject.GetComponent(typeof(CarCollisionTester))).enabled = false;
		GetComponent<Rigidbody>().isKinematic = true;
		Time.timeScale = 0;
	}
	public virtual void toggleHeadLights(bool val)
	{
		headLights.SetActive(val);
    }
	/// <summary>
	/// Density drops by one every 700 units from 7, so 2100 units gives 4. Easy never goes below 7,
	/// so it stays at 7; other levels stop at 4.
	/// </summary>
	public virtual void updateTrafficDensity()
	{
		trafficDensity = (int)(7 - distanceTravelled / 700);
		if (ComplexityLevel == "Easy")
		{
			if (trafficDensity < 7)
				trafficDensity = 7;
		}
		else
		{
			if (trafficDensity < 4)
				trafficDensity = 4;
		}
	}
	public virtual void instantiateTraffic()
	{
		// With nextPoint 20 and TrafficDistance 7, traffic spawns at waypoint 27.
		int index = int.Parse(nextPoint.name) + TrafficDistance;
		if (index > maxWayPoint)
			index -= maxWayPoint;
		else
		{
			// Spawning happens only when the index stays within maxWayPoint, and in rescue mode
			// never within the last 25 waypoints.
			if(index > maxWayPoint-25 && isRescueMode) return;

			// Right-side cars head toward the next higher number, wrapping to 1.
			if (canSpawnRight)
			{
				Transform startPoint = wayPoints.transform.Find(index.ToString());
				int newIndex = index + 1;
				if (newIndex > maxWayPoint)
					newIndex = 1;
				Transform endPoint = wayPoints.transform.Find(newIndex.ToString());
				trafficGenerator.generateRightCar(startPoint, endPoint, speedRightTraffic, maxWayPoint);
			}
			// The left path runs in reverse numbering, so its cars head toward the lower number,
			// wrapping to maxWayPoint.
			if (canSpawnLeft)
			{
				Transform startPoint = leftWayPoints.transform.Find(index.ToString());
				int newIndex = index - 1;
				if (newIndex < 1)
					newIndex = maxWayPoint;
				Transform endPoint = leftWayPoints.transform.Find(newIndex.ToString());
				trafficGenerator.generateLeftCar(startPoint, endPoint, speedLeftTraffic, maxWayPoint);
			}
		}
        }
	/// <summary>
	/// A pickup is placed only every gemDensity switches. Each placement also advances the heart
	/// counter.
	/// </summary>
	public virtual void instantiateGem()
	{
		if (tempGemPointsSwitched >= gemDensity)
		{
			tempGemPointsSwitched = 0;
			tempHeartPointsSwitched += 1;
        }else{
			return;
		}
		// Gems sit GemDistance waypoints past nextPoint, on one random side, 1 unit below the
		// waypoint.
		int index = int.Parse(nextPoint.name) + GemDistance;
		if (index > maxWayPoint)
			index -= maxWayPoint;
		else
		{
			gemAtRight = randomBoolean();
			gemAtLeft = !gemAtRight;
			if (gemAtRight)
			{
				int newIndex = index + 1;
				if (newIndex > maxWayPoint)
					newIndex = 1;
				Transform endPoint = wayPoints.transform.Find(newIndex.ToString());
				Vector3 pos = endPoint.position;
				pos.y -= 1f;
				// A heart replaces the gem once heartDensity placements have built up and
				// carState.minorColls is above 0. If minorColls stays 0, the counter keeps growing
				// until it is not.
				if (tempHeartPointsSwitched >= heartDensity && carState.minorColls > 0)
				{
					Instantiate(heart, pos, Quaternion.Euler(0, 0, 90));
					tempHeartPointsSwitched = 0;
				}
				else
				{
					// Round-robin pool: with 6 gems, the seventh placement moves the first gem,
					// even if it is still active.
					if (LastGemIndex >= GemsArray.Count)
						LastGemIndex = 0;
					GemsArray[LastGemIndex].SetActiveRecursively(true);
					GemsArray[LastGemIndex].transform.position = pos;
					GemsArray[LastGemIndex].transform.rotation = Quaternion.Euler(0, 0, 90);
					LastGemIndex += 1;
				}
			}
			if (gemAtLeft)
			{
				int newIndex = index - 1;
				if (newIndex < 1)
					newIndex = maxWayPoint;
				Transform endPoint = leftWayPoints.transform.Find(newIndex.ToString());
				Vector3 pos = endPoint.position;
				pos.y -= 1f;
				if (tempHeartPointsSwitched >= heartDensity && carState.minorColls > 0)
				{
					Instantiate(heart, pos, Quaternion.Euler(0, 0, 90));
					tempHeartPointsSwitched = 0;
				}
				else
				{
					if (LastGemIndex >= GemsArray.Count)
						LastGemIndex = 0;
					GemsArray[LastGemIndex].SetActiveRecursively(true);
					GemsArray[LastGemIndex].transform.position = pos;
					GemsArray[LastGemIndex].transform.rotation = Quaternion.Euler(0, 0, 90);
					LastGemIndex += 1;
				}
			}
		}
    }
	public virtual void ActionOnCollision()
	{
		// inAction blocks re-entry while a crash is being handled, and gameWon ignores crashes
		// after a win.
		if (!inAction)
			return;
		if ((gameWon))
			return;
		inAction = false;
		if (engineSound)
			engineSound.GetComponent<AudioSource>().Pause();
		if (windSound)
			windSound.GetComponent<AudioSource>().Pause();
		skidObject.SetActive(false);
		// Eases traffic after a crash until updateTrafficDensity recomputes it at the next switch.
		trafficDensity += 1;
		removeTraffic();
		// The camera jumps to currentPoint, 10 units up, before following is turned back on.
		Camera.main.transform.position = currentPoint.position;
		float ys = Camera.main.transform.position.y + 10; Vector3 upCameraPos = Camera.main.transform.position; upCameraPos.y = ys; Camera.main.transform.position = upCameraPos;
		// Leaves the body kinematic; respawn makes it dynamic again after 0.3 seconds.
		resetCarValues();
		((CamSmoothFollow)Camera.main.GetComponent(typeof(CamSmoothFollow))).enabled = true;
		((CarMain)GameObject.Find("MAIN").GetComponent(typeof(CarMain))).enabled = true;
		// decreaseLife returns the lives left. At zero, respawn does not start, so the car stays
		// kinematic with sounds paused.
		int lifes = hudValues.decreaseLife();
		if (lifes > 0)
			StartCoroutine(respawn());
		inAction = true;
	}
	/// <summary>
	/// The final loop shows every renderer and the shadow, because blinking may have ended during a
	/// hidden phase.
	/// </summary>
	public virtual IEnumerator respawn()
	{
		yield return new WaitForSeconds(0.3f);
		if (engineSound)
			engineSound.GetComponent<AudioSource>().Play();
		if (windSound)
			windSound.GetComponent<AudioSource>().Play();
		GetComponent<Rigidbody>().isKinematic = false;
		isBlinking = true;
		yield return new WaitForSeconds(2f);
		isBlinking = false;
		foreach (var item in renderers)
		{
			item.enabled = true;
			shadowObject.SetActive(true);
		}
	}
	/// <summary>
	/// Velocity is zeroed only while the body is still dynamic, and then it is made kinematic. The
	/// car faces FinishLine when the next waypoint is 1, otherwise nextPoint.
	/// </summary>
	public virtual void resetCarValues()
	{
		if (!GetComponent<Rigidbody>().isKinematic)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			GetComponent<Rigidbody>().isKinematic = true;
		}
		car.steerInput = 0;
		car.motorInput = 0;
		transform.position = currentPoint.position;
		if (nextPoint.gameObject.name == "1")
			transform.LookAt(GameObject.Find("FinishLine").transform);
		else
			transform.LookAt(nextPoint);
	}
	/// <summary>
	/// Traffic and gems are only deactivated, so pooled gems remain reusable. Hearts are destroyed,
	/// because each is freshly instantiated.
	/// </summary>
	public virtual void removeTraffic()
	{
		var trafficGO = GameObject.FindGameObjectsWithTag("Traffic");
		for (int i = 0; i < trafficGO.Length; i++)
		{
			trafficGO[i].SetActive(false);
		}
		var gemsGO = GameObject.FindGameObjectsWithTag("Gem");
		for (int i = 0; i < gemsGO.Length; i++)
		{
			gemsGO[i].SetActive(false);
		}
		var healthGO = GameObject.FindGameObjectsWithTag("Health");
		for (int i = 0; i < healthGO.Length; i++)
		{
			Destroy(healthGO[i]);
		}
	}
	public virtual bool randomBoolean()
	{
		return (Random.value < 0.5f ? 0 : 1) != 0;
	}
	public virtual void Main()
	{
    }
}
