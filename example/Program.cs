/*
 * Main picks one of two scene builders, Highway or Buggy, from the first argument. Each builder
 * creates every object through Obj, which parks root objects inactive in the shared roots list,
 * and then sets all cross-references and field values. Only after that does Load switch the roots
 * to their wanted state, and frames run through Host.RunFrame at the fixed step dt. Highway also
 * turns the start object on after the first frame, holds the throttle, moves the player car itself
 * and fires the road gates it crosses. It then shows game over, clicks the nitro button and reads
 * back the prefs and the cloud save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.EventSystems;

// The host's part of a Unity run: builds the game's scene in code, wired as a saved scene would
// wire it, runs the frames, sends the input, and prints what the game's scripts computed.
//   dotnet run --project example [-- seconds]   one highway run (30 s by default)
//   dotnet run --project example -- buggy       the buggy level
public static class Program
{
	/// <summary>
	/// Frame step for every Host.RunFrame call, so a 30 s highway run is about 1500 frames.
	/// </summary>
	const float dt = 0.02f;
	/// <summary>
	/// Each root object paired with the active state Load gives it, in creation order.
	/// </summary>
	static readonly List<KeyValuePair<GameObject, bool>> roots = new List<KeyValuePair<GameObject, bool>>();

	public static void Main(string[] args)
	{
		// Any first argument other than "buggy" must be a number in invariant form, such as "45"
		// or "12.5", or float.Parse throws.
		if (args.Length > 0 && args[0] == "buggy") Buggy();
		else Highway(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30);
	}

	// A scene object. Roots stay off until Load switches the scene on, so every field is set
	// before Awake and OnEnable run.
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// A child takes its active flag now, but it is not active in the hierarchy while its root
		// is off, so its scripts still wait for Load.
		if (parent == null) { roots.Add(new KeyValuePair<GameObject, bool>(go, active)); go.SetActive(false); }
		else { go.transform.parent = parent.transform; go.SetActive(active); }
		// Set after parenting, so x, y and z are relative to the parent: View1 at (0, 2, -3) sits
		// 2 up and 3 back along the buggy's own axes.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static void Load()
	{
		// Roots built with active false, such as MainMenu or StartGame, stay off here and wait for
		// an explicit SetActive.
		foreach (var root in roots) root.Key.SetActive(root.Value);
	}

	static BoxCollider Box(GameObject go, Vector3 size, string tag)
	{
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		// Lifts the box by half its height so that its base rests on the object's origin: a height
		// of 1.5 gives a centre at 0.75.
		box.center = new Vector3(0, size.y / 2, 0);
		return box;
	}

	static void Highway(float seconds)
	{
		// Prefs are written before any object exists, so scripts that read them when enabled
		// already see car 1 and graphics level 2.
		PlayerPrefs.SetInt("selectedcar", 1);
		PlayerPrefs.SetInt("graphics", 2);
		PlayerPrefs.SetFloat("volumelevel", 0.8f);

		GameTime clock = Obj("GameTime").AddComponent<GameTime>();
		Obj("AdsLoader").AddComponent<InterstitialLoad>();
		Obj("Ads").AddComponent<InterstitialShow>();
		Obj("TimePlayed").AddComponent<MyRealTimePlayed>();
		GameObject points = Obj("Points");
		FlatOdometer odometer = points.AddComponent<FlatOdometer>();
		// The label is attached before Load, because FlatOdometer's OnEnable writes to it at once.
		odometer.label = points.AddComponent<UILabel>();

		GameObject carsParent = Obj("CarsParent");
		// Both sit on the cars' parent, and selectedgamecar finds the player car by scanning this
		// object's children, so each car below is parented here.
		selectedgamecar selected = carsParent.AddComponent<selectedgamecar>();
		CurrentProps currentProps = carsParent.AddComponent<CurrentProps>();
		carselector selector = Obj("CarSelector").AddComponent<carselector>();
		selector.menuCars = new carselector.MenuCar[2];
		for (int i = 0; i < 2; i++)
		{
			// Cars start off, and carselector's OnEnable activates only the index stored in
			// "selectedcar", here Car1.
			GameObject car = Obj("Car" + i, carsParent, false);
			Box(car, new Vector3(2, 1.5f, 4.5f), "Player");
			foreach (Type t in new[] { typeof(MobileCarController), typeof(AxisCarController), typeof(Drivetrain), typeof(Arcader), typeof(CarDynamics), typeof(Rigidbody) })
				car.AddComponent(t);
			GameObject dashboard = Obj("Dashboard" + i);
			dashboard.AddComponent<DashBoard>();
			selector.menuCars[i] = new carselector.MenuCar { gameCar = car, dashboard = dashboard };
		}

		tracks trackSelector = Obj("Tracks").AddComponent<tracks>();
		GameObject track = Obj("Track1", null, false);
		CreateRoads roads = Obj("Roads", track).AddComponent<CreateRoads>();
		CreateTraffic traffic = Obj("Traffic", track).AddComponent<CreateTraffic>();
		trackSelector.track = new[] { new tracks.Track { trackGO = track, trafficGO = traffic.gameObject } };
		roads.NumberOfRoads = 4;
		roads.RoadLenght = 100;
		roads.CarsParent = carsParent;
		roads.TrafficParent = traffic.gameObject;
		roads.RoadExample = new[] { Obj("Road", track) };
		roads.RoadForwardTransitionExample = Obj("Forward", track);
		roads.RoadForwardTransitionExample.AddComponent<road_new>();
		roads.RoadBackwardTransitionExample = Obj("Backward", track);
		roads.RoadBackwardTransitionExample.AddComponent<road_new>();
		// The holder is an inactive root, so Load keeps the prefab and its scripts off.
		GameObject prefab = TrafficPrefab(Obj("Prefabs", null, false));
		traffic.CarsParent = carsParent;
		traffic.minSpeed = 10;
		traffic.maxSpeed = 20;
		traffic.distance = 200;
		// Both lanes share one prefab, 3 m to either side of x 0, and the second is flagged
		// backward.
		traffic.lanes = new[] {
			new CreateTraffic.Lanes { positionX = 3, trafficPrefab = prefab },
			new CreateTraffic.Lanes { positionX = -3, backward = true, trafficPrefab = prefab } };

		GameObject mainMenu = Obj("MainMenu", null, false);
		GameObject shop = Obj("Shop", mainMenu);
		ProductCheckerReference prices = shop.AddComponent<ProductCheckerReference>();
		prices.nitroPrice = 500;
		prices.shopMenu = shop;
		prices.noMoneyMenu = Obj("NoMoney", mainMenu, false);
		GameObject nitro = Obj("Nitro", shop);
		nitro.AddComponent<BoxCollider>();
		Obj("price", nitro).AddComponent<UILabel>();
		Obj("unlocked", nitro, false);
		CheckProductAndBuy buyNitro = nitro.AddComponent<CheckProductAndBuy>();
		buyNitro.product = ShopProductType.nitro;

		// Kept off through Load and the first frame, then switched on just before the run, which
		// wakes the Level and Device objects under it.
		GameObject startGame = Obj("StartGame", null, false);
		StartGame start = startGame.AddComponent<StartGame>();
		start.carsSelector = selector.gameObject;
		start.trackSelector = trackSelector.gameObject;
		start.timeManager = clock.gameObject;
		start.testtrackCreator = Obj("TestTrackCreator", null, false);
		GameObject menu = Obj("Menu");
		CheckIfRestart restart = menu.AddComponent<CheckIfRestart>();
		restart.mainMenu = mainMenu;
		restart.startGame = startGame;

		GameStart level = Obj("Level", startGame).AddComponent<GameStart>();
		level.selectedGameCar = selected;
		level.currentProps = currentProps;
		level.getDevideVideoName = Obj("Device", startGame).AddComponent<getdevicevideoname>();
		level.blacklistedGpu = "Blacklisted GPU";
		level.ifRestart = menu;
		level.loading = Obj("Loading");
		level.gameHud = Obj("Hud", null, false);
		Throttle throttle = Obj("Throttle", level.gameHud).AddComponent<Throttle>();
		throttle.selectedGameCar = selected;
		level.panelRotate = Obj("PanelRotate", null, false);
		level.panelRotate.AddComponent<RotateCamera>();
		// Each name must match a public field of GameStart exactly, because GetField returns null
		// for a mismatch and SetValue on null throws. Each field gets its own inactive root of the
		// same name.
		foreach (string name in new[] { "objects", "recordReplayModal", "gameIcons", "bl", "br", "showReplayPause", "showReplayGameOver", "restartPause", "mainMenuPause", "mainMenuGameOver" })
			typeof(GameStart).GetField(name).SetValue(level, Obj(name, null, false));
		GameObject gameOver = Obj("GameOver", null, false);
		gameOver.AddComponent<ConvertDistanceToRecord>().selectedGameCar = selected;

		SynchronizationManager sync = Obj("Sync").AddComponent<SynchronizationManager>();
		sync.saveName = "highway";
		sync.carSelector = selector;
		sync.btnNitro = buyNitro;

		// Activation comes first, then one frame runs before StartGame is switched on.
		Load();
		Host.RunFrame(dt);
		startGame.SetActive(true);
		// The press is held for the whole loop and released after it, and the loop reads it back
		// through throttlengui.
		throttle.OnPointerDown(new PointerEventData(EventSystem.current));
		float speed = 0;
		for (float t = 0; t < seconds; t += dt)
		{
			// Standing in for the physics engine: the held throttle speeds the car up to 30 m/s,
			// and the car fires each live road transition it drives through.
			GameObject car = selected.selectedCar;
			// Adds 8 * 0.02 = 0.16 m/s a frame while the throttle flag is set, so from rest the 30
			// m/s cap is reached after about 188 frames, or 3.75 s.
			if (selected.mobilecarcontroller.throttlengui) speed = Mathf.Min(speed + 8 * dt, 30);
			car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
			// The z before the move lets the gate test see a crossing within this frame's step.
			float before = car.transform.position.z;
			car.transform.position += new Vector3(0, 0, speed * dt);
			// A gate fires only if it is live and was crossed this frame, from strictly before its
			// z to at or past it. With a gate at z 100, a move from 99.9 to 100.5 fires it once,
			// and the next frame's move from 100.5 does not.
			foreach (CreateRoads.Transitions module in roads.transition)
				foreach (GameObject gate in new[] { module.RoadForwardTransition, module.RoadBackwardTransition })
					if (gate.activeInHierarchy && before < gate.transform.position.z && car.transform.position.z >= gate.transform.position.z)
						gate.SendMessage("OnTriggerEnter", car.GetComponent<BoxCollider>());
			Host.RunFrame(dt);
		}
		throttle.OnPointerUp(new PointerEventData(EventSystem.current));

		float playerZ = selected.selectedCar.transform.position.z;
		Console.WriteLine("Car chosen: {0}", selected.selectedCar.name);
		Console.WriteLine("Quality level: {0} (physics step {1} s)", QualitySettings.GetQualityLevel(), Time.fixedDeltaTime);
		Console.WriteLine("Distance driven: {0:F1} m in {1} s, the car at z {2:F1}", selected.distance, seconds, playerZ);
		Console.WriteLine("Road modules at z: {0}", string.Join(", ", roads.transition.Select(m => m.RoadModule.transform.position.z)));
		// Only children of the traffic object that carry a trafic script count as cars.
		var cars = traffic.transform.Cast<Transform>().Where(c => c.GetComponent<trafic>() != null).Select(c => c.position.z).ToList();
		// With no car ahead the minimum is NaN, so the printed gap is NaN as well.
		float ahead = cars.Where(z => z > playerZ).DefaultIfEmpty(float.NaN).Min() - playerZ;
		Console.WriteLine("Traffic: {0} cars between z {1:F1} and {2:F1}; the nearest ahead {3:F1} m ahead", cars.Count, cars.Min(), cars.Max(), ahead);

		// Game over is shown, then one frame lets its scripts run before the point label is read.
		gameOver.SetActive(true);
		Host.RunFrame(dt);
		Console.WriteLine("Points after the run: {0}", odometer.label.text);
		// SendMessage reaches every script on the nitro object that has an OnClick method.
		nitro.SendMessage("OnClick");
		Host.RunFrame(dt);
		// There are three outcomes: a positive nitro pref means the purchase went through;
		// otherwise an active no-money menu means the points fell short of the 500 price;
		// otherwise neither happened.
		Console.WriteLine("Shop: {0}; points now {1}", PlayerPrefs.GetInt("nitro") > 0 ? "nitro unlocked" : prices.noMoneyMenu.activeSelf ? "not enough points for nitro" : "nothing done", odometer.label.text);
		// The in-memory save client holds the bytes and play time under the save name "highway".
		Console.WriteLine("Cloud save: {0} bytes, {1} s played", InMemorySavedGameClient.GetData(sync.saveName).Length, InMemorySavedGameClient.GetPlayedTime(sync.saveName).TotalSeconds);
	}

	// The traffic car prefab: kept under an inactive holder, so only its copies run.
	static GameObject TrafficPrefab(GameObject holder)
	{
		GameObject car = Obj("TrafficCar", holder);
		Box(car, new Vector3(2, 1.5f, 4.5f), "Car");
		trafic drive = car.AddComponent<trafic>();
		drive.multipleCars = true;
		drive.carprefab = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject body = Obj("Body" + i, car);
			ElementsCar lights = body.AddComponent<ElementsCar>();
			lights.stopSignals = Obj("StopSignals", body, false);
			lights.turnSignalLeft = Obj("TurnSignalLeft", body, false);
			lights.turnSignalRight = Obj("TurnSignalRight", body, false);
			TrafficLods lods = body.AddComponent<TrafficLods>();
			lods.lod0 = Obj("Lod0", body);
			lods.lod1 = Obj("Lod1", body, false);
			lods.lod2 = Obj("Lod2", body, false);
			lods.lod0.AddComponent<Renderer>().materials = new[] { new Material("Glass"), new Material("Paint") };
			ColorRandom paint = body.AddComponent<ColorRandom>();
			paint.paints = new[] { new Material("Red"), new Material("Blue") };
			paint.car = new[] { lods.lod0 };
			drive.carprefab[i] = body;
		}
		return car;
	}

	static void Buggy()
	{
		// The ground is 1 high with its origin at y -1, so its top lies at y 0, just under the
		// buggy placed at 0.4.
		Box(Obj("Ground", null, true, 0, -1, 0), new Vector3(100, 1, 100), "Untagged");
		GameObject car = Obj("Buggy", null, true, 0, 0.4f, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		BuggyCar buggy = car.AddComponent<BuggyCar>();
		buggy.checkForActive = car;
		Transform[] wheels = new Transform[4], axles = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices go to x 0.8 and odd ones to -0.8, and the first two go forward to z
			// 1.2. Axle 0 at (0.8, 0, 1.2) is front right and axle 3 at (-0.8, 0, -1.2) is back
			// left, matching the wheel assignment below.
			axles[i] = Obj("Axle" + i, car, true, i % 2 == 0 ? 0.8f : -0.8f, 0, i < 2 ? 1.2f : -1.2f).transform;
			wheels[i] = Obj("Wheel" + i, axles[i].gameObject).transform;
		}
		buggy.connectWheels = new BuggyCar.myWheels { wheelFR = wheels[0], wheelFL = wheels[1], wheelBR = wheels[2], wheelBL = wheels[3] };
		buggy.connectAxel = new BuggyCar.myAxels {
			axelWheelFR = axles[0], axelWheelFL = axles[1], axelWheelBR = axles[2], axelWheelBL = axles[3],
			steer_arm = Obj("SteerArm", car).transform, steer_wheel = Obj("SteerWheel", car).transform,
			turnWheel_FR = Obj("TurnFR", axles[0].gameObject).transform, turnWheel_FL = Obj("TurnFL", axles[1].gameObject).transform };
		Light brakeLight = Obj("BrakeLight", car).AddComponent<Light>();
		buggy.brakeLights = new[] { brakeLight };
		car.AddComponent<BuggyGUI>();
		GameObject camera = Obj("Camera");
		BuggyCam follow = camera.AddComponent<BuggyCam>();
		follow.target = car.transform;
		follow.cameraSwitchView = new[] { Obj("View1", car, true, 0, 2, -3).transform, Obj("View2", car, true, 0, 1, 1).transform };

		Load();
		// Full forward input is held for 50 frames, one second, and then C is pressed for a single
		// frame.
		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 50; i++) Host.RunFrame(dt);
		Input.PressKey(KeyCode.C);
		Host.RunFrame(dt);
		// No child named WheelCollider is built here, so this lookup relies on one added once the
		// scene runs.
		WheelCollider wheel = car.transform.Find("WheelCollider").GetComponent<WheelCollider>();
		Console.WriteLine("Gear: {0}", buggy.currentGear);
		Console.WriteLine("Motor torque: {0:F1}", wheel.motorTorque);
		Console.WriteLine("Brake light intensity: {0:F3}", brakeLight.intensity);
		Console.WriteLine("Camera position: {0}", camera.transform.position);
	}
}
