using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using I2.Loc;
using UnityEngine;
using Xunit;

public class CloudTests : TestBase
{
	carselector cars;
	CheckProductAndBuy nitro;
	int notified;

	// The menu as a scene has it: play time, shop, car list and the sync (inactive buttons are unstarted).
	SynchronizationManager Scene()
	{
		Add<MyRealTimePlayed>(Make("Time"));
		var shop = Add<ProductCheckerReference>(Make("Shop"));
		GameObject b = Make("Nitro", shop.gameObject, false);
		b.AddComponent<BoxCollider>();
		Make("price", b).AddComponent<UILabel>();
		Make("unlocked", b);
		nitro = b.AddComponent<CheckProductAndBuy>();
		nitro.product = ShopProductType.nitro;
		b.SetActive(true);
		var off = Make("Off", shop.gameObject, false).AddComponent<CheckProductAndBuy>();
		cars = Make("Cars", null, false).AddComponent<carselector>();
		cars.menuCars = new[] { new carselector.MenuCar { gameCar = Make("Car0") }, new carselector.MenuCar { gameCar = Make("Car1") } };
		cars.gameObject.SetActive(true);
		GameObject s = Make("Sync", null, false);
		var sync = s.AddComponent<SynchronizationManager>();
		sync.saveName = "save";
		sync.carSelector = cars;
		sync.btnNitro = nitro;
		sync.btnSlowMotion = sync.btnFreeRide = off;
		s.SetActive(true);
		sync.onGetResultAfterWait += () => notified++;
		return sync;
	}

	static void Cloud(byte[] data, int seconds) => InMemorySavedGameClient.Put("save", data, TimeSpan.FromSeconds(seconds));

	// Local not behind (a tie): the prefs are serialized and committed with the play time.
	[Fact]
	public void LocalNotBehindUploadsPrefsWithPlayTime()
	{
		PlayerPrefs.SetInt("timeplayed", 100);
		Cloud(new byte[] { 9 }, 100);
		PlayerPrefs.SetInt("highwayracer_record", 500);
		PlayerPrefs.SetInt("currentcar1status", 1);
		PlayerPrefs.SetInt("selectedcar", 1);
		Scene();
		Frames(1);
		GameSaveStruct up = new Serialization().deserialization(InMemorySavedGameClient.GetData("save"));
		Assert.False(Serialization.dataIsNull);
		Assert.Equal(new[] { 0, 1 }, up.cars);
		Assert.Equal(500, up.highwayracer_record);
		Assert.Equal(1, up.selectedcar);
		Assert.Equal(100, InMemorySavedGameClient.GetPlayedTime("save").TotalSeconds);
		Assert.Equal(1, PlayerPrefs.GetInt("IsConnectedCloud"));
		Assert.Equal(1, notified);
	}

