/*
 * Builds in code the objects of the Splash, Loading, GameScene and Demo scenes, plus the
 * helicopter and missile prefabs. Builder delegates are registered with Host under the names that
 * Host.Start, Application.LoadLevel and Resources.Load use. Small helpers such as Obj, Add, Label,
 * Sprite, Button, Pad, Box and Mat create objects and set the fields needed at creation. Each
 * scene builder then wires the game's components together by assigning one component's fields from
 * others it has just made. Several public arrays are read in parallel by index, so their order and
 * length must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part that the scene files play in the editor: the three scenes, the development
/// scene Demo and the prefabs, built in code from the game's own classes with the fields its
/// scripts read. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Aircraft and AircraftNames pair up by index (six each). The same order is used for the body
	/// materials, the menu models and the mission helicopters.
	/// </summary>
	public static readonly string[] Aircraft = { "Bell47", "Bell206", "Bell407", "Apache", "Dolphin", "TG916" };
	public static readonly string[] AircraftNames = { "Bell 47", "Bell 206", "Bell 407", "Apache", "Dolphin", "TG 916" };
	/// <summary>
	/// Helipads, HelipadNames and HelipadPositions pair up by index (four each). Index 0, the
	/// airport, is also the camera player's spawn point.
	/// </summary>
	public static readonly string[] Helipads = { "Helipad_Airport", "Helipad_Hospital", "Helipad_Harbour", "Helipad_Tower" };
	public static readonly string[] HelipadNames = { "Airport", "Hospital", "Harbour", "Tower" };
	public static readonly Vector3[] HelipadPositions = { new Vector3(0, 0.5f, 0), new Vector3(0, 0.5f, 60), new Vector3(-800, 0.5f, 700), new Vector3(900, 0.5f, -500) };

	/// <summary>Registers the scenes and the prefabs that the game loads from Resources.</summary>
	public static void Register()
	{
		// These names must match the strings passed to Host.Start and Application.LoadLevel; for
		// example, Commands.Boot waits for "GameScene".
		Host.RegisterScene("Splash", BuildSplash);
		Host.RegisterScene("Loading", BuildLoading);
		Host.RegisterScene("GameScene", BuildGameScene);
		Host.RegisterScene("Demo", BuildDemo);
		// Each lambda captures its own aircraft, because foreach gives a fresh variable per
		// iteration, so "Helicopter/Apache" builds the Apache.
		foreach (string aircraft in Aircraft)
			Host.RegisterPrefab("Helicopter/" + aircraft, Host.Asset(() => Helicopter(aircraft)));
		Host.RegisterPrefab("Missil", Host.Asset(Missile));
	}

	// Small builders for the objects of a scene.
	public static GameObject Obj(string name, GameObject parent = null, Vector3 position = default(Vector3))
	{
		// The local position is set after parenting, so it is relative to the parent. With no
		// parent it is a world position, and it defaults to the origin.
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// Passing enabled false builds a sprite that Commands.Show reports as "(hidden)".
	/// </summary>
	static UISprite Sprite(string name, GameObject parent, string spriteName = "", bool enabled = true)
	{
		UISprite sprite = Add<UISprite>(Obj(name, parent));
		sprite.spriteName = spriteName;
		sprite.enabled = enabled;
		return sprite;
	}

	/// <summary>An NGUI button whose click runs the method of the target.</summary>
	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
	{
		GameObject go = Obj(name, parent);
		Add<UISprite>(go).spriteName = name;
		// The click handler is named by string, so it must match a method on the target.
		Add<UIButton>(go).onClick.Add(new EventDelegate(target, method));
		return go;
	}

	/// <summary>
	/// pixelInset is a screen-space rectangle in pixels: x, y, width and height.
	/// </summary>
	static GUITexture Pad(string name, GameObject parent, Rect inset)
	{
		GUITexture pad = Add<GUITexture>(Obj(name, parent));
		pad.pixelInset = inset;
		return pad;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// Each call makes a new material, so two calls with the same name give two separate materials.
	/// </summary>
	static Material Mat(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }

	static void BuildSplash()
	{
		Add<SplashController>(Obj("Splash"));
		Add<PublishSettingsController>(Obj("PublishSettings"));
		Add<PelroVex>(Obj("PelroVex"));
		InAppManager inApp = Add<InAppManager>(Obj("InAppManager"));
		// Only Bell47 is listed as free, and the paid list is empty.
		inApp.includedOnFree = new[] { AircraftInfo.BELL47 };
		inApp.includedOnPaid = new string[0];
		Add<UnibillController>(Obj("UnibillController"));
		CustomAircraftController custom = Add<CustomAircraftController>(Obj("CustomAircraftController"));
		// One material per aircraft, in Aircraft order, named "<aircraft>_Body". These are the
		// same names that Helicopter and the aircraft menu give their own materials.
		custom.listOfAircraftMaterial = new Material[Aircraft.Length];
		for (int i = 0; i < Aircraft.Length; i++)
			custom.listOfAircraftMaterial[i] = Mat(Aircraft[i] + "_Body");
		Add<CameraFarController>(Obj("CameraFarController"));
		GameObject fade = Obj("ScreenFade");
		// The fade's camera and GUITexture sit on the same object as ScreenFade.
		ScreenFade screenFade = fade.AddComponent<ScreenFade>();
		screenFade.currentCamera = Add<Camera>(fade);
		screenFade.currentGUITexture = Add<GUITexture>(fade);
	}

	static void BuildLoading()
	{
		GameObject loading = Obj("Loading");
		LoadingScene scene = Add<LoadingScene>(loading);
		// This TextMesh is the loading text that Commands.Boot prints whenever it changes.
		scene.completion = Add<TextMesh>(Obj("Completion", loading));
		scene.completionBar = Obj("CompletionBar", loading);
		Add<MeshRenderer>(scene.completionBar);
		Add<Camera>(Obj("LoadingCamera", loading));
	}

	static void BuildGameScene()
	{
		GameObject world = Obj("World");
		// The ground box's centre is at -5 and it is 10 tall, so its top face lies at y 0.
		Box(Obj("Ground", world), new Vector3(0, -5, 0), new Vector3(20000, 10, 20000));
		GameObject water = Obj("Water", world, new Vector3(80, 0, 0));
		// The water box spans from y 0 to 0.3 above its object.
		Box(water, new Vector3(0, 0.15f, 0), new Vector3(120, 0.3f, 400));
		Add<MirrorReflection>(water);
		GameObject reflection = Obj("ReflectionCamera", water, new Vector3(0, -10, -150));
		Add<Camera>(reflection);
		Add<ReflectionCameraControl>(reflection);
		GameObject[] helipads = new GameObject[Helipads.Length];
		for (int i = 0; i < Helipads.Length; i++)
		{
			helipads[i] = Obj(Helipads[i], world, HelipadPositions[i]);
			// The pad box's centre is at -0.25 and it is 0.5 tall, so it spans from 0.5 below the
			// pad to the pad itself. With the pads at y 0.5, that fills the ground up to the pad
			// surface.
			Box(helipads[i], new Vector3(0, -0.25f, 0), new Vector3(20, 0.5f, 20));
			Obj("PivotHelipad", helipads[i]);
		}
		GameObject shadow = Obj("ShadowObject");
		Add<MeshRenderer>(shadow);
		GameObject hideShadow = Obj("HideShadow");
		Add<MeshRenderer>(hideShadow);
		AudioCity audioCity = Add<AudioCity>(Obj("AudioCity"));
		audioCity.traffic = Add<AudioSource>(audioCity.gameObject);
		Scenery(world);

		GameObject menuCamera = Obj("MenuCamera", null, new Vector3(0, 5, -15));
		Add<Camera>(menuCamera).depth = 1;
		// The MainCamera tag is what Camera.main finds. Depth 1 draws this camera over cameras of
		// lower depth.
		menuCamera.tag = "MainCamera";
		GameObject gameplayCamera = Obj("GameplayCamera");
		Add<ChangeCameraController>(gameplayCamera);

		// The camera animator starts first: its Start gives the menu camera the helpers that the first
		// selection's camera sequence uses.
		CameraAnimator animator = BuildCameraAnimator(menuCamera);
		GameObject controllerObject = Obj("GameController");
		// Every pivot of the first sequence, the one BuildCameraAnimator returns, sends its events
		// to the GameController object.
		foreach (CameraPivot pivot in animator.listOfCameraPivotsController[0].listOfCameraPivots)
			pivot.eventTarget = controllerObject;
		Add<AudioSource>(controllerObject);
		GameController game = Add<GameController>(controllerObject);
		CameraAnimationPlayer player = Add<CameraAnimationPlayer>(controllerObject);
		player.spawnPoint01 = helipads[0];
		game.cameraAnimationPlayer = player;
		game.cameraMenu = menuCamera;
		game.cameraGamePlay = gameplayCamera;
		game.hideShadow = hideShadow;
		game.cameraAnimatorPivot = Obj("CameraAnimatorPivot");
		game.listOfSpawnPoints = helipads;

		game.aircraftMenu = Obj("AircraftMenu");
		foreach (string aircraft in Aircraft)
			Add<MeshRenderer>(Obj(aircraft.ToUpper(), game.aircraftMenu, new Vector3(100000, 100000, 100000))).material = Mat(aircraft + "_Body");

		GameObject menu = Obj("MainMenu");
		game.nguiMainMenu = menu;
		game.mainBarGrid = Add<UIGrid>(Obj("MainBar", menu));
		game.missionsGrid = Add<UIGrid>(Obj("Missions", menu));
		game.missionsGrid.arrangement = UIGrid.Arrangement.Vertical;
		game.missionsGrid.cellHeight = 60;
		// The main bar shows its items in this order: all products, the aircraft buttons, remove
		// ads, restore purchases.
		game.listOfMainBarItemOrganization = new[] { InAppManager.IAP_ALL_PRODUCTS, GameController.AIRCRAFT_BUTTONS, GameController.BUTTON_REMOVE_ADS, GameController.BUTTON_RESTORE_PURCHASES };
		game.prefabMainBarButton = Host.Asset(BarButton);
		game.prefabListOfMissionsButton = Host.Asset(MissionRow);
		game.buttonFlyNow = Button("ButtonFlyNow", menu, game, "OnButtonFlyNowClicked");
		game.buttonBuyNow = Button("ButtonBuyNow", menu, game, "OnButtonBuyNowClicked");
		// The price label is a child of the buy button.
		Label("LabelPrice", game.buttonBuyNow);
		game.buttonQuit = Button("ButtonQuit", menu, game, "OnButtonQuitClicked");
		game.buttonMoreGas = Button("ButtonMoreGas", menu, game, "OnButtonMoreGasClicked");
		game.fuelIndicator = Sprite("FuelIndicator", menu);
		game.lableAircraftName = Label("LabelAircraftName", menu);
		game.labelWeaponIncluded = Label("LabelWeaponIncluded", menu, "Weapon included").gameObject;
		Add<MissionDescription>(Label("LabelMissionDescription", menu).gameObject);
		AutoScreenPosition logo = Add<AutoScreenPosition>(Sprite("MenuLogo", menu, "Logo").gameObject);
		logo.currentCamera = menuCamera.GetComponent<Camera>();
		logo.position = new Vector3(0.5f, 0.85f, 10);
		Localization localization = Add<Localization>(Obj("Localization"));
		localization.languages = new[] { new TextAsset { name = "English" }, new TextAsset { name = "Deutsch" }, new TextAsset { name = "Español" } };
		GameObject languages = Obj("LanguageList", menu);
		Add<UIPopupList>(languages);
		Add<LanguageSelection>(languages);
		game.nguiHUD = Host.Asset(Hud);
		DeviceBackButton back = Add<DeviceBackButton>(Obj("DeviceBackButton"));
		// With the custom action, the back button calls OnBackButtonPressed, named by string, on
		// the GameController object.
		back.action = DeviceBackButton.Action.custom;
		back.targetObject = controllerObject;
		back.functionTarget = "OnBackButtonPressed";

		MissionCreator missions = Add<MissionCreator>(Obj("MissionCreator"));
		missions.helicopteros = new GameObject[Aircraft.Length];
		for (int i = 0; i < Aircraft.Length; i++)
			missions.helicopteros[i] = (GameObject)Resources.Load("Helicopter/" + Aircraft[i]);
		missions.helicoptersNames = AircraftNames;
		missions.helipoints = helipads;
		missions.helpadsNames = HelipadNames;
		missions.holofoteFinal = Host.Asset(() =>
		{
			GameObject spot = Obj("Spotlight");
			Add<Light>(spot).type = LightType.Spot;
			Add<MeshRenderer>(spot);
			return spot;
		});
		game.missionCreator = missions;
		Add<CalibrationManager>(Obj("CalibrationManager"));

		GameObject offers = Obj("Offers");
		OfferController offer = Add<OfferController>(offers);
		offer.offerPanel = Obj("OfferPanel", offers);
		// Eight banners in this order. Each is a sprite named "Banner_<name>" showing
		// "Offer_<name>", stored at the same index in listOfBanners.
		string[] banners = { "apache", "bell206", "bell407", "dolphin", "tg916", "remove_ads", "all_products", "refuel" };
		offer.listOfBanners = new GameObject[banners.Length];
		for (int i = 0; i < banners.Length; i++)
			offer.listOfBanners[i] = Sprite("Banner_" + banners[i], offer.offerPanel, "Offer_" + banners[i]).gameObject;
		Button("OfferBuyNow", offer.offerPanel, offer, "OnButtonBuyNowClicked");
		Button("OfferWatchVideo", offer.offerPanel, offer, "WhatchVideo");
		Button("OfferClose", offer.offerPanel, offer, "OnCloseButtonClicked");
		// The panel is hidden only after all its children are built, so the offer starts closed.
		offer.offerPanel.SetActive(false);
	}

	/// <summary>Traffic and scenery beside the airport: two roads with their cars, a boat, a building shown
	/// only near the flight, blinking and bouncing props, the lights and the editor's helpers.</summary>
	static void Scenery(GameObject world)
	{
		// The cars' road: its waypoints stand above the ground until SetPointHeight snaps them onto it.
		GameObject road = Obj("Road", world, new Vector3(-60, 0, 0));
		NPCPath path = Add<NPCPath>(road);
		Add<SetPointHeight>(road).groundOffset = 0.5f;
		Vector3[] corners = { new Vector3(0, 20, -50), new Vector3(0, 20, 50), new Vector3(-30, 20, 50), new Vector3(-30, 20, -50) };
		for (int i = 0; i < corners.Length; i++)
		{
			GameObject point = Obj("WayPoint_" + (i + 1), road, corners[i]);
			Add<MeshRenderer>(point);
			Add<WayPoint>(point);
		}
		// The car starts at the first waypoint's x and z (road -60 plus 0, and -50), at height
		// 0.5.
		GameObject car = Obj("Car", world, new Vector3(-60, 0.5f, -50));
		NPCPathFollow follow = Add<NPCPathFollow>(car);
		follow.npcPath = path;
		follow.pathType = NPCPathFollow.PathType.loop;
		follow.speed = 10;
		follow.smooth = true;
		follow.rotationSpeed = 10;
		follow.wayPointArrivedDistance = 2;
		follow.autostartPath = true;
		follow.eventTarget = car;
		follow.eventTargetFuncstion = "StartPath";
		GameObject body = Obj("CarBody", car);
		// The body gets two material slots, paint and glass. RandomCarMaterial holds three paints
		// to choose from.
		Add<MeshRenderer>(body).materials = new[] { Mat("CarPaint"), Mat("CarGlass") };
		RandomCarMaterial paint = Add<RandomCarMaterial>(car);
		paint.mainCar = body;
		paint.materials = new[] { Mat("CarRed"), Mat("CarBlue"), Mat("CarYellow") };
		Add<CarHideWhenFar>(car);

		// The buses' road, with the editor's helpers ticked as the designer leaves them.
		GameObject traffic = Obj("Traffic", world, new Vector3(-150, 0, 0));
		PathMoveController buses = Add<PathMoveController>(traffic);
		buses.groundOffset = 0.5f;
		// Two buses share one bus prefab in objsToMove.
		buses.qtde = 2;
		buses.speed = 0.3f;
		buses.turningSpeed = 0.1f;
		buses.objsToMove = new[] { Host.Asset(() =>
		{
			GameObject bus = Obj("Bus");
			Add<PathToMove>(bus);
			Add<MeshRenderer>(bus).material = Mat("Bus");
			return bus;
		}) };
		DrawPath draw = Add<DrawPath>(traffic);
		draw.pathName = traffic.name;
		for (int i = 0; i < 6; i++)
		{
			// Points 0 to 2 run along x 0 at z -60, 0 and 60. Points 3 to 5 return along x -40 at
			// z 60, 0 and -60. That gives a six-point loop 40 wide and 120 long, 30 above the road
			// object.
			GameObject point = Obj("TrafficPoint", traffic, new Vector3(i < 3 ? 0 : -40, 30, i < 3 ? i * 60 - 60 : 60 - (i - 3) * 60));
			Add<MeshRenderer>(point);
			Add<PathPoint>(point);
			// The path list keeps the points in the order they are created.
			draw.path.Add(point.transform);
		}
		Add<RenamePoints>(traffic).executar = true;
		Add<FindBoxColider>(traffic).executar = true;
		GameObject lamp = Obj("StreetLamp-mc", world, new Vector3(-120, 4, 0));
		Add<MeshRenderer>(lamp).material = Mat("LampLight");
		Add<EnableRandom>(lamp);

		GameObject boat = Obj("Boat", world, new Vector3(80, 0.5f, 100));
		Add<Boat>(boat);
		Add<MeshRenderer>(Obj("Hull", boat)).material = Mat("Hull");

		// Hidden at start; shown while the flight's ColisorTrigger touches its trigger.
		GameObject building = Obj("Building", world, new Vector3(0, 0, 530));
		Add<MeshRenderer>(building).material = Mat("Wall");
		Add<MeshRenderer>(Obj("Roof", building, new Vector3(0, 40, 0))).material = Mat("Roof");
		// The trigger box rises from the ground to 40 high over a 30 by 30 base.
		Box(building, new Vector3(0, 20, 0), new Vector3(30, 40, 30)).isTrigger = true;
		Add<ObjectHideWhenFar>(building);
		GameObject trigger = Obj("ObjectsTrigger", world);
		Add<SphereCollider>(trigger).isTrigger = true;
		// A kinematic rigidbody lets the trigger sphere report trigger contacts without being
		// moved by physics.
		Add<Rigidbody>(trigger).isKinematic = true;
		Add<ColisorTrigger>(trigger);

		GameObject bar = Obj("Bar", world, new Vector3(30, 0, -30));
		Add<MeshRenderer>(bar).material = Mat("Bar");
		// Only the y entry is non-zero.
		Add<RandomBar>(bar).scaleAxis = new Vector3(0, 2, 0);
		CalculateBezier curve = Add<CalculateBezier>(Obj("Bezier", world, new Vector3(0, 10, 0)));
		// The four Bezier points are local to the curve object. They start at its origin, go up to
		// (0, 10, 0) and (10, 10, 0), and end at (10, 0, 0), making an arch 10 wide.
		curve.start = Obj("BezierStart", curve.gameObject).transform;
		curve.handle1 = Obj("BezierHandle1", curve.gameObject, new Vector3(0, 10, 0)).transform;
		curve.handle2 = Obj("BezierHandle2", curve.gameObject, new Vector3(10, 10, 0)).transform;
		curve.end = Obj("BezierEnd", curve.gameObject, new Vector3(10, 0, 0)).transform;

		GameSceneShadowController lights = Add<GameSceneShadowController>(Obj("Lights", world));
		lights.shadowLight = Add<Light>(Obj("ShadowLight", lights.gameObject));
		lights.fastLight = Add<Light>(Obj("FastLight", lights.gameObject));
		// Both lights are made directional in one statement.
		lights.shadowLight.type = lights.fastLight.type = LightType.Directional;
		Add<MeshRenderer>(Obj("Shadow", boat)).material = Mat("BlobShadow");
		// Three materials on three different shaders: Diffuse, Transparent/Cutout/Diffuse and
		// Nature/Leaves.
		Add<ListMaterialType>(Obj("MaterialList", world)).materialList = new[] { Mat("Wall"), new Material(Shader.Find("Transparent/Cutout/Diffuse")) { name = "Fence" }, new Material(Shader.Find("Nature/Leaves")) { name = "Oak" } };
	}

	/// <summary>The development scene: the ad test panel, two cameras switched with C, the free one flown with the keys and the mouse.</summary>
	static void BuildDemo()
	{
		Add<TGAdsTestGUI>(Obj("AdsTestGUI"));
		GameObject free = Obj("FreeCamera", null, new Vector3(0, 20, -50));
		Add<Camera>(free);
		Add<TempCameraMove>(free);
		Add<MouseLook>(free);
		GameObject overview = Obj("OverviewCamera", null, new Vector3(0, 200, 0));
		// The overview camera starts disabled, so the free camera is the one seen first. The
		// Cameras array lists the free camera first and the overview camera second.
		Add<Camera>(overview).enabled = false;
		Add<CameraSwitcerForDemoScene>(Obj("CameraSwitcher")).Cameras = new[] { free, overview };
	}

	/// <summary>The menu camera's "Aircraft" sequence: an orbit, a front view and a slow side pass.</summary>
	static CameraAnimator BuildCameraAnimator(GameObject menuCamera)
	{
		GameObject animatorObject = Obj("CameraAnimator");
		CameraAnimator animator = Add<CameraAnimator>(animatorObject);
		animator.cameraToAnimate = menuCamera.GetComponent<Camera>();
		Sequence sequence = new Sequence { sequenceName = "Aircraft" };
		// This is the only sequence, so it sits at index 0 of listOfCameraPivotsController, which
		// is where BuildGameScene reads it.
		animator.listOfCameraPivotsController.Add(sequence);

		GameObject orbit = Obj("OrbitPivot", animatorObject);
		// RotateGameObject starts disabled; the Orbit pivot below holds a reference to it.
		Add<RotateGameObject>(orbit).enabled = false;
		Obj("OrbitMount", orbit, new Vector3(0, 3, -12));
		// The orbit mount sits 12 back and 3 up from a pivot that turns about y. The three pivots
		// run Orbit, Front, Side, with times of 6, 4 and 4.
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Orbit", animationType = CameraPivot.AnimationType.rotate_look_at, pivotRotateGameObject = orbit.GetComponent<RotateGameObject>(), axisRotationSpeed = new Vector3(0, 20, 0), time = 6});

		GameObject front = Obj("FrontHolder", animatorObject, new Vector3(0, 2, 0));
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Front", animationType = CameraPivot.AnimationType.look_at, pivot = Obj("FrontMount", front).transform, pivotPosition = new Vector3(0, 1, 10), time = 4});

		GameObject side = Obj("SideHolder", animatorObject, new Vector3(0, 2, 0));
		// The side pivot starts at (8, 1, -4) and has a linearSpeed along z only.
		sequence.listOfCameraPivots.Add(new CameraPivot { pivotName = "Side", animationType = CameraPivot.AnimationType.linear_move_look_at, pivot = Obj("SideMount", side).transform, pivotPosition = new Vector3(8, 1, -4), linearSpeed = new Vector3(0, 0, 1), time = 4});
		return animator;
	}

	/// <summary>A main bar button: its click goes through NGUIButtonListener to GameController.</summary>
	static GameObject BarButton()
	{
		GameObject button = Obj("MainBarButton");
		Add<UISprite>(button);
		NGUIButtonListener listener = Add<NGUIButtonListener>(button);
		// The UIButton click calls OnButtonClicked, named by string, on the listener that sits on
		// the same object.
		Add<UIButton>(button).onClick.Add(new EventDelegate(listener, "OnButtonClicked"));
		Add<UICenterOnClick>(button);
		Sprite("SpriteBuy", button, "Buy");
		Sprite("SpriteOwned", button, "Owned");
		// Of the three child sprites, only SpriteSelected starts disabled.
		Sprite("SpriteSelected", button, "Selected", false);
		return button;
	}

	/// <summary>A row of the mission list.</summary>
	static GameObject MissionRow()
	{
		GameObject row = Obj("MissionRow");
		Add<UISprite>(row);
		NGUIButtonListener listener = Add<NGUIButtonListener>(row);
		// Unlike the bar buttons, each row's listener is set to call OnButtonMissionClicked as a
		// mission button.
		listener.functionTarget = "OnButtonMissionClicked";
		listener.buttonType = GameController.ButtonType.mission;
		Add<UIButton>(row).onClick.Add(new EventDelegate(listener, "OnButtonClicked"));
		// The child objects take their names from GameController's constants, so they match those
		// constants exactly.
		Label(GameController.MISSION_LABEL_HOUR, row);
		Label(GameController.MISSION_LABEL_FLIGHT, row);
		Label(GameController.MISSION_LABEL_FROM, row);
		Label(GameController.MISSION_LABEL_TO, row);
		Sprite(GameController.MISSION_ICON_LOCKER, row, "Locker");
		Sprite(GameController.MISSION_SELECTION_MARK, row, "Selected", false);
		return row;
	}

	/// <summary>The flight's HUD: controls, instruments, maps, pause and help.</summary>
	static GameObject Hud()
	{
		GameObject hud = Obj("HUD");

		GameObject throttle = Obj("Throttle", hud);
		ThrottleController throttleController = Add<ThrottleController>(throttle);
		throttleController.areaOneEngine = Obj("ThrottleSlider", throttle);
		Add<UISlider>(throttleController.areaOneEngine).onChange.Add(new EventDelegate(throttleController, "onValueChange"));
		throttleController.colorBar = Sprite("ThrottleBar", throttle, "Bar");
		FlapsController flaps = Add<FlapsController>(Obj("Flaps", hud));
		flaps.slider = Add<UISlider>(flaps.gameObject);
		// The flaps slider has five steps.
		flaps.slider.numberOfSteps = 5;
		flaps.slider.onChange.Add(new EventDelegate(flaps, "OnValueChange"));

		GameObject stick = Obj("StickPad", hud);
		JoystickManche manche = Add<JoystickManche>(stick);
		// The knob is 50 square inside a 100 square area at (20, 20). It is centred at 20 + (100 -
		// 50) / 2 = 45 on each axis.
		manche.joypadArea = Pad("StickArea", stick, new Rect(20, 20, 100, 100));
		manche.joypadDirectional = Pad("StickKnob", stick, new Rect(45, 45, 50, 50));

		GameObject throttlePad = Obj("ThrottlePad", hud);
		JoystickThrottle throttleStick = Add<JoystickThrottle>(throttlePad);
		throttleStick.joypadArea = Pad("ThrottleArea", throttlePad, new Rect(360, 20, 100, 100));
		throttleStick.joypadDirectional = Pad("ThrottleKnob", throttlePad, new Rect(385, 45, 50, 50));
		// The one-engine area and knob use the same rectangles as the main throttle pad.
		throttleStick.areaOneEngine = Pad("ThrottleAreaOneEngine", throttlePad, new Rect(360, 20, 100, 100));
		throttleStick.directionalOneEngine = Pad("ThrottleKnobOneEngine", throttlePad, new Rect(385, 45, 50, 50));
		throttleStick.joypadFireButton = Pad("CameraCycleButton", throttlePad, new Rect(420, 140, 40, 40));

		GameObject minimapCamera = Obj("MinimapCamera", hud, new Vector3(0, 500, 0));
		Camera mapCamera = Add<Camera>(minimapCamera);
		// Orthographic size 200 shows 400 units of height, looking from 500 above the HUD.
		mapCamera.orthographic = true;
		mapCamera.orthographicSize = 200;
		Add<CameraSquareSize>(minimapCamera);
		Add<GPSDistance>(Label("GPSLabel", minimapCamera).gameObject).camera = mapCamera;
		GameObject minimapSize = Obj("MinimapSize", hud);
		FullScreenController fullScreen = Add<FullScreenController>(minimapSize);
		fullScreen.joypadFireButton = Pad("MinimapSizeButton", minimapSize, new Rect(10, 260, 40, 40));
		// The minimap size and zoom buttons are built with onReleaseReturnPosition off.
		fullScreen.onReleaseReturnPosition = false;
		GameObject minimapZoom = Obj("MinimapZoom", hud);
		JoystickRudder rudderZoom = Add<JoystickRudder>(minimapZoom);
		rudderZoom.joypadFireButton = Pad("MinimapZoomButton", minimapZoom, new Rect(60, 260, 40, 40));
		rudderZoom.onReleaseReturnPosition = false;

		// The GPS map in the minimap camera's view, zoomed by touching its 3D buttons.
		Add<TGTouchManager>(Obj("TouchManager", hud));
		GameObject gpsMap = Obj("GPSMap", minimapCamera, new Vector3(0, 0, 20));
		gpsMap.transform.localScale = new Vector3(2, 2, 1);
		TGKeepScale gpsPin = Add<TGKeepScale>(Obj("GPSPin", gpsMap));
		for (int i = 0; i < 2; i++)
		{
			// The two zoom buttons sit at x 80 and 160, 160 below the camera. Zoom-in adds 0.5 and
			// zoom-out subtracts 0.5, and both work on the same GPS map and pin.
			TGZoomButtons zoom = Add<TGZoomButtons>(Obj(i == 0 ? "GPSZoomIn" : "GPSZoomOut", minimapCamera, new Vector3(80 + 80 * i, -160, 10)));
			Box(zoom.gameObject, Vector3.zero, new Vector3(40, 40, 1)).isTrigger = true;
			zoom.terrain = gpsMap;
			zoom.waypoint = gpsPin;
			zoom.increment = i == 0 ? 0.5f : -0.5f;
		}

		GameObject minimap = Obj("Minimap", hud);
		TGMinimap2 map = Add<TGMinimap2>(minimap);
		map.map = Mat("Minimap");
		map.mapObject = minimap;
		map.playerPin = Sprite("PlayerPin", minimap, "Pin").transform;
		GameObject terrain = Obj("MapTerrain", minimap);
		terrain.transform.localScale = new Vector3(2, 2, 1);
		KeepScale targetPin = Add<KeepScale>(Sprite("TargetPin", terrain, "Target").gameObject);
		GameObject marker = Obj("TargetMarker", targetPin.gameObject);
		// The blinking target and its UITexture sit on the same marker object.
		Add<BlinkTarget>(marker).tex = Add<UITexture>(marker);
		for (int i = 0; i < 2; i++)
		{
			GameObject button = Obj(i == 0 ? "ButtonZoomIn" : "ButtonZoomOut", minimap);
			ZoomButtons zoom = Add<ZoomButtons>(button);
			zoom.terrain = terrain;
			zoom.waypoint = targetPin;
			zoom.increment = i == 0 ? 0.5f : -0.5f;
			Add<UISprite>(button).spriteName = button.name;
			// Each minimap zoom button's click calls init, named by string, on its ZoomButtons.
			Add<UIButton>(button).onClick.Add(new EventDelegate(zoom, "init"));
		}

		GameObject pause = Obj("Pause", hud);
		PauseController pauseController = Add<PauseController>(pause);
		Button("ButtonPause", pause, pauseController, "PauseGame");
		pauseController.pauseMenu = Obj("PauseMenu", pause);
		Button("ButtonResume", pauseController.pauseMenu, pauseController, "resumeGame");
		Button("ButtonBackToMenu", pauseController.pauseMenu, pauseController, "backToMenu");
		pauseController.changeControlButton = Button("ButtonChangeControl", pauseController.pauseMenu, pauseController, "changeControl");
		pauseController.labelAccelerometer = Sprite("LabelAccelerometer", pauseController.pauseMenu, "Accelerometer");
		pauseController.labelVirtualJoystick = Sprite("LabelVirtualJoystick", pauseController.pauseMenu, "VirtualJoystick");
		// The minimap's hero and target markers for the pause screen are children of the pause
		// menu.
		map.heroPause = Sprite("HeroPause", pauseController.pauseMenu, "Hero").gameObject;
		map.targetPause = Sprite("TargetPause", pauseController.pauseMenu, "Target").gameObject;
		pauseController.buttonCalibrateAccelerometerAndResume = Button("ButtonCalibrate", pause, pauseController, "recalibrate");
		pauseController.buttonCalibrateAccelerometerAndResume.SetActive(false);
		// The pause menu and the calibrate button are hidden only after they are built, so play
		// starts unpaused.
		pauseController.pauseMenu.SetActive(false);
		pauseController.minimap = minimap;
		// The pause controller is given the same two GUITextures as the stick pad, not copies.
		pauseController.mancheBkg = manche.joypadArea;
		pauseController.mancheLever = manche.joypadDirectional;

		Add<SetaPointToMission>(Sprite("Arrow", hud, "Arrow").gameObject);
		Instruments(hud);

		MissionCompleteLabel complete = Add<MissionCompleteLabel>(Obj("MissionComplete", hud));
		complete.textos = new[] { Label("LabelMissionComplete", complete.gameObject, "Mission complete!") };
		PlayerInfosHud infos = Add<PlayerInfosHud>(Obj("PlayerInfos", hud));
		infos.lblTitle = Label("LabelInfoTitle", infos.gameObject, "Info");
		infos.lblDescription = Label("LabelInfoDescription", infos.gameObject);
		HelpMenuController help = Add<HelpMenuController>(Obj("Help", hud));
		help.helpMenu = Label("HelpMenu", help.gameObject, "Keys 0-9 throttle, axes fly, P pause, H help").gameObject;
		// The help label starts hidden; the help button's UIButtonActivate targets it.
		help.helpMenu.SetActive(false);
		UIButtonActivate showHelp = Add<UIButtonActivate>(Sprite("ButtonHelp", help.gameObject, "ButtonHelp").gameObject);
		showHelp.target = help.helpMenu;
		// The tip camera sits 1000 below the world, and its orthographic view holds the tip. Depth
		// 2 draws it above the menu camera at depth 1.
		GameObject tipCamera = Obj("TipCamera", hud, new Vector3(0, -1000, 0));
		MissionTip tip = Add<MissionTip>(Obj("MissionTip", tipCamera, new Vector3(0, -4, 5)));
		tip.cam = Add<Camera>(tipCamera);
		tip.cam.orthographic = true;
		tip.cam.depth = 2;
		Add<CameraResize>(tipCamera).cameraSize = 5;
		tip.text = Add<TextMesh>(Obj("TipText", tip.gameObject));
		Add<MeshRenderer>(tip.text.gameObject);
		tip.tipBar = Obj("TipBar", tip.gameObject);
		Add<MeshRenderer>(tip.tipBar);
		tip.secondsOff = 12;
		tip.speed = 0.25f;
		tip.showMessageCount = 2;

		ButtonChangeCameraController changeCamera = Add<ButtonChangeCameraController>(Obj("ChangeCamera", hud));
		Button("ButtonChangeCamera", changeCamera.gameObject, changeCamera, "OnButtonChangeCameraClicked");
		GameObject fire = Obj("FireButton", hud);
		FireButton fireButton = Add<FireButton>(fire);
		// The fire button's sprite starts disabled.
		Add<UISprite>(fire).enabled = false;
		Add<UIButton>(fire).onClick.Add(new EventDelegate(fireButton, "onclick"));
		Add<RudderLeft>(Sprite("RudderLeft", hud, "RudderLeft").gameObject);
		Add<RudderRight>(Sprite("RudderRight", hud, "RudderRight").gameObject);
		SkipToEndMission skip = Add<SkipToEndMission>(Obj("SkipToEnd", hud));
		Button("ButtonSkip", skip.gameObject, skip, "warp");
		return hud;
	}

	static void Instruments(GameObject hud)
	{
		GameObject panel = Obj("Instruments", hud);
		AltimeterScript altimeter = Add<AltimeterScript>(Obj("Altimeter", panel));
		altimeter.ponteiro1 = Obj("AltimeterNeedle1", altimeter.gameObject).transform;
		altimeter.ponteiro2 = Obj("AltimeterNeedle2", altimeter.gameObject).transform;
		altimeter.label = Label("LabelAltitude", altimeter.gameObject, "0");
		AirSpeed airSpeed = Add<AirSpeed>(Obj("AirSpeed", panel));
		airSpeed.ponteiro1 = Obj("AirSpeedNeedle", airSpeed.gameObject).transform;
		HeadingScript heading = Add<HeadingScript>(Obj("Heading", panel));
		heading.ponteiro = Obj("HeadingNeedle", heading.gameObject).transform;
		HorizonMeter horizon = Add<HorizonMeter>(Obj("Horizon", panel));
		horizon.inclinometer = Obj("Inclinometer", Obj("HorizonRing", horizon.gameObject));
		VerticalSpeed vertical = Add<VerticalSpeed>(Obj("VerticalSpeed", panel));
		vertical.ponteiro1 = Obj("VerticalSpeedNeedle", vertical.gameObject).transform;
		TurnScript turn = Add<TurnScript>(Obj("Turn", panel));
		turn.aircraft = Obj("TurnAircraft", turn.gameObject);
		turn.pointer = Obj("TurnBall", turn.gameObject);
		// TurnScript's maxMovementPointer is set to 10.
		turn.maxMovementPointer = 10;
		Add<RPMScript>(Obj("RPM", panel));
		RMPEngine rpmBar = Add<RMPEngine>(Sprite("RPMBar", panel, "Bar").gameObject);
		// The RPM bar's axisScale is (1, 0, 0), and maxScale is 20.
		rpmBar.axisScale = new Vector3(1, 0, 0);
		rpmBar.maxScale = 20;
		InfosOnCockpit infos = Add<InfosOnCockpit>(Obj("CockpitInfo", panel));
		infos.lblInfoSpeed = Label("LabelSpeed", infos.gameObject);
		infos.lblInfoAltitude = Label("LabelAlt", infos.gameObject);
		// Five arrows per side are built, named ArrowDown0 to ArrowDown4 and ArrowUp0 to ArrowUp4,
		// in index order.
		infos.leftArrows = new GameObject[5];
		infos.rightArrows = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			infos.leftArrows[i] = Sprite("ArrowDown" + i, infos.gameObject, "ArrowDown").gameObject;
			infos.rightArrows[i] = Sprite("ArrowUp" + i, infos.gameObject, "ArrowUp").gameObject;
		}
	}

	/// <summary>One helicopter, the same build for every aircraft; the Apache also carries its missiles.</summary>
	public static GameObject Helicopter(string name)
	{
		GameObject heli = Obj(name);
		// The helicopter carries the Player tag.
		heli.tag = "Player";
		Rigidbody body = Add<Rigidbody>(heli);
		body.mass = 1000;
		body.drag = 0.5f;
		// The hull box spans from y 0 to 2, and is 4 wide and 8 long.
		Box(heli, new Vector3(0, 1, 0), new Vector3(4, 2, 8));
		GameObject model = Obj("Model", heli);
		Add<MeshRenderer>(model).material = Mat(name + "_Body");
		Aircraft aircraft = Add<Aircraft>(heli);
		ChopperController chopper = Add<ChopperController>(heli);
		aircraft.chopper = chopper;
		chopper.COM = Obj("COM", heli, new Vector3(0, 0.5f, 0)).transform;
		chopper.MainPropeller = Obj("MainPropeller", model, new Vector3(0, 2.5f, 0));
		chopper.TailPropeller = Obj("TailPropeller", model, new Vector3(0, 1.5f, -6));
		// Only the start sound is given a length, of 2.
		chopper.EngineStartSound = new AudioClip { name = "EngineStart", length = 2 };
		chopper.EngineIdleSound = new AudioClip { name = "EngineIdle" };
		chopper.EngineHardSound = new AudioClip { name = "EngineHard" };
		chopper.EngineHardGSound = new AudioClip { name = "EngineHardG" };
		// Particles makes its object with no parent, so the smoke is a separate root object, not
		// part of the helicopter's hierarchy.
		chopper.GroundSmoke = Particles("GroundSmoke");
		// An empty array, not null, so no exhaust emitters are given here.
		chopper.partExaust = new ParticleEmitter[0];

		ChopperHealth health = Add<ChopperHealth>(heli);
		health.model = model;
		health.crashed = Obj("Crashed", heli);
		Add<Rigidbody>(health.crashed).mass = 100;
		Box(health.crashed, new Vector3(0, 1, 0), new Vector3(4, 2, 8));
		// The crashed body has its own rigidbody of mass 100 and the same hull box, and starts
		// inactive.
		health.crashed.SetActive(false);
		health.detonationPrefab = Particles("Detonation");

		ExhaustGasses exhaust = Add<ExhaustGasses>(heli);
		exhaust.normalExhaustGas = new[] { Add<ParticleEmitter>(Obj("ExhaustNormal", model)) };
		exhaust.heavyExhaustGas = new[] { Add<ParticleEmitter>(Obj("ExhaustHeavy", model)) };
		ShadowManager shadow = Add<ShadowManager>(heli);
		shadow.shadowMaterial = Mat("BlobShadow");
		shadow.MaskForHeli = Physics.DefaultRaycastLayers;

		CockpitEnable cockpit = Add<CockpitEnable>(heli);
		cockpit.listEnable = new[] { Obj("CockpitDetails", model) };
		Add<Joystick>(cockpit.listEnable[0]).JoystickPaddle = Obj("JoystickPaddle", cockpit.listEnable[0], new Vector3(0, 0.5f, 1));
		// The cockpit details, with their joystick, start inactive. The exterior canopy is the
		// object listed for disabling.
		cockpit.listEnable[0].SetActive(false);
		cockpit.listDisable = new[] { Obj("ExteriorCanopy", model) };

		// The chase view hangs on a pivot that a drag turns around the helicopter; a drag must start on
		// the touch area, a band down the middle of the view.
		TouchRotateCamera touch = Add<TouchRotateCamera>(heli);
		touch.cameraPivot = Obj("CameraPivot", heli);
		GameObject chase = FlightCamera("ChaseCamera", touch.cameraPivot, new Vector3(0, 4, -16));
		Add<AircraftCamera>(chase);
		Add<CameraForLens>(chase);
		touch.currentCamera = chase.GetComponent<Camera>();
		// The touch area hangs 5 in front of the chase camera, 1.4 wide, 4 tall and 0.1 deep.
		touch.activeArea = Obj("TouchArea", chase, new Vector3(0, 0, 5));
		Box(touch.activeArea, Vector3.zero, new Vector3(1.4f, 4, 0.1f)).isTrigger = true;
		touch.rotationSpeed = 300;
		touch.verticalSpeed = 30;
		// touch.minY and touch.maxY are set to 1 and 10.
		touch.minY = 1;
		touch.maxY = 10;
		GameObject beacon = Obj("Beacon", model, new Vector3(0, 1, 4));
		Add<CorrectLens>(beacon);
		GameObject beaconLight = Obj("BeaconLight", beacon);
		Add<Light>(beaconLight);
		Add<LensFlare>(beaconLight);
		CorrectLensOnAircraft flare = Add<CorrectLensOnAircraft>(beaconLight);
		flare.flareBig = new Flare { name = "FlareBig" };
		flare.flareSmall = new Flare { name = "FlareSmall" };
		flare.changeFlare = true;
		// The cockpit and orbit views come from FlightCamera, so their cameras start disabled.
		Add<CockpitCam>(FlightCamera("CockpitCamera", heli, new Vector3(0, 1.5f, 1.5f)));
		Add<OrbitCam>(FlightCamera("OrbitCamera", heli, new Vector3(0, 6, -20)));

		// Only the aircraft whose name equals AircraftInfo.APACHE gets missile launchers, one at x
		// -1.5 and one at x 1.5.
		if (name == AircraftInfo.APACHE)
		{
			Add<MisselFiring>(Obj("MissileLeft", model, new Vector3(-1.5f, 0.5f, 1)));
			Add<MisselFiring>(Obj("MissileRight", model, new Vector3(1.5f, 0.5f, 1)));
		}
		return heli;
	}

	/// <summary>A burst of particles that is gone once its particles are.</summary>
	static GameObject Particles(string name)
	{
		GameObject go = Obj(name);
		// ParticleEmitter.maxEnergy is set to 1, and autodestruct is turned on.
		Add<ParticleEmitter>(go).maxEnergy = 1;
		Add<ParticleAnimator>(go).autodestruct = true;
		return go;
	}

	static GameObject FlightCamera(string name, GameObject heli, Vector3 position)
	{
		GameObject go = Obj(name, heli, position);
		Add<Camera>(go).enabled = false;
		return go;
	}

	static GameObject Missile()
	{
		GameObject missile = Obj("Missil");
		Add<Rigidbody>(missile).mass = 100;
		// The missile's box collider starts disabled.
		Box(missile, Vector3.zero, new Vector3(0.3f, 0.3f, 2)).enabled = false;
		Add<AudioSource>(missile);
		MissilScript script = Add<MissilScript>(missile);
		script.explosion = Particles("Explosion");
		return missile;
	}
}
