/*
 * Builds menu and level scenes by hand with their objects inactive, sets PlayerPrefs and
 * GameController statics, then activates the root so its startup code reads them. BuildMenu wires
 * a car selector, a one-track list, a GameTime clock, StartGame and CheckIfRestart. BuildLevel
 * wires GameStart, filling its GameObject fields by reflection. Prefs and statics must be set
 * before activation, since several assertions follow SetActive(true) with no frame in between.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;
using T = Drivetrain.Transmissions;

public class MenuTests : TestBase
{
	/// <summary>
	/// Indexed by menu position, so "selectedcar" 1 means cars[1].
	/// </summary>
	GameObject[] cars = new GameObject[2];
	GameObject start, creator, track;
	GameTime clock;

	/// <summary>
	/// Splits the space-separated key names and writes values[i] under the i-th key; there must be
	/// at least as many values as keys or the loop throws.
	/// </summary>
	static void Prefs(string keys, params int[] values)
	{
		string[] k = keys.Split(' ');
		for (int i = 0; i < k.Length; i++) PlayerPrefs.SetInt(k[i], values[i]);
	}

	/// <summary>
	/// Each car and the track start inactive, so a test can tell which ones StartGame turned on.
	/// Each car carries all five controller components so every option has a target. The returned
	/// CheckIfRestart is left inactive for the test to activate.
	/// </summary>
	CheckIfRestart BuildMenu()
	{
		var selector = Add<carselector>(Make("Cars"));
		selector.menuCars = new carselector.MenuCar[2];
		for (int i = 0; i < 2; i++)
		{
			cars[i] = Make("Car" + i, null, false);
			foreach (var t in new[] { typeof(MobileCarController), typeof(AxisCarController), typeof(Drivetrain), typeof(Arcader), typeof(DashBoard) })
				cars[i].AddComponent(t);
			// The dashboard field points at the car itself, which holds the DashBoard component.
			selector.menuCars[i] = new carselector.MenuCar { gameCar = cars[i], dashboard = cars[i] };
		}
		var trackList = Add<tracks>(Make("Tracks"));
		trackList.track = new[] { new tracks.Track { trackGO = track = Make("Track0", null, false) } };
		clock = Add<GameTime>(Make("Time"));
		var startGame = (start = Make("StartGame", null, false)).AddComponent<StartGame>();
		startGame.carsSelector = selector.gameObject;
		startGame.trackSelector = trackList.gameObject;
		startGame.timeManager = clock.gameObject;
		startGame.testtrackCreator = creator = Make("TestTrack", null, false);
		var restart = Make("Restart", null, false).AddComponent<CheckIfRestart>();
		restart.startGame = start;
		restart.mainMenu = Make("MainMenu", null, false);
		return restart;
	}

	/// <summary>
	/// Passing SystemInfo.graphicsDeviceName makes the running device the blacklisted one.
	/// </summary>
	GameStart BuildLevel(string blacklistedGpu)
	{
		Add<InterstitialShow>(Make("Ads"));
		GameObject parent = Make("CarsParent");
		Make("Car", parent).AddComponent<MobileCarController>();
		GameObject go = Make("GameStart", null, false);
		var gs = go.AddComponent<GameStart>();
		gs.selectedGameCar = parent.AddComponent<selectedgamecar>();
		gs.currentProps = go.AddComponent<CurrentProps>();
		gs.getDevideVideoName = go.AddComponent<getdevicevideoname>();
		gs.blacklistedGpu = blacklistedGpu;
		// Every public GameObject field of GameStart gets a new object named after the field. All
		// are active except "objects", which starts inactive so the test can see GameStart switch
		// it on.
		foreach (var f in typeof(GameStart).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(gs, Make(f.Name, null, f.Name != "objects"));
		// Activated only after every reference is set, so GameStart never starts with an empty
		// field.
		go.SetActive(true);
		return gs;
	}

	// A pending restart is cleared and starts the saved car and track; else the menu, time reset.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void RestartOrMenu(bool run)
	{
		PlayerPrefs.SetInt("selectedcar", 1);
		var check = BuildMenu();
		// 1 marks a pending restart. Both branches are expected to reset it to 0.
		GameController.restartStatus = run ? 1 : 0;
		// Restart keeps this 0.5, while the menu branch restores 1.
		Time.timeScale = 0.5f;
		check.gameObject.SetActive(true);
		Assert.Equal(0, GameController.restartStatus);
		Assert.Equal(!run, check.mainMenu.activeSelf);
		Assert.Equal(run, cars[1].activeSelf && !cars[0].activeSelf && track.activeSelf);
		Assert.Equal(run ? 0.5f : 1, Time.timeScale);
		// The restart path sets the clock to 450, while the menu path leaves it at 0.
		Assert.Equal(run ? 450 : 0, clock._timeOfDay);
	}

	// Aids off at 1; Arcader on at 1; manual only without touch; wheeldrive 0-2 FWD/AWD/RWD.
	[Theory]
	[InlineData(1, 0, 1, 2, T.FWD, T.RWD)]
	[InlineData(0, 1, 1, 1, T.RWD, T.AWD)]
	[InlineData(2, 0, 0, 0, T.RWD, T.FWD)]
	[InlineData(0, 0, 0, 5, T.AWD, T.AWD)]
	public void StartGameMapsTheOptions(int aid, int controls, int transmission, int wheeldrive, T before, T after)
	{
		BuildMenu();
		// One value feeds all four of abs, esp, tcs and difficulty, so any value but 1 turns the
		// aids on.
		Prefs("abs esp tcs difficulty controls transmission wheeldrive", aid, aid, aid, aid, controls, transmission, wheeldrive);
		bool manual = transmission == 1 && controls == 0;
		var drive = cars[0].GetComponent<Drivetrain>();
		var dash = drive.GetComponent<DashBoard>();
		drive.transmission = before;
		// Seeded with the opposite of the expected result, so the assertions show StartGame writes
		// both.
		drive.automatic = dash.RPMsmooth = manual;
		start.SetActive(true);
		var m = drive.GetComponent<MobileCarController>();
		var a = drive.GetComponent<AxisCarController>();
		Assert.All(new[] { m.ABS, m.ESP, m.TCS, a.ABS, a.ESP, a.TCS }, on => Assert.Equal(aid != 1, on));
		Assert.Equal(aid == 1, drive.GetComponent<Arcader>().enabled);
		Assert.Equal(controls == 1, m.touchControl && m.smoothInput);
		Assert.Equal(!manual, drive.automatic && dash.RPMsmooth);
		Assert.Equal(manual, dash.speedoMeterType == DashBoard.SpeedoMeterType.Wheel);
		Assert.Equal(after, drive.transmission);
	}

	// Graphics 2 (1 on the blacklisted GPU), volume, panels; replay buttons or recording.
	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void GameStartSetsUpTheLevel(bool blacklisted, bool rec)
	{
		PlayerPrefs.SetInt("graphics", 2);
		PlayerPrefs.SetFloat("volumelevel", 0.5f);
		// The expected fixedDeltaTime is 0.02 on the blacklisted GPU and 0.01 otherwise, the
		// reverse of the timeStep set here.
		GameController.timeStep = blacklisted ? 0.01f : 0.02f;
		GameController.recordingDisable = rec ? 0 : 1;
		var gs = BuildLevel(blacklisted ? SystemInfo.graphicsDeviceName : "Mali");
		Frames(1);
		Assert.Equal(blacklisted ? 1 : 2, QualitySettings.GetQualityLevel());
		Assert.Equal(blacklisted ? 0.02f : 0.01f, Time.fixedDeltaTime);
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.True(gs.objects.activeSelf && !gs.loading.activeSelf);
		Assert.Equal(rec, gs.showReplayPause.activeSelf && gs.showReplayGameOver.activeSelf);
		// Without replay buttons, the pause menu's main-menu button is expected at y -83.
		Assert.Equal(rec ? 0 : -83, gs.mainMenuPause.transform.localPosition.y);
		Assert.Equal(rec, Everyplay.IsRecording);
	}

	// Setup waits while an ad shows; each ad's close runs it (again).
	[Fact]
	public void GameStartWaitsForTheAdAndRerunsOnClose()
	{
		Appodeal.initialize("key", Appodeal.INTERSTITIAL);
		var gs = BuildLevel("none");
		// While this flag is set, setup keeps the loading panel up and the objects hidden.
		InterstitialShow.obj.showing = true;
		Frames(3);
		Assert.True(gs.loading.activeSelf && !gs.objects.activeSelf);
		for (int i = 0; i < 2; i++)
		{
			// The panel is re-shown before each ad, so a second hiding proves setup ran again
			// after that close.
			gs.loading.SetActive(true);
			InterstitialShow.obj.ShowAd();
			Frames(1);
			Assert.False(gs.loading.activeSelf);
		}
	}

	// The HUD for a manual gearbox without touch, with nitro, on track 1 (no snow).
	[Fact]
	public void HudFollowsTheOptions()
	{
		Prefs("transmission nitro track", 1, 1, 1);
		// Each control starts in the opposite state to its expected one, so every assertion shows
		// the HUD setting that object.
		GameObject hud = Make("Hud", null, false);
		var cb = hud.AddComponent<ControllButtons>();
		cb.transmission = Make("Gears", hud, false);
		cb.controls = Make("Wheel", hud);
		cb.slowmotionleft = Make("Left", hud, false);
		cb.slowmotionright = Make("Right", hud);
		GameObject gears = hud.AddComponent<SelectedControls>().transmission = Make("PauseGears", null, false);
		GameObject snow = Make("Snow", hud);
		snow.AddComponent<SnowEnable>();
		hud.SetActive(true);
		Frames(1);
		Assert.True(cb.transmission.activeSelf && cb.slowmotionleft.activeSelf && gears.activeSelf);
		Assert.False(cb.controls.activeSelf || cb.slowmotionright.activeSelf || snow.activeSelf);
		Assert.Equal(164, cb.slowmotionleft.transform.localPosition.x);
		Assert.Equal(-164, cb.slowmotionright.transform.localPosition.x);
	}

	// Cruise mode makes the start build the test track; traffic mode clears it.
	[Fact]
	public void ModesChooseTheTrackThatStartGameBuilds()
	{
		BuildMenu();
		GameObject mode = Make("Mode");
		// The mode is chosen before the start activates, so StartGame builds the test track and
		// leaves the listed track inactive.
		mode.AddComponent<CruiseMode>().SelectCruiseMode();
		start.SetActive(true);
		Assert.True(creator.activeSelf && !track.activeSelf);
		mode.AddComponent<TrafficMode>().SelectTrafficMode();
		Assert.Equal(0, PlayerPrefs.GetInt("testtrack"));
	}
}
