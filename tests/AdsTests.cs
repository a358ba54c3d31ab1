/*
 * Drives the game's ad, pause-menu and replay scripts through the TestBase helpers and checks what
 * they leave behind in the recorded state of Appodeal and Everyplay, in PlayerPrefs,
 * Time.timeScale and Application.loadedLevel. Each test builds its objects by hand. It steps
 * frames where the scripts' frame callbacks must run, and calls the public entry points (ShowAd,
 * GoToMain, Show, ShowEveryplayWithPath) directly.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : TestBase
{
	// Appodeal set up once per run; a second InterstitialShow destroys itself; ads show.
	[Fact]
	public void AdsAreSetUpOnceAndShown()
	{
		Add<InterstitialLoad>(Make("Load"));
		var show = Add<InterstitialShow>(Make("Show"));
		// The frame runs the callbacks of both new objects, which sets Appodeal up.
		Frames(1);
		Assert.Equal(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, Appodeal.initializedTypes);
		Assert.Equal(Appodeal.SKIPPABLE_VIDEO, Appodeal.confirmedTypes);
		Assert.Equal(5, Appodeal.disabledNetworks.Count);
		// LoadScene goes through Application.LoadLevel and unloads the scene, so the first Show
		// object has to outlive the load, as the Assert.Same below checks.
		SceneManager.LoadScene(1);
		Add<InterstitialLoad>(Make("Load"));
		// After Destroy, a component compares equal to null. The implicit bool conversion then
		// gives false, so this proves the duplicate removed itself at once.
		Assert.False(Add<InterstitialShow>(Make("Show")));
		Frames(1);
		// The count is still five, so the second InterstitialLoad did not disable the networks a
		// second time.
		Assert.Equal(5, Appodeal.disabledNetworks.Count);
		Assert.Same(show, InterstitialShow.obj);
		show.ShowAd();
		Assert.Equal(Appodeal.INTERSTITIAL, Appodeal.lastShown);
		Assert.True(show.showing);
		var button = Add<ShowRewardedVideo>(Make("Rewarded"));
		// SendMessage calls OnClick by name, the way a UI button would.
		button.SendMessage("OnClick");
		Assert.Equal(Appodeal.REWARDED_VIDEO, Appodeal.lastShown);
		Assert.False(button.gameObject.activeSelf);
	}

	// Ads-free, or no interstitial loaded: nothing shows, `showing` stays false.
	[Theory]
	[InlineData(1, Appodeal.INTERSTITIAL)]
	[InlineData(0, Appodeal.REWARDED_VIDEO)]
	public void NoAdWhenAdsFreeOrNotLoaded(int adsfree, int loaded)
	{
		// The two rows block the interstitial for different reasons. In the first, ads are
		// switched off while an interstitial is loaded. In the second, ads are on but only
		// rewarded video is loaded.
		PlayerPrefs.SetInt("adsfree", adsfree);
		Appodeal.initialize("key", loaded);
		var show = Add<InterstitialShow>(Make("Show"));
		show.ShowAd();
		Assert.False(show.showing);
		Assert.Equal(0, Appodeal.lastShown);
	}

	// Panels on, an ad shown, time restored, level 0 loaded, the ad holder kept.
	[Fact]
	public void GoToMainShowsAnAdAndLoadsTheMenu()
	{
		Appodeal.initialize("key", Appodeal.INTERSTITIAL);
		Add<InterstitialShow>(Make("Show"));
		var menu = Add<GoToMainMenu>(Make("Pause"));
		menu.loadingPanel = Make("Loading", null, false);
		menu.recordPanel = Make("Record", null, false);
		// The level is set to 1 and time is paused so that the asserts can see GoToMain reset
		// both.
		Application.loadedLevel = 1;
		Time.timeScale = 0;
		menu.GoToMain();
		Assert.True(menu.loadingPanel.activeSelf && menu.recordPanel.activeSelf);
		Assert.Equal(Appodeal.INTERSTITIAL, Appodeal.lastShown);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Application.loadedLevel);
		// The pause object went with the unloaded scene, while the InterstitialShow holder was
		// kept.
		Assert.True(menu == null && InterstitialShow.obj != null);
	}

	// The replay plays with the rounded distance as "score"; ShowEveryplay opens its path.
	[Fact]
	public void ReplayScoresTheDistanceAndEveryplayOpensItsPath()
	{
		var replay = Add<ShowReplay>(Make("Replay"));
		replay.selectedGameCar = Add<selectedgamecar>(Make("CarsParent"));
		replay.selectedGameCar.distance = 123.6f;
		replay.Show();
		// The distance 123.6 is rounded to 124 before it is stored as the score.
		Assert.Equal(124f, Everyplay.metadata["score"]);
		Assert.Equal("PlayLastRecording", Everyplay.lastRequest);
		var page = Add<ShowEveryplay>(Make("Everyplay"));
		page.path = "/feed";
		page.ShowEveryplayWithPath();
		Assert.Equal("ShowWithPath:/feed", Everyplay.lastRequest);
	}
}
