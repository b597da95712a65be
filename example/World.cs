// The engine's part, for the example and the tests: builds the objects of the four scenes in code
// (what the editor's scene files hold: names, tags, paths, arrays and references), registers them
// for Application.LoadLevel, and stands in for the vehicle physics and the player's driving.
// Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class World
{
	/// <summary>
	/// Six names, one car object per name in every level, all built inactive; Car then finds the
	/// one that Constants.currentVehicleName names.
	/// </summary>
	public static readonly string[] VehicleNames = { "Kiddie_School", "Cart_Van", "Ambulance", "Convicted_Mover", "Caterpillar", "Peterbilt_379" };
	/// <summary>
	/// Points on each path; it is also each car's maxWayPoint, and every level's wayPointAdditions
	/// list ends at it.
	/// </summary>
	public const int WayPoints = 82;
	/// <summary>
	/// Path puts the circle's centre at (Radius, 0, 0), so point 1 of the right path sits at the
	/// origin and point 1 of a lane 6 path at (-6, 0, 0).
	/// </summary>
	const float Radius = 200;
	/// <summary>
	/// Path to object for the scene being built; each build clears it, so a path never resolves to
	/// an object of the scene before.
	/// </summary>
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	/// <summary>
	/// Per rear wheel, the index AddSkidMark last returned, or -1 after a frame without a mark, so
	/// the marks of consecutive slipping frames chain into one strip.
	/// </summary>
	static readonly Dictionary<WheelCollider, int> lastMark = new Dictionary<WheelCollider, int>();

	/// <summary>A fresh engine with the four scenes registered and scene 0 loaded.</summary>
	public static void Start()
	{
		Host.Reset();
		Host.AddScene("MainMenu", BuildMenu);
		// Registered in this order; the number each level passes to BuildLevel picks its level
		// script (1 LevelLogic, 2 LevelLogicV2, any other LevelLogicV3).
		Host.AddScene("SILVER", () => BuildLevel(1));
		Host.AddScene("DECAYED", () => BuildLevel(2));
		Host.AddScene("WHITE", () => BuildLevel(3));
		Host.Load(0);
	}

	/// <summary>The object at this path, made (active) with its parents if it isn't there yet.</summary>
	static GameObject Go(string path)
	{
		// A cached path returns the same object, so later calls with one path add to and wire up a
		// single object.
		if (made.TryGetValue(path, out var go)) return go;
		// Parents come by recursion: Go("Menu/loadingContent/Dots") makes Dots, then asks for
		// "Menu/loadingContent", which asks for "Menu"; a path without '/' gives cut -1, the whole
		// path as name and no parent.
		int cut = path.LastIndexOf('/');
		go = new GameObject(path.Substring(cut + 1));
		if (cut > 0) go.transform.parent = Go(path.Substring(0, cut)).transform;
		return made[path] = go;
	}

	/// <summary>
	/// Get reuses the first component of type T, so two Add calls on one path share it; the direct
	/// AddComponent calls in Vehicle always add another, as with the car's two audio sources.
	/// </summary>
	static T Add<T>(string path) where T : Component => Get<T>(Go(path));
	static T Get<T>(GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();

	/// <summary>
	/// Go leaves every object active, so whatever must be hidden at load is switched off here,
	/// after the scripts hold their references.
	/// </summary>
	static void Off(params GameObject[] objects)
	{
		foreach (var go in objects) go.SetActive(false);
	}

	/// <summary>Fills each empty object or engine/widget field of a script with a child named after the field.</summary>
	static void Wire(Component script, string path)
	{
		// Only fields still null are filled, so fields set by hand beforehand keep their objects;
		// arrays and value types are skipped, and a component field is filled only when its type
		// is in GameObject's assembly, always with a newly added component. Example: MainMenu's
		// exitMenu becomes the object "Menu/exitMenu".
		foreach (var f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, Go(path + "/" + f.Name));
			else if (f.FieldType == typeof(Transform)) f.SetValue(script, Go(path + "/" + f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly) f.SetValue(script, Go(path + "/" + f.Name).AddComponent(f.FieldType));
	}

	static void Services()
	{
		// The menu and each level both make these five objects; the menu's and HUD's service
		// fields below are pointed at them through the same paths.
		Add<AdmobManager>("AdmobManager");
		Add<InAppManager>("InAppManager");
		Add<TwitterManager>("TwitterManager");
		Add<FBManager>("FBManager");
		Add<UnityAdManager>("UnityAdObj");
	}

	static void Sliders(string settings)
	{
		foreach (var volume in new[] { "Music", "Sound" })
		{
			// Each slider gets a Settings script on its own object, and onChange calls musicVolume
			// or fxSound on it; UIProgressBar.value runs onChange only when the value actually
			// changes, so setting a slider to its current value calls nothing.
			var slider = Add<UISlider>(settings + "/Panel/Slider-" + volume);
			var save = Add<Settings>(settings + "/Panel/Slider-" + volume);
			slider.onChange.Add(new EventDelegate(volume == "Music" ? save.musicVolume : save.fxSound));
		}
	}

	static void BuildMenu()
	{
		// Cleared first so Go never hands back an object of the scene being left.
		made.Clear();
		var cam = Go("UI Root/Camera");
		// Tagged so Camera.main, which looks for an enabled camera tagged "MainCamera", finds it.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Add<AudioSource>("BackgroundMusic");
		Add<MusicSoundManager>("BackgroundMusic");
		Services();
		Add<RateUs>("RateUs");
		Add<JSUseExample>("PlayServices");
		Add<PlayServices>("PlayServices");
		Add<CloudRotate>("Clouds");

		var m = Add<MainMenu>("Menu");
		// Set by hand before Wire, which leaves non-null fields alone, so these point at the
		// shared service objects rather than new "Menu/..." children.
		m.TwitterManager = Go("TwitterManager");
		m.FBManager = Go("FBManager");
		m.InAppManager = Go("InAppManager");
		m.PlayServiceMang = Go("PlayServices");
		m.RateUsAndroid = Go("RateUs");
		m.AdMobMang = Go("AdmobManager");
		m.settingMenu = Go("UI Root/Camera/Anchor-Setting");
		Sliders("UI Root/Camera/Anchor-Setting");
		foreach (var button in new[] { "tiltBtn", "touchBtn", "KmBtn", "MilesBtn" })
			typeof(MainMenu).GetField(button).SetValue(m, Go("UI Root/Camera/Anchor-Setting/Panel/" + button));
		m.cars = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Six slots, each a CarN inside its own AnchorN with a Sprite child, as many as
			// VehicleNames.
			Add<UIAnchor>("Menu/gameSelector/Anchor" + i);
			Add<UISprite>("Menu/gameSelector/Anchor" + i + "/Car" + i + "/Sprite");
			m.cars[i] = Go("Menu/gameSelector/Anchor" + i + "/Car" + i);
		}
		// Indexed like cars: slot 0 starts unlocked and costs 0, slot 5 costs 800.
		m.carsUnlocked = new[] { true, false, false, false, false, false };
		m.prices = new[] { 0, 150, 300, 450, 600, 800 };
		m.LevelSelectorScrollView = Add<UIPanel>("Menu/acheivemntSelector/ScrollView").gameObject;
		m.loadingBar = Add<UISlider>("Menu/loadingContent/Bar");
		Add<UILabel>("Menu/loadingContent/Dots");
		Add<LoadingDots>("Menu/loadingContent/Dots");
		Add<CarSelection>("Menu/gameSelector");
		// After the hand-set fields and before Off, which needs fields that Wire fills, such as
		// exitMenu and helpMenu.
		Wire(m, "Menu");
		Off(m.settingMenu, m.exitMenu, m.loadingContent, m.helpMenu, m.storeMenu, m.modeChooser, m.acheivemntSelector,
			m.gameSelector, m.LevelSelectPopup, m.TrackSelectorUI, m.lockImage, m.removeAdPopup, m.StarterInAppPopup,
			m.SuperInAppPopup, m.MegaInAppPopup, m.SuperMegaInAppPopup, m.JumboInAppPopup, m.TwitterInAppPopup,
			m.FBInAppPopup, m.GTAdGameObj);

		var title = Add<positionAnimation>("Menu/mainMenu/Title");
		title.toPos = new Vector2(0, 200);
		title.increaseY = true;
		title.speed = 40;
		title.waitTime = 0.5f;
		Add<LeftToRightAnimation>("Menu/mainMenu/Buttons").startValue = -800;
		var popup = Add<ScaleAnimator>("Menu/exitMenu/Popup");
		popup.fromScale = 0.5f;
		popup.addFactor = 0.05f;
	}

	static void BuildLevel(int scene)
	{
		// made is cleared for the same reason as in BuildMenu, lastMark because its keys are the
		// previous level's wheels.
		made.Clear();
		lastMark.Clear();
		var cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, -20);
		var camera = cam.AddComponent<Camera>();
		cam.AddComponent<CamSmoothFollow>();
		var shaker = cam.AddComponent<ShakeCamera>();
		cam.AddComponent<CameraMovement>();
		var carMain = Add<CarMain>("MAIN");
		// Drive moves the car only while this CarMain is enabled and canSendInput is true.
		carMain.canSendInput = true;
		Add<AudioSource>("BackgroundMusic");
		Add<MusicSoundManager>("BackgroundMusic");
		Add<Sound>("BackgroundMusic").car = Add<AudioSource>("MAIN");
		Add<GUIText>("FPS");
		Add<FramesPerSecond>("FPS");
		Services();
		Add<DeadTime>("StartBanner").deadTime = 3;
		foreach (var n in new[] { "Marker_1", "Marker_2", "Marker_3" }) Go("Markers/" + n);
		Add<NameChanger>("Markers");
		foreach (var n in new[] { "A", "B", "C" }) Go("Signs/" + n);
		Add<NameChangerAdder>("Signs");

		// Drive reports the car staying on this "Road" object every frame its body isn't
		// kinematic.
		Add<Collider>("Track/Road").tag = "Road";
		// Right lane at radius 200, left lanes at 206; LP repeats LeftPath point for point, and
		// its points 10 and 9 are handed out below.
		Path("RightPath", 0, false);
		Path("LeftPath", 6, true);
		Path("LP", 6, true);
		Add<Collider>("FinishLine").isTrigger = true;
		var end = Add<GameEndCollider>("FinishLine");
		end.hud = Go("HUD");

		var trafficList = Enumerable.Range(0, 3).Select(TrafficPrefab).ToArray();
		var traffic = Add<TrafficGenerator2>("TrafficGenerator");
		traffic.trafficList = trafficList;
		var debug = Add<ac>("TrafficDebug");
		debug.spawnPointLeft = Go("LP/10").transform;
		// The target is the point numbered one below the spawn point.
		debug.targetPointLeft = Go("LP/9").transform;
		debug.traffic = trafficList[0];
		var patches = Add<TrackGenerator>("TrackGenerator");
		patches.trackPatches = new[] { Host.Prefab("Set_01"), Host.Prefab("Set_02") };
		patches.addPointIndexes = new[] { 6, 45 };
		patches.removePointIndexes = new[] { 9, 60 };
		foreach (var n in new[] { 16, 20, 24, 28 })
		{
			Add<Collider>("Ramps/" + n).isTrigger = true;
			// Each ramp is a trigger whose ground and new section start hidden while its old
			// section stays active.
			var ramp = Add<TrackEnabler>("Ramps/" + n);
			ramp.ground = Go("Ramps/Ground" + n);
			ramp.enableTrack = Go("Ramps/Section" + n);
			ramp.disableTrack = Go("Ramps/OldSection" + n);
			Off(ramp.ground, ramp.enableTrack);
		}

		var hud = Add<HUDValues>("HUD");
		Add<AudioSource>("HUD");
		Add<UILabel>("HUD/Distance");
		Add<UILabel>("HUD/Gem");
		hud.car = carMain;
		// These four HUD fields share names with the objects Services already made, so Go returns
		// those.
		foreach (var service in new[] { "InAppManager", "TwitterManager", "FBManager", "UnityAdObj" })
			typeof(HUDValues).GetField(service).SetValue(hud, Go(service));
		// Three lives and three matching lost markers; the lost ones are hidden once Wire has run.
		hud.lives = Enumerable.Range(0, 3).Select(i => Go("HUD/Lives/Life" + i)).ToArray();
		hud.lifeFinish = Enumerable.Range(0, 3).Select(i => Go("HUD/Lives/Lost" + i)).ToArray();
		// badge-1 to badge-25, as many as Constants.Achievements has names.
		hud.badgesName = Enumerable.Range(1, 25).Select(i => "badge-" + i).ToArray();
		Add<UIButton>("HUD/buyLifeBtn");
		Add<UIButton>("HUD/buyHealthBtn");
		var gameOver = Add<GameOverMenu>("HUD/gameOverMenu");
		Wire(gameOver, "HUD/gameOverMenu");
		// As Go caches by path, Wire fills hud.gameOverMenu and hud.buyHealthBtn with the same
		// objects that already carry the GameOverMenu script and the UIButton.
		Wire(hud, "HUD");
		Off(hud.lifeFinish);
		Off(hud.gameOverMenu, hud.notEnoughGemsScreen, hud.continueScreen, hud.tutorialScreen, hud.rescueGameOver,
			hud.wonScreen, hud.screenBlur, hud.animGem, hud.buyHealthBtn, hud.removeAdPopup, hud.StarterInAppPopup,
			hud.SuperInAppPopup, hud.MegaInAppPopup, hud.SuperMegaInAppPopup, hud.JumboInAppPopup, hud.TwitterInAppPopup,
			hud.FBInAppPopup);
		Add<ThumbChanger>("HUD/Thumb").thumbSprite = Add<UISprite>("HUD/Thumb/Icon");
		// Handed to every car's GameLogics as cooperSlider.
		var progress = Add<UISlider>("HUD/Progress");

		var pause = Add<Pause>("PauseManager");
		Add<AudioSource>("PauseManager");
		// Pause shares the HUD's game-over menu and blur objects, so hiding them once hides them
		// for both scripts.
		pause.gameOverMenu = hud.gameOverMenu;
		pause.screenBlur = hud.screenBlur;
		pause.settingsMenu = Go("UI Root-Scene/Camera/Anchor-Setting");
		Sliders("UI Root-Scene/Camera/Anchor-Setting");
		pause.pauseCollider = Add<BoxCollider>("PauseManager/PauseButton");
		pause.pauseCollider.transform.position = new Vector3(0, 1000, 0);
		Wire(pause, "PauseManager");
		Off(pause.settingsMenu, pause.storeMenu, pause.ConfirmationMsg, pause.RestartConfirmationObj, pause.InfoMsgPopup, pause.GTAdGameObj);

		// Drive finds it by this name every frame.
		Add<Skidmarks>("Skidmarks");
		var gem = Host.Prefab("Gem");
		// CarPickup reacts to triggers tagged "Gem" and "Health", so both prefabs get these tags
		// and trigger colliders.
		gem.tag = "Gem";
		gem.AddComponent<Collider>().isTrigger = true;
		gem.AddComponent<GemLookAt>();
		var heart = Host.Prefab("Heart");
		heart.tag = "Health";
		heart.AddComponent<Collider>().isTrigger = true;

		// One car per VehicleNames entry, in that order, each sharing the same gem, heart and
		// progress slider.
		Add<VehicleActivator>("VehicleActivator").vehicles = VehicleNames.Select(name =>
		{
			var car = Vehicle(name, hud, shaker, traffic, patches.gameObject);
			var logic = car.GetComponent<GameLogics>();
			logic.gem = gem;
			logic.heart = heart;
			logic.cooperSlider = progress;
			car.SetActive(false);
			return car;
		}).ToArray();

		Component level;
		// Only scene 1's LevelLogic gets extra tracks, ground offsets and an end point; each
		// variant gets the HUD link, compliments and its own four loss rows.
		if (scene == 1)
		{
			var l = Add<LevelLogic>("LevelLogic");
			hud.levelLogic = l;
			l.hud = hud;
			l.additionalTracks = new[] { Go("Track/Extra1"), Go("Track/Extra2") };
			Off(l.additionalTracks);
			l.groundYAddition = new[] { 0f, -2f, -4f };
			l.ground = Go("Track/Ground");
			l.wayPointAdditions = new[] { 40, 60, 82 };
			l.endPoint = Go("FinishLine");
			l.compliments = new[] { "Great!", "Awesome!", "Superb!" };
			l.LostConditions = Rows();
			level = l;
		}
		else if (scene == 2)
		{
			var l = Add<LevelLogicV2>("LevelLogic");
			hud.levelLogicV2 = l;
			l.hud = hud;
			l.wayPointAdditions = new[] { 30, 50, 70, 82 };
			l.compliments = new[] { "Great!", "Awesome!", "Superb!" };
			l.LostConditions = Rows();
			level = l;
		}
		else
		{
			var l = Add<LevelLogicV3>("LevelLogic");
			hud.levelLogicV3 = l;
			l.hud = hud;
			l.wayPointAdditions = new[] { 30, 50, 70, 82 };
			l.compliments = new[] { "Great!", "Awesome!", "Superb!" };
			l.LostConditions = Rows();
			level = l;
		}
		Wire(level, "LevelLogic");
		// Go returns the objects Wire made for fields of these names, or makes them if the script
		// has no such field; either way they start hidden.
		Off(Go("LevelLogic/completedMenu"), Go("LevelLogic/inCompleteMenu"), Go("LevelLogic/EmptyMsg"));
		var won = Add<WinLossScaleAnimator>("LevelLogic/completedMenu");
		won.cam = camera;
		won.fromScale = 0.5f;
		won.addFactor = 0.05f;
	}

	/// <summary>The four goal rows of the loss menu, each with a "Sprite" and a "Label".</summary>
	static GameObject[] Rows() => Enumerable.Range(0, 4).Select(i =>
	{
		var row = "LevelLogic/inCompleteMenu/Condition" + i;
		Add<UISprite>(row + "/Sprite");
		Add<UILabel>(row + "/Label");
		// Hidden itself as well as through its hidden inCompleteMenu parent.
		Off(Go(row));
		return Go(row);
	}).ToArray();

	/// <summary>Waypoints "1".."82" on a circle; the left lane is 6 units outside the right one.</summary>
	static void Path(string name, float lane, bool isLeft)
	{
		for (int i = 1; i <= WayPoints; i++)
		{
			// One step is 2π/82, point i sits i - 1 steps round: right path point 42 is at angle
			// π, giving (400, 0, 0); with lane 6 it is (406, 0, 0).
			float angle = (i - 1) * 2 * (float)System.Math.PI / WayPoints;
			var point = Go(name + "/" + i);
			point.transform.position = new Vector3(Radius - (Radius + lane) * (float)System.Math.Cos(angle), 0, (Radius + lane) * (float)System.Math.Sin(angle));
			point.AddComponent<Collider>().isTrigger = true;
			// Each point is a trigger whose PathUpdater knows which lane it belongs to.
			point.AddComponent<PathUpdater>().isLeft = isLeft;
		}
	}

	static GameObject TrafficPrefab(int number)
	{
		var car = Host.Prefab("Traffic" + number);
		car.tag = "Traffic";
		car.AddComponent<Rigidbody>();
		// A box collider, the only shape Physics.Raycast tests here.
		car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		car.AddComponent<AudioSource>();
		var script = car.AddComponent<VehicleScript>();
		script.rotationSpeed = 1;
		script.tyres = Enumerable.Range(0, 4).Select(i => Host.Prefab("Tyre" + i)).ToArray();
		script.center = Host.Prefab("Center");
		// Tyres and centre become children of the car, so they move with it.
		foreach (var part in script.tyres.Append(script.center)) part.transform.parent = car.transform;
		return car;
	}

	static GameObject Vehicle(string name, HUDValues hud, ShakeCamera shaker, TrafficGenerator2 traffic, GameObject trackUpdater)
	{
		var car = Go(name);
		car.tag = "PlayerCar";
		// Path must have run first, as BuildLevel ensures: the car starts on right point 3 facing
		// point 4.
		car.transform.position = Go("RightPath/3").transform.position;
		car.transform.LookAt(Go("RightPath/4").transform);
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		car.AddComponent<AudioSource>();
		car.AddComponent<AudioSource>();
		var control = car.AddComponent<CarControl>();
		var logic = car.AddComponent<GameLogics>();
		var tester = car.AddComponent<CarCollisionTester>();
		car.AddComponent<CarPickup>().hud = hud;
		car.AddComponent<HornManager>().center = Go(name + "/Center");
		Go(name + "/Center").transform.localPosition = new Vector3(0, 1, 2.5f);
		logic.car = control;
		logic.renderers = new Renderer[] { Add<MeshRenderer>(name + "/Body") };
		logic.wayPoints = Go("RightPath");
		logic.leftWayPoints = Go("LeftPath");
		logic.trafficGenerator = traffic;
		logic.carState = tester;
		logic.trackUpdater = trackUpdater;
		logic.headLights = Go(name + "/HeadLights");
		logic.hudValues = hud;
		logic.skidObject = Go(name + "/SkidSound");
		logic.shadowObject = Go(name + "/Shadow");
		logic.maxWayPoint = WayPoints;
		Add<AudioSource>(name + "/SkidSound");
		Add<SkidSoundController>(name + "/SkidSound");
		// Only the two rear wheels get colliders and skid mark scripts; Wheels finds them by these
		// names.
		foreach (var wheel in new[] { "WheelRL", "WheelRR" })
		{
			var marks = Add<SkidMarks>(name + "/" + wheel);
			marks.CorrespondingCollider = Add<WheelCollider>(name + "/" + wheel);
			marks.skidMarkPrefab = Go(name + "/" + wheel + "/Marks");
			marks.skidSound = logic.skidObject;
		}
		Go(name + "/WheelRL").transform.localPosition = new Vector3(-1, 0, -1.5f);
		Go(name + "/WheelRR").transform.localPosition = new Vector3(1, 0, -1.5f);
		tester.car = control;
		// Add reuses these HUD sprites and the animator, so all six cars' testers share the same
		// ones.
		tester.pessangers = new[] { Add<SpriteRenderer>("HUD/Passengers/P1"), Add<SpriteRenderer>("HUD/Passengers/P2") };
		tester.engineSmoke = Go(name + "/Smoke");
		tester.WarningSign = Go("HUD/Warning");
		tester.animator = Add<Animator>("HUD/Warning");
		tester.cameraShaker = shaker;
		// Wire(hud) has already filled buyHealthBtn by the time vehicles are built.
		tester.healthRecoverBtn = hud.buyHealthBtn;
		Add<Collider>(name + "/FrontHorn").isTrigger = true;
		Add<FrontHornScript>(name + "/FrontHorn");
		Add<Collider>(name + "/Destroyer").isTrigger = true;
		Add<TrafficDestroyer>(name + "/Destroyer");
		Go(name + "/Destroyer").transform.localPosition = new Vector3(0, 0, -10);
		return car;
	}

	/// <summary>The player's car: the one object named after the chosen vehicle.</summary>
	public static GameObject Car => GameObject.Find(Constants.currentVehicleName);

	/// <summary>
	/// Needs an active car with both rear wheels; Drive calls it only after finding one.
	/// </summary>
	static WheelCollider[] Wheels(GameObject car) => new[] { "WheelRL", "WheelRR" }.Select(w => car.transform.Find(w).GetComponent<WheelCollider>()).ToArray();

	/// <summary>
	/// n frames in which the car, while it may move, heads for its next waypoint at its top speed on
	/// the road (touching "Road"); slipping wheels lay skid marks, as the vehicle physics would.
	/// </summary>
	public static void Drive(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Looked up every frame, so a car switched on or off during the run is followed; with
			// none active the frame still passes.
			var car = Car;
			// Its first waypoint is set in its Start, in the first frame after a load.
			var next = car ? car.GetComponent<GameLogics>().nextPoint : null;
			if (next)
			{
				var main = GameObject.Find("MAIN").GetComponent<CarMain>();
				var to = next.position - car.transform.position;
				// Flattened so the car heads level even toward a waypoint at another height.
				to.y = 0;
				// No movement while the body is kinematic, CarMain is off or can't send input, or
				// time is stopped; frames still pass.
				if (!car.rigidbody.isKinematic && main.enabled && main.canSendInput && Time.timeScale > 0)
				{
					// Speed is maxSpeed / 2.6: a maxSpeed of 130 gives 50 units a second.
					car.rigidbody.velocity = to.normalized * (car.GetComponent<CarControl>().maxSpeed / 2.6f);
					car.transform.LookAt(car.transform.position + to);
				}
				// Road contact is reported whenever the body isn't kinematic, even when the other
				// conditions held it still.
				if (!car.rigidbody.isKinematic) Host.Stay(car, GameObject.Find("Track/Road"));
				var skidmarks = GameObject.Find("Skidmarks").GetComponent<Skidmarks>();
				foreach (var wheel in Wheels(car))
				{
					float slip = Mathf.Abs(wheel.hit.sidewaysSlip);
					int last = lastMark.TryGetValue(wheel, out var index) ? index : -1;
					// Slip above 1 lays a mark, passing slip - 1 (0.5 for a slip of 1.5) and
					// chaining to the wheel's previous mark; slip of 1 or less stores -1, so the
					// next mark starts a new strip.
					lastMark[wheel] = slip > 1 ? skidmarks.AddSkidMark(wheel.transform.position, Vector3.up, slip - 1, 0.3f, last) : -1;
				}
			}
			Host.Frame();
		}
	}

	/// <summary>The sideways slip of the car's wheels.</summary>
	public static void Slip(float slip)
	{
		// Both rear wheels; the value stays until changed and is what GetGroundHit reports.
		foreach (var wheel in Wheels(Car)) wheel.hit.sidewaysSlip = slip;
	}

	/// <summary>The car hits an object with this tag (made if none is active), losing speed by change.</summary>
	public static void Hit(string tag, float change)
	{
		var other = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault();
		if (!other)
		{
			other = new GameObject(tag) { tag = tag };
			other.AddComponent<Collider>();
		}
		// The third argument points straight back from the car, change long: a change of 10 on a
		// car facing +z gives (0, 0, -10).
		Host.Collide(Car, other, Car.transform.forward * -change);
	}
}
