using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty prefs, fresh stand-ins and the game's statics at
// their start values, as a new run of the program would.
public abstract class TestBase
{
	protected TestBase()
	{
		Host.Reset();
		Appodeal.Reset();
		Everyplay.Reset();
		PlayGamesPlatform.Reset();
		Static(typeof(SynchronizationManager), "isFirstStart", true);
		Static(typeof(InterstitialLoad), "second", false);
		Static(typeof(MyRealTimePlayed), "counted", 0f);
		Static(typeof(RotateCamera), "fingerId", -1);
		SynchronizationManager.obj = null;
		InterstitialShow.obj = null;
		MyRealTimePlayed.obj = null;
		CreateTraffic.obj = null;
		FlatOdometer.needUpdatePoints = false;
		GameController.timeStep = 0.02f;
		GameController.restartStatus = 0;
		GameController.recordingDisable = 0;
		SignalOnPress.signaling = false;
	}

	static void Static(System.Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	// A scene object, built inactive so that its fields can be set before Awake and OnEnable,
	// as a loaded scene has them; Show() then switches it on.
	protected static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(GameObject go) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		go.SetActive(active);
		return c;
	}

	// Which of the objects are active, as "1"/"0" a piece.
	protected static string On(params GameObject[] objects) => string.Concat(objects.Select(g => g.activeSelf ? 1 : 0));

	protected static void Frames(int count, float frameTime = 0.02f)
	{
		for (int i = 0; i < count; i++) Host.RunFrame(frameTime);
	}
}
