/*
 * Drives the game's scoring, shop, test-track and secret-menu components in a built scene and
 * checks what they leave behind: the points in PlayerPrefs under highwayracer_record, the product
 * and track flags, which menu objects are active, and the record uploaded to the in-memory
 * saved-game client. Sync builds the objects an upload needs. Shop and Track build a component's
 * objects inactive, fill its fields, then switch it on so that Awake and OnEnable see them.
 */
using System.Linq;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class ShopTests : TestBase
{
	static void Sync()
	{
		Add<MyRealTimePlayed>(Make("Played"));
		// The save name here is the one Uploaded reads back.
		var sync = Add<SynchronizationManager>(Make("Sync"));
		(sync.saveName, sync.carSelector) = ("save", Add<carselector>(Make("Cars")));
	}

	/// <summary>
	/// Deserializes what the last sync wrote under "save" and returns its record, so it needs a
	/// sync to have happened.
	/// </summary>
	static int Uploaded() => new Serialization().deserialization(InMemorySavedGameClient.GetData("save")).highwayracer_record;

	static int Points() => PlayerPrefs.GetInt("highwayracer_record");

	static void SetPoints(int points) => PlayerPrefs.SetInt("highwayracer_record", points);

	// Game over banks the whole metres driven and resets them; the odometer and the cloud get the total.
	[Fact]
	public void GameOverBanksTheDistanceDriven()
	{
		Sync();
		// From 100 banked points the car moves 10.7 units over three frames. Only the whole
		// metres, 10, are banked, giving 110.
		SetPoints(100);
		// The odometer is built inactive so its label is assigned before it starts.
		GameObject od = Make("Odometer", null, false);
		UILabel label = od.AddComponent<FlatOdometer>().label = od.AddComponent<UILabel>();
		od.SetActive(true);
		var cars = Add<selectedgamecar>(Make("CarsParent"));
		Transform car = Add<MobileCarController>(Make("Car", cars.gameObject)).transform;
		// Each frame moves the car further along z, so the driven distance grows from 0 to 4 to
		// 10.7.
		foreach (float z in new[] { 0, 4, 10.7f })
		{
			car.position = new Vector3(0, 0, z);
			Frames(1);
		}
		// Switching the panel on does the banking, so its car reference is set first.
		GameObject panel = Make("GameOver", null, false);
		panel.AddComponent<ConvertDistanceToRecord>().selectedGameCar = cars;
		panel.SetActive(true);
		Frames(1);
		Assert.Equal(0, cars.distance);
		Assert.Equal("110", label.text);
		Assert.Equal(110, Uploaded());
	}

	static CheckProductAndBuy Shop(ShopProductType product, int points)
	{
		// Points are stored before the shop and button are switched on.
		SetPoints(points);
		var shop = Add<ProductCheckerReference>(Make("Shop"));
		(shop.slowmotionPrice, shop.nitroPrice, shop.freeridePrice) = (300, 200, 500);
		(shop.noMoneyMenu, shop.shopMenu) = (Make("NoMoney", null, false), shop.gameObject);
		// The button's children are found by their names, "price" and "unlocked".
		GameObject button = Make("Button", shop.gameObject, false);
		button.AddComponent<BoxCollider>();
		Make("price", button).AddComponent<UILabel>();
		Make("unlocked", button);
		button.AddComponent<CheckProductAndBuy>().product = product;
		button.SetActive(true);
		Frames(1);
		Sync();
		return button.GetComponent<CheckProductAndBuy>();
	}

	// The price buys it (0 left, synced, collider off: a second tap charges nothing); one short: no-money menu, no change, still buyable.
	[Theory]
	[InlineData(ShopProductType.slowmotion, 300, 300)]
	[InlineData(ShopProductType.nitro, 200, 200)]
	[InlineData(ShopProductType.freeride, 500, 500)]
	[InlineData(ShopProductType.slowmotion, 300, 299)]
	[InlineData(ShopProductType.nitro, 200, 199)]
	[InlineData(ShopProductType.freeride, 500, 499)]
	public void BuyingAtThePriceOrOneShort(ShopProductType product, int price, int points)
	{
		var buy = Shop(product, points);
		var shop = buy.GetComponentInParent<ProductCheckerReference>();
		GameObject priceGO = buy.transform.Find("price").gameObject, unlocked = buy.transform.Find("unlocked").gameObject;
		Assert.Equal(price.ToString(), priceGO.GetComponent<UILabel>().text);
		buy.SendMessage("OnClick");
		// Only an exact balance buys; the data pairs each price with itself and with one less.
		bool bought = points == price;
		Assert.Equal((bought ? 1 : 0, bought ? 0 : points), (PlayerPrefs.GetInt(product.ToString()), Points()));
		// The order is unlocked, price, no-money menu, shop menu. "1001" shows unlocked and keeps
		// the shop open; "0110" shows the price and the no-money menu.
		Assert.Equal(bought ? "1001" : "0110", On(unlocked, priceGO, shop.noMoneyMenu, shop.shopMenu));
		Assert.Equal(bought, FlatOdometer.needUpdatePoints);
		Assert.Equal(bought, InMemorySavedGameClient.Exists("save") && Uploaded() == 0);
		// Points are refilled to the price so a second tap would spend them again. After a
		// purchase the collider is off, so the points stay at the price.
		SetPoints(price);
		if (buy.GetComponent<BoxCollider>().enabled) buy.SendMessage("OnClick"); // NGUI clicks only an enabled collider
		Assert.Equal(bought ? price : 0, Points());
	}

	static T Track<T>() where T : MonoBehaviour
	{
		GameObject go = Make(typeof(T).Name, null, false);
		T track = go.AddComponent<T>();
		// Every GameObject field declared on T gets a new object named after the field. Each is
		// active unless its name is a substring of "noMoneyMenu recordReplayModal". Array fields
		// get one "Level" object.
		foreach (var f in typeof(T).GetFields().Where(f => f.DeclaringType == typeof(T)))
			if (f.FieldType == typeof(GameObject)) f.SetValue(track, Make(f.Name, null, !"noMoneyMenu recordReplayModal".Contains(f.Name)));
			else if (f.FieldType == typeof(GameObject[])) f.SetValue(track, new[] { Make("Level") });
		go.SetActive(true);
		return track;
	}

	// A test track is bought at its price (synced) or opens the no-money menu; selecting stores its index.
	[Fact]
	public void TestTracksAreBoughtAndSelected()
	{
		Sync();
		// 10000 buys track 1. Later, 49999 is not enough for track 2.
		SetPoints(10000);
		var t1 = Track<Track1Controller>();
		Assert.Equal("0011", On(t1.boughtGO, t1.trackGO, t1.priceGO, t1.buyTrackButton));
		t1.BuyTestTrack();
		Assert.Equal("1100", On(t1.boughtGO, t1.trackGO, t1.priceGO, t1.buyTrackButton));
		Assert.Equal(1, PlayerPrefs.GetInt("testtrack1"));
		Assert.Equal(0, Uploaded());
		SetPoints(49999);
		var t2 = Track<Track2Controller>();
		t2.BuyTestTrack();
		Assert.Equal("10", On(t2.noMoneyMenu, t2.testTracksMenu));
		Assert.Equal(0, PlayerPrefs.GetInt("testtrack2"));
		Assert.Equal(49999, Points());
		t2.SelectTrack2();
		Assert.Equal(1, PlayerPrefs.GetInt("testtracknumber"));
		Assert.Equal("100", On(t2.recordReplayModal, t2.levels[0], t2.testTrackMainParent));
		t1.SelectTrack1();
		Assert.Equal(0, PlayerPrefs.GetInt("testtracknumber"));
		// Re-enabling re-runs OnEnable, which now finds the testtrack2 flag set.
		t2.gameObject.SetActive(false);
		PlayerPrefs.SetInt("testtrack2", 1);
		t2.gameObject.SetActive(true);
		Assert.Equal("110", On(t2.boughtGO, t2.trackGO, t2.priceGO));
	}

	// The slider's end opens the secret menu (closing resets it); only the exact code adds a million.
	[Fact]
	public void SecretMenuAndCode()
	{
		GameObject go = Make("Menu", null, false);
		var menu = go.AddComponent<SecretMenu>();
		(menu.slider, menu.secretMenu, menu.currentMenu) = (go.AddComponent<UISlider>(), Make("Secret", null, false), go);
		go.SetActive(true);
		menu.slider.value = 1;
		menu.CheckValue();
		Assert.Equal("10", On(menu.secretMenu, go));
		Assert.Equal(0, menu.slider.value);

		SetPoints(5);
		GameObject c = Make("Code", null, false);
		var code = c.AddComponent<CheckCode>();
		code.input = c.AddComponent<UIInput>();
		c.SetActive(true);
		// The match is case-sensitive, so only "Give me million" adds 1000000: 5 becomes 1000005.
		code.input.value = "give me million";
		code.Check();
		Assert.Equal("Wrong code!", code.input.value);
		Assert.Equal(5, Points());
		code.input.value = "Give me million";
		code.Check();
		Assert.Equal("You got million", code.input.value);
		Assert.Equal(1000005, Points());
		Assert.True(FlatOdometer.needUpdatePoints);
	}
}
