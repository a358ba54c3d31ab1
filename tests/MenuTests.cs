using UnityEngine;
using Xunit;

public class MenuTests : TestBase
{
	// J1: the menu's start switches on the saved car with the saved options and the saved track.
	[Fact]
	public void StartGameSetsUpTheSavedCarAndTrack()
	{
		PlayerPrefs.SetInt("selectedcar", 1);
		PlayerPrefs.SetInt("abs", 1);
		PlayerPrefs.SetInt("track", 0);
		GameObject parent = Make("CarsParent");
		GameObject[] cars = { Make("Car0", parent, false), Make("Car1", parent, false) };
		foreach (GameObject car in cars)
		{
			car.AddComponent<MobileCarController>();
			car.AddComponent<AxisCarController>();
			car.AddComponent<Drivetrain>();
			car.AddComponent<Arcader>();
			car.AddComponent<CarDynamics>();
		}
		var selector = Add<carselector>(Make("Cars"));
		selector.menuCars = new[] {
			new carselector.MenuCar { gameCar = cars[0], dashboard = Make("Dash0") },
			new carselector.MenuCar { gameCar = cars[1], dashboard = Make("Dash1") } };
		selector.menuCars[1].dashboard.AddComponent<DashBoard>();
		var trackList = Add<tracks>(Make("Tracks"));
		trackList.track = new[] { new tracks.Track { trackGO = Make("Track0", null, false) } };
		var clock = Add<GameTime>(Make("Time"));

		GameObject start = Make("StartGame", null, false);
		var startGame = start.AddComponent<StartGame>();
		startGame.carsSelector = selector.gameObject;
		startGame.trackSelector = trackList.gameObject;
		startGame.timeManager = clock.gameObject;
		var restart = Add<CheckIfRestart>(Make("Restart", null, false));
		restart.startGame = start;
		restart.mainMenu = Make("MainMenu", null, false);
		GameController.restartStatus = 1;
		restart.gameObject.SetActive(true);

		Assert.Equal(0, GameController.restartStatus);
		Assert.False(restart.mainMenu.activeSelf);
		Assert.True(cars[1].activeSelf);
		Assert.False(cars[1].GetComponent<MobileCarController>().ABS);
		Assert.True(cars[1].GetComponent<Drivetrain>().automatic);
		Assert.True(trackList.track[0].trackGO.activeSelf);
		Assert.Equal(450, clock._timeOfDay);
	}
}