	// Cloud ahead: prefs and play time taken from the cloud, the menu and the showing shop button refreshed.
	[Fact]
	public void CloudAheadDownloadsAndRefreshesMenu()
	{
		PlayerPrefs.SetInt("timeplayed", 100);
		Cloud(new Serialization().serialization(new GameSaveStruct { cars = new[] { 1, 1 }, highwayracer_record = 900, nitro = 1, selectedcar = 1 }), 200);
		Scene();
		Assert.True(cars.menuCars[0].gameCar.activeSelf);
		Frames(1);
		Assert.Equal(900, PlayerPrefs.GetInt("highwayracer_record"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentcar1status"));
		Assert.Equal(200, PlayerPrefs.GetInt("timeplayed"));
		Assert.True(FlatOdometer.needUpdatePoints);
		Assert.False(cars.menuCars[0].gameCar.activeSelf);
		Assert.True(cars.menuCars[1].gameCar.activeSelf);
		Assert.True(nitro.transform.Find("unlocked").gameObject.activeSelf);
		Assert.False(nitro.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, notified);
	}

	[Serializable]
	class Probe : IDeserializationCallback
	{
		public static bool built;
		public void OnDeserialization(object sender) => built = true;
	}

	// Cloud ahead with bytes that are no save, or that hold another type (not built): error flagged, prefs kept, listeners told.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BadCloudBytesLeavePrefs(bool otherType)
	{
		PlayerPrefs.SetInt("timeplayed", 100);
		var other = new MemoryStream();
		new BinaryFormatter().Serialize(other, new Probe());
		Cloud(otherType ? other.ToArray() : new byte[] { 1, 2, 3 }, 200);
		Scene();
		Frames(1);
		Assert.False(Probe.built);
		Assert.True(Serialization.dataIsNull);
		Assert.NotNull(Serialization.error);
		Assert.Equal(100, PlayerPrefs.GetInt("timeplayed"));
		Assert.Equal(1, notified);
	}

	// A refused sign-in is tried once more, then stored as not connected and reported.
	[Fact]
	public void SignInRefusedTwice()
	{
		PlayerPrefs.SetInt("IsConnectedCloud", 1);
		PlayGamesPlatform.signInSucceeds = false;
		Scene();
		Frames(1);
		Assert.Equal(2, PlayGamesPlatform.signInAttempts);
		Assert.Equal(0, PlayerPrefs.GetInt("IsConnectedCloud"));
		Assert.Equal(1, notified);
		Assert.Equal(0, InMemorySavedGameClient.openCalls);
	}

	// Offline, sign-in is tried only when the last one succeeded.
	[Theory]
	[InlineData(1, 1)]
	[InlineData(0, 0)]
	public void OfflineSignsInOnlyIfConnectedBefore(int connected, int attempts)
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		PlayerPrefs.SetInt("IsConnectedCloud", connected);
		Scene();
		Frames(1);
		Assert.Equal(attempts, PlayGamesPlatform.signInAttempts);
		Assert.Equal(attempts, InMemorySavedGameClient.openCalls);
	}

	// A failed open is retried up to five more times.
	[Theory]
	[InlineData(5, true)]
	[InlineData(6, false)]
	public void FailedOpenRetriedFiveTimes(int fails, bool saved)
	{
		InMemorySavedGameClient.failOpens = fails;
		Scene();
		Frames(1);
		Assert.Equal(6, InMemorySavedGameClient.openCalls);
		Assert.Equal(saved, InMemorySavedGameClient.Exists("save"));
	}

	// After a scene load the second manager hands its menu to the kept one and goes; no second sync.
	[Fact]
	public void ReloadedSceneKeepsOneManager()
	{
		SynchronizationManager first = Scene();
		Frames(1);
		Application.LoadLevel(0);
		Assert.True(first);
		SynchronizationManager second = Scene();
		Frames(1);
		Assert.False(second);
		Assert.Same(first, SynchronizationManager.obj);
		Assert.Same(cars, first.carSelector);
		Assert.Same(nitro, first.btnNitro);
		Assert.Equal(1, InMemorySavedGameClient.openCalls);
	}

	// The seconds played before a level load (a new play-time copy) are in the next sync's time.
	[Fact]
	public void PlayTimeSurvivesALevelLoad()
	{
		PlayerPrefs.SetInt("timeplayed", 6000);
		Cloud(new byte[] { 9 }, 6000);
		Scene();
		Frames(1);
		Frames(1, 20);
		Application.LoadLevel(0);
		Scene();
		Frames(1, 5);
		SynchronizationManager.obj.StartSyncronize();
		Assert.Equal(6025, InMemorySavedGameClient.GetPlayedTime("save").TotalSeconds);
	}

	// Only the exact phrase deletes the cloud save; the field shows the I2 texts.
	[Theory]
	[InlineData("DELETE CLOUD DATA", "was_deleted", false)]
	[InlineData("delete cloud data", "incorrect_text", true)]
	public void CheckDeleteNeedsExactPhrase(string typed, string term, bool kept)
	{
		Scene();
		Frames(1);
		var input = Make("Input").AddComponent<UIInput>();
		GameObject d = Make("Delete", null, false);
		var check = d.AddComponent<CheckDelete>();
		check.input = input;
		d.SetActive(true);
		Assert.Equal("Type DELETE CLOUD DATA to confirm", input.value);
		input.value = typed;
		check.Check();
		Assert.Equal(ScriptLocalization.Get(term), input.value);
		Assert.NotEqual(term, input.value);
		Assert.Equal(kept, InMemorySavedGameClient.Exists("save"));
	}
}
