// The scenes and prefabs, laid out in code: the objects, components and field values that the scripts use.
// Nothing is drawn, so a sprite or picture is a blank placeholder object.
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// Scene order sets the index: StartSurface 0, ChooseLevel 1, Setting 2, Help 3, LoadScene 4,
	/// Level1 to Level20 at 5 to 24, and tk2dDemo at 25.
	/// </summary>
	public static void Register()
	{
		// Host.Start calls this on every restart. Clearing first keeps the list from growing and
		// shifting the indexes.
		Engine.scenes.Clear();
		Engine.scenes.Add(new("StartSurface", StartSurface));
		Engine.scenes.Add(new("ChooseLevel", ChooseLevel));
		Engine.scenes.Add(new("Setting", Setting));
		Engine.scenes.Add(new("Help", Help));
		Engine.scenes.Add(new("LoadScene", () => Go("LoadScene").AddComponent<LoadingWidgetInstance>()));
		// All twenty level scenes are built by the same Level method, so they differ only by name.
		for (int n = 1; n <= 20; n++) Engine.scenes.Add(new("Level" + n, Level));
		Engine.scenes.Add(new("tk2dDemo", Demo));
		// The keys are Resources paths. Resources.Load finds a builder here and wraps it in a
		// Prefab; any other path gives null.
		Engine.prefabs["Prefab/Loading"] = Loading;
		Engine.prefabs["Prefab/WinMenu"] = WinMenu;
		Engine.prefabs["housead"] = () => Go("housead");
	}

	/// <summary>
	/// x, y and z are a local position, so under a parent they are offsets from it. With no parent
	/// the object is top-level.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The x, y and z values are the box size, not a position. Pass true as trigger to make the box
	/// a trigger rather than a solid collider.
	/// </summary>
	static Collider Box(GameObject go, float x, float y, float z, bool trigger = false)
	{
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static tk2dUIItem Item(string name, GameObject parent) { return Go(name, parent).AddComponent<tk2dUIItem>(); }

	/// <summary>
	/// Each sprite gets its own Renderer on the same object.
	/// </summary>
	static tk2dSprite Sprite(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = Go(name, parent, x, y);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dSprite>();
	}

	static tk2dTextMesh Text(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<tk2dTextMesh>();
	}

	static AudioSource Sound(string name, GameObject parent) { return Go(name, parent).AddComponent<AudioSource>(); }

	static tk2dTiledSprite Bar(string name, GameObject parent)
	{
		tk2dTiledSprite bar = Go(name, parent).AddComponent<tk2dTiledSprite>();
		// The bar starts zero wide and 20 high.
		bar.dimensions = new Vector2(0, 20);
		return bar;
	}

	static tk2dUIToggleButton Toggle(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		tk2dUIToggleButton toggle = go.AddComponent<tk2dUIToggleButton>();
		toggle.uiItem = go.AddComponent<tk2dUIItem>();
		toggle.onStateGO = Sprite(name + "On", go).gameObject;
		toggle.offStateGO = Sprite(name + "Off", go).gameObject;
		// IsOn is set last, after both state objects are assigned.
		toggle.IsOn = true;
		return toggle;
	}

	static tk2dButton Button(string name, GameObject parent, GameObject target = null, string message = "")
	{
		GameObject go = Go(name, parent);
		go.AddComponent<tk2dSprite>();
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	/// <summary>A path through nodes given relative to its own position.</summary>
	static CountSplineLength Path(string name, GameObject parent, float x, float z, params float[] nodes)
	{
		// Each pair of numbers in nodes is an x, z offset for one child node, so nodes needs an
		// even count. The child order is the order along the path, since Spline reads its children
		// in order.
		GameObject go = Go(name, parent, x, 0, z);
		Spline spline = go.AddComponent<Spline>();
		for (int i = 0; i < nodes.Length; i += 2) Go(name + "_" + i / 2, go, nodes[i], 0, nodes[i + 1]);
		CountSplineLength length = go.AddComponent<CountSplineLength>();
		length.spline = spline;
		return length;
	}

	/// <summary>
	/// The MainCamera tag, together with an enabled Camera on an active object, is what Camera.main
	/// looks for.
	/// </summary>
	static GameObject MainCamera(float x = 0, float y = 0, float z = -10)
	{
		GameObject go = Go("Main Camera", null, x, y, z);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<AudioSource>().loop = true;
		return go;
	}

	static void StartSurface()
	{
		MainCamera();
		GameObject root = Go("StartSurfaceMenu");
		root.AddComponent<GameData>();
		root.AddComponent<SetEnglishVersion>();
		StartSurfaceControl menu = root.AddComponent<StartSurfaceControl>();
		menu.b_StartGame = Item("Start", root);
		menu.b_MoreGame = Item("MoreGames", root);
		menu.b_Setting = Item("Setting", root);
		menu.b_Help = Item("Help", root);
		GameObject box = Go("Box", root, 0.8f, -0.3f);
		StartSurfaceButtonControl opener = box.AddComponent<StartSurfaceButtonControl>();
		opener.animator = box.AddComponent<tk2dSpriteAnimator>();
		opener.t_Pic = Sprite("BoxPicture", box, 0, 0.2f);
		opener.t_txt = Sprite("BoxText", box, 0, 0.4f);
		// Clicking the box calls OpenBox on its StartSurfaceButtonControl directly through the
		// item's OnClick event.
		box.AddComponent<tk2dUIItem>().OnClick += () => opener.OpenBox();
		GameObject logo = Sprite("Logo", root, 0, 0.6f).gameObject;
		logo.AddComponent<FlashControlScale>().rotateSpeed = 1;
	}

	static void ChooseLevel()
	{
		MainCamera();
		GameObject root = Go("ChooseLevelMenu");
		ChooseLevelControl menu = root.AddComponent<ChooseLevelControl>();
		menu.b_Goback = Item("Back", root);
		menu.pagesParent = Go("Pages", root);
		// -3.3 is the same as the page spacing used for the buttons below.
		menu.positionLimit = new Vector2(-3.3f, 0);
		for (int n = 1; n <= 20; n++)
		{
			int i = n - 1;
			// Ten buttons a page, in a 5 by 2 grid, with pages 3.3 apart in x. For example, n 1 (i
			// 0) sits at (-1.2, 0.3), n 7 (i 6) at (-0.6, -0.3), and n 13 (i 12) at (3.3, 0.3) on
			// the second page.
			GameObject go = Go("Button_" + n, menu.pagesParent, i / 10 * 3.3f + i % 5 * 0.6f - 1.2f, i % 10 < 5 ? 0.3f : -0.3f);
			LevelButtonControl button = go.AddComponent<LevelButtonControl>();
			button.button = go.AddComponent<tk2dUIItem>();
			button.levelNum = Text("Number_" + n, go);
			button.lockLevel = Sprite("Lock_" + n, go);
			tk2dSprite[] stars = new tk2dSprite[3];
			for (int s = 0; s < 3; s++)
			{
				// Three stars under each button, at x -0.1, 0 and 0.1 and at y -0.15.
				stars[s] = Sprite("Star" + (s + 1) + "_" + n, go, s * 0.1f - 0.1f, -0.15f);
				stars[s].spriteNames = new[] { "DarkStar", "LightStar" };
			}
			button.star1 = stars[0];
			button.star2 = stars[1];
			button.star3 = stars[2];
		}
	}

	static void Setting()
	{
		MainCamera();
		GameObject root = Go("SettingMenu");
		root.AddComponent<SettingControl>().b_Goback = Item("Back", root);
		// The music slider sits above the sound slider, at y 0.3 against -0.3.
		Slider("MusicSlider", root, true, 0.3f);
		Slider("SoundSlider", root, false, -0.3f);
	}

	static void Slider(string name, GameObject parent, bool isMusic, float y)
	{
		GameObject go = Go(name, parent, 0, y);
		SettingItemControl slider = go.AddComponent<SettingItemControl>();
		slider.isMusic = isMusic;
		slider.tileSprite = Bar(name + "Bar", go);
		slider.LimitLength = 200;
		slider.LimitPosition = new Vector2(-1, 1);
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		// The slider's own handlers run on the item's down and release events.
		item.OnDown += slider.OnDown;
		item.OnRelease += slider.OnRelease;
	}

	static void Help()
	{
		MainCamera();
		GameObject root = Go("HelpMenu");
		root.AddComponent<HelpControl>().b_Goback = Item("Back", root);
	}

	static GameObject Loading()
	{
		GameObject root = Go("Loading");
		LoadingWidgetControl loading = root.AddComponent<LoadingWidgetControl>();
		loading.tileSprite = Bar("LoadingBar", root);
		// The loading bar's limit is 400, twice the settings sliders' 200. The progress sprite's
		// maxWidth matches it.
		loading.LimitLength = 400;
		loading.loadingCar = Go("LoadingCar", root, -1, 0);
		loading.limitPosition = new Vector2(-1, 1);
		GameObject progress = Go("Progress", root);
		progressControl control = progress.AddComponent<progressControl>();
		control.progressSprite = progress.AddComponent<tk2dTiledSprite>();
		control.maxWidth = 400;
		return root;
	}

	static GameObject WinMenu()
	{
		GameObject root = Go("WinMenu");
		GameWinMenu menu = root.AddComponent<GameWinMenu>();
		menu.s1 = Sprite("WinStar1", root).gameObject;
		menu.s2 = Sprite("WinStar2", root).gameObject;
		menu.s3 = Sprite("WinStar3", root).gameObject;
		menu.nextButton = Item("Next", root);
		menu.resetButton = Item("WinRetry", root);
		menu.chooseButton = Item("WinChoose", root);
		menu.backButton = Item("WinHome", root);
		menu.starSound = Sound("StarSound", root);
		menu.winSound = Sound("WinSound", root);
		return root;
	}

	static void Demo()
	{
		GameObject spinner = Go("Spinner");
		spinner.AddComponent<tk2dDemoButtonController>();
		// Each button's message name is the text sent to the spinner or reload object when the
		// button is used. The Demo scene has no camera.
		Button("SpinLeft", null, spinner, "SpinLeft");
		Button("SpinRight", null, spinner, "SpinRight");
		Button("StopSpin", null, spinner, "StopSpinning");
		GameObject reload = Go("Reload");
		reload.AddComponent<tk2dDemoReloadController>();
		Button("ReloadButton", null, reload, "Reload");
	}

	/// <summary>
	/// Every level: the bus starts at the origin facing +Z, the get-on stop is at z 60 and the get-off stop at z
	/// 160, with the dog, a building, a pedestrian and a movable obstacle beside the road.
	/// </summary>
	static void Level()
	{
		// The level camera starts at (0, 5, -10). This is where GodPoint sits relative to the car,
		// since the car is built at the origin.
		GameObject cameraGo = Go("Main Camera", null, 0, 5, -10);
		cameraGo.tag = "MainCamera";
		cameraGo.AddComponent<Camera>();
		cameraGo.AddComponent<CameraConfig>();
		CameraFollow follow = cameraGo.AddComponent<CameraFollow>();
		// The UI camera and the HUD are both lifted to y 1000, away from the road. The HUD sits 10
		// units ahead of that camera in z.
		GameObject uiCamera = Go("UICamera", null, 0, 1000, -10);
		uiCamera.AddComponent<Camera>();

		GameObject carGo = Go("Car");
		carGo.AddComponent<Rigidbody>();
		Box(carGo, 2, 2, 5);
		Car car = carGo.AddComponent<Car>();
		car.motoSound = carGo.AddComponent<AudioSource>();
		Box(Go("CarParkingCollider", carGo), 1, 1, 5, true);
		// The wheels sit at x ±1 and z ±2, near the corners of the 2 by 5 body box.
		car.wfl = Go("WheelFL", carGo, -1, 0, 2).AddComponent<WheelCollider>();
		car.wfr = Go("WheelFR", carGo, 1, 0, 2).AddComponent<WheelCollider>();
		car.wbl = Go("WheelBL", carGo, -1, 0, -2).AddComponent<WheelCollider>();
		car.wbr = Go("WheelBR", carGo, 1, 0, -2).AddComponent<WheelCollider>();
		car.leftLight = Sprite("LeftLight", carGo, -1, 0.5f);
		car.rightLight = Sprite("RightLight", carGo, 1, 0.5f);
		car.godPoint = Go("GodPoint", carGo, 0, 5, -10);
		car.fistCamera = Go("DriverCamera", carGo, 0, 2, 1).AddComponent<Camera>();

		// Each stop has two trigger cubes at z -2 and +2 around it. So the get-on cubes are at
		// world z 58 and 62, and the get-off cubes at 158 and 162.
		StopStage getOn = Stop("GetOnStop", 60, true);
		Stop("GetOffStop", 160, false);

		GameObject group = Go("Passagers", null, 5, 0, 60);
		// The passengers stand at (5, 0, 59) and (5, 0, 61), beside the get-on stop.
		PassagerControl[] passagers = { Passager("Passager1", group, -1), Passager("Passager2", group, 1) };
		GameObject random = Go("RandomSpline");
		RandomSpline spline = random.AddComponent<RandomSpline>();
		spline.passagers = passagers;
		// Each get-on path begins at its passenger. GetOnPath1 runs (5, 59) to (3, 59) to (1.5,
		// 60); GetOnPath2 runs (5, 61) to (3, 61) to (1.5, 60). Both end at x 1.5, just outside
		// the car's side at x 1.
		spline.getOnSplines = new[] { Path("GetOnPath1", random, 5, 59, 0, 0, -2, 0, -3.5f, 1), Path("GetOnPath2", random, 5, 61, 0, 0, -2, 0, -3.5f, -1) };
		spline.getOffPathGameObject = Go("GetOffPaths");
		// These paths are placed relative to GetOffPaths, which is built at the origin. Each leads
		// from x 1.5 out to x 5, one ending at z -1 and the other at z +1.
		spline.getOffSplines = new[] { Path("GetOffPath1", spline.getOffPathGameObject, 1.5f, 0, 0, 0, 1.5f, -1, 3.5f, -1), Path("GetOffPath2", spline.getOffPathGameObject, 1.5f, 0, 0, 0, 1.5f, 1, 3.5f, 1) };
		// These arrays have one entry per path, all zero as built.
		spline.getOnSpeed = new float[2];
		spline.getOffSpeed = new float[2];

		LevelPathFreshControl route = Go("LevelPath").AddComponent<LevelPathFreshControl>();
		// RouteOn runs from the origin to z 60, the get-on stop. RouteOff runs from z 60 to z 160,
		// the get-off stop.
		route.getOnStationPath = Path("RouteOn", route.gameObject, 0, 0, 0, 0, 0, 60);
		route.getOffStationPath = Path("RouteOff", route.gameObject, 0, 60, 0, 0, 0, 100);
		route.splinePercents = new float[2];

		Dog();
		// A Building that is 8 by 10 by 8 ends up centred at y 5, through Obstacle.
		Obstacle("Building", 15, 100, 8, 10, 8).AddComponent<JingtaiBody>().hitSound = Sound("BuildingSound", null);
		GameObject pedestrian = Obstacle("Pedestrian", -8, 130, 0.6f, 2, 0.6f);
		JingtaiBody human = pedestrian.AddComponent<JingtaiBody>();
		human.type = "Human";
		human.hitSound = pedestrian.AddComponent<AudioSource>();
		Tip(pedestrian, "Human");
		Obstacle("Obstacle", 5, 120, 1, 1, 1).AddComponent<DongtaiBody>().hitSound = Sound("ObstacleSound", null);
		// The traffic light is a bare object with only a tip, before the get-on stop at z 45.
		Tip(Go("TrafficLight", null, 4, 0, 45), "TrafficLights");
		// Placed relative to the get-on stop, which puts the bus station at world (4, 0, 62).
		Tip(Go("BusStation", getOn.gameObject, 4, 0, 2), "BusStation");

		GameObject bigBen = Go("BigBen", null, -30, 0, 80);
		BigBenControl clock = bigBen.AddComponent<BigBenControl>();
		clock.sound = bigBen.AddComponent<AudioSource>();
		clock.minuteHands = new[] { Go("MinuteHand", bigBen) };
		clock.hourHands = new[] { Go("HourHand", bigBen) };
		Go("Lamp", null, 10, 0, 20).AddComponent<AutoLan>();
		GameObject arrow = Go("Arrow", null, 0, 0.1f, 30);
		arrow.AddComponent<ArrowControl>().offsetSpeed = 0.01f;
		// The arrow's material is the one on the Renderer added here on the same object.
		arrow.GetComponent<ArrowControl>().arrow = arrow.AddComponent<Renderer>().material;

		Hud(car, follow, uiCamera);
	}

	static StopStage Stop(string name, float z, bool getOn)
	{
		GameObject go = Go(name, null, 0, 0, z);
		StopStage stage = go.AddComponent<StopStage>();
		stage.isGetOnArea = getOn;
		stage.cube1 = Cube(name + "Cube1", go, -2, stage);
		stage.cube2 = Cube(name + "Cube2", go, 2, stage);
		return stage;
	}

	static StopCube Cube(string name, GameObject stop, float z, StopStage stage)
	{
		GameObject go = Go(name, stop, 0, 0, z);
		Box(go, 1, 2, 1, true);
		go.AddComponent<Renderer>();
		StopCube cube = go.AddComponent<StopCube>();
		cube.stage = stage;
		return cube;
	}

	static PassagerControl Passager(string name, GameObject group, float z)
	{
		GameObject go = Go(name, group, 0, 0, z);
		go.tag = "Passager";
		go.AddComponent<Rigidbody>();
		PassagerControl passager = go.AddComponent<PassagerControl>();
		passager.humanAnimator = go.AddComponent<Animator>();
		passager.groanSound = Sound(name + "Groan", go);
		passager.hitSound = Sound(name + "Hit", go);
		// The passenger's box collider is on a child object, not on the passenger itself.
		passager.humanCollider = Go(name + "Collider", go);
		Box(passager.humanCollider, 0.6f, 2, 0.6f);
		return passager;
	}

	static void Dog()
	{
		// The world nodes are (-10, 98), (-4, 98), (-4, 102), (-10, 102) and back to (-10, 98), a
		// closed 6 by 4 loop 20 long. At ObstacleDogControl's speed of 0.05 a second, one lap
		// takes 20 seconds.
		CountSplineLength path = Path("DogPath", null, -10, 98, 0, 0, 6, 0, 6, 4, 0, 4, 0, 0);
		GameObject dog = Go("Dog", null, -10, 0, 98);
		dog.AddComponent<Rigidbody>();
		Box(dog, 0.6f, 0.6f, 1);
		DogControl control = dog.AddComponent<DogControl>();
		control.dogGameobject = dog;
		control.dogAnimator = dog.AddComponent<Animator>();
		control.dotSplineAnimator = dog.AddComponent<ObstacleDogControl>();
		control.dotSplineAnimator.spline = path.spline;
		control.dotSplineAnimator.barkSound = dog.AddComponent<AudioSource>();
		Tip(dog, "Dog");
		// The trigger sits 1.5 ahead of the dog's centre in its local z.
		Box(Go("DogTrigger", dog, 0, 0, 1.5f), 1, 1, 2, true);
	}

	static GameObject Obstacle(string name, float x, float z, float sx, float sy, float sz)
	{
		// Lifting the object by half its height lets a box centred on it rest on the ground at y
		// 0.
		GameObject go = Go(name, null, x, sy / 2, z);
		Box(go, sx, sy, sz);
		return go;
	}

	/// <summary>
	/// Each tip object gets a Renderer along with its IsRendering, whose tipName says which tip it
	/// stands for.
	/// </summary>
	static void Tip(GameObject go, string tipName)
	{
		go.AddComponent<Renderer>();
		go.AddComponent<IsRendering>().tipName = tipName;
	}

	static void Hud(Car car, CameraFollow follow, GameObject uiCamera)
	{
		GameObject hud = Go("HUD", null, 0, 1000, 0);
		GameObject main = Go("GameMain");
		GameMain game = main.AddComponent<GameMain>();
		game.carTarget = car;
		game.godCamera = follow;
		game.bgmSound = main.AddComponent<AudioSource>();
		game.Timetext = Text("Time", hud);
		game.gasButton = Button("Gas", hud);
		game.breakeButton = Button("Brake", hud);
		game.TierodButton = Toggle("Gear", hud);
		game.changeViewButton = Toggle("View", hud);
		game.doorToggle = Toggle("Door", hud);
		game.doorToggle.gameObject.AddComponent<AudioSource>();
		// Each flash drives the tk2dSprite on the same state object, which Sprite put there when
		// Toggle made it.
		game.doorToggleSpriteFlash = new[] { Flash(game.doorToggle.onStateGO), Flash(game.doorToggle.offStateGO) };
		game.stopButton = Toggle("Pause", hud);
		game.target = Sprite("Marker", Go("Route", hud, 0, 0.9f));
		game.uiManager = Go("tk2dUIManager", hud).AddComponent<tk2dUIManager>();
		GameObject tips = Go("Tips", hud);
		game.tips = new GameObject[5];
		// Five tip sprites, named Tip0 to Tip4, all under one Tips object.
		for (int i = 0; i < 5; i++) game.tips[i] = Sprite("Tip" + i, tips).gameObject;

		GameObject wheel = Go("Wheel", hud, -1.2f, -0.6f);
		Box(wheel, 0.6f, 0.6f, 1);
		wheel.AddComponent<tk2dSprite>();
		game.pan = wheel.AddComponent<PanCtrl>();
		// The steering wheel reads through the UI camera, not the level's main camera.
		game.pan.UIcamera = uiCamera.GetComponent<Camera>();

		GameObject pause = Go("StopMenu", hud);
		StopMenu stop = pause.AddComponent<StopMenu>();
		stop.continueButton = Item("Continue", pause);
		stop.retryButton = Item("StopRetry", pause);
		stop.chooseButton = Item("StopChoose", pause);
		stop.backButton = Item("StopHome", pause);
		stop.textSprite = Sprite("StopText", pause);
		// The pause menu and GameMain share the same Pause toggle.
		stop.stopButton = game.stopButton;
		game.stopMenu = stop;

		GameObject over = Go("GameOverMenu", hud);
		GameOverMenu menu = over.AddComponent<GameOverMenu>();
		menu.retryButton = Item("OverRetry", over);
		menu.chooseButton = Item("OverChoose", over);
		menu.backButton = Item("OverHome", over);
		menu.textSprit = Sprite("OverText", over);
		menu.gameoverTip = Text("OverTip", over);
		menu.gameoverTip.text = "Bus crash.";
		menu.gameOverSound = Sound("GameOverSound", over);

		GameObject tutorial = Go("Tutorial", hud);
		DisplayWidgetsControl pages = tutorial.AddComponent<DisplayWidgetsControl>();
		pages.widgets = new[] { Sprite("TutorialPage1", tutorial).gameObject, Sprite("TutorialPage2", tutorial).gameObject };
		// The second tutorial page starts at zero scale, so only the first page has size at the
		// start.
		pages.widgets[1].transform.localScale = Vector3.zero;
	}

	static FlashControl Flash(GameObject go)
	{
		FlashControl flash = go.AddComponent<FlashControl>();
		flash.sprite = go.GetComponent<tk2dSprite>();
		return flash;
	}
}
