/*
 * Sets up the scene at startup from saved PlayerPrefs. It takes the selected car and its dashboard
 * from the car selector and activates the car. It then sets driver aids, input mode, gearbox,
 * driven wheels and difficulty on the car's components. Finally it sets the starting time of day
 * and activates either the chosen regular track or the test track creator. A missing key reads as
 * 0 from GetInt, so the else branches act as defaults.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	public GameObject trackSelector;
	public GameObject testtrackCreator;
	private bool night;
	public GameObject carsSelector;
	private GameObject track;
	private GameObject car;
	private GameObject dashboard;
	public GameObject timeManager;
	// Use this for initialization
	void OnEnable () {
		
		// The selectedcar index must lie within menuCars; the same entry supplies both the car and
		// its dashboard.
		car = carsSelector.GetComponent<carselector>().menuCars[PlayerPrefs.GetInt("selectedcar")].gameCar;
		
		dashboard = carsSelector.GetComponent<carselector>().menuCars[PlayerPrefs.GetInt("selectedcar")].dashboard;
		
		car.SetActive(true);
		
				
		// A stored 1 switches the aid off, and any other value, including a missing key, switches
		// it on. ESP and TCS below follow the same rule on both controllers.
		if(PlayerPrefs.GetInt("abs") == 1){
		car.GetComponent<MobileCarController>().ABS = false;
		car.GetComponent<AxisCarController>().ABS = false;
		}
		else{
		car.GetComponent<MobileCarController>().ABS = true;
		car.GetComponent<AxisCarController>().ABS = true;
		}
		
		if(PlayerPrefs.GetInt("esp") == 1){
		car.GetComponent<MobileCarController>().ESP = false;
		car.GetComponent<AxisCarController>().ESP = false;
		}
		else{
		car.GetComponent<MobileCarController>().ESP = true;
		car.GetComponent<AxisCarController>().ESP = true;
		}
		
		if(PlayerPrefs.GetInt("tcs") == 1){
		car.GetComponent<MobileCarController>().TCS = false;
		car.GetComponent<AxisCarController>().TCS = false;
		}
		else{
		car.GetComponent<MobileCarController>().TCS = true;
		car.GetComponent<AxisCarController>().TCS = true;
		}

		
		if(PlayerPrefs.GetInt("controls") == 1){
		car.GetComponent<MobileCarController>().touchControl = true;
		car.GetComponent<MobileCarController>().smoothInput = true;
		}
		else{
		car.GetComponent<MobileCarController>().touchControl = false;
		car.GetComponent<MobileCarController>().smoothInput = false;
		}
		
		// A manual gearbox is only allowed when controls is 0. With touch controls the car is
		// automatic, and the dashboard then uses the rigidbody speedometer and smoothed RPM.
		if(PlayerPrefs.GetInt("transmission") == 1 && PlayerPrefs.GetInt("controls") == 0){
		car.GetComponent<Drivetrain>().automatic = false;
		dashboard.GetComponent<DashBoard>().speedoMeterType = DashBoard.SpeedoMeterType.Wheel;
		dashboard.GetComponent<DashBoard>().RPMsmooth = false;
		}
		else{
		car.GetComponent<Drivetrain>().automatic = true;
		dashboard.GetComponent<DashBoard>().speedoMeterType = DashBoard.SpeedoMeterType.RigidBody;
		dashboard.GetComponent<DashBoard>().RPMsmooth = true;
		}
		
		
		// 0 selects FWD, 1 AWD and 2 RWD; any other value leaves the Drivetrain's current
		// transmission as it is.
		if (PlayerPrefs.GetInt("wheeldrive") == 0)
		{
			car.GetComponent<Drivetrain>().transmission = Drivetrain.Transmissions.FWD;
		}
		else if (PlayerPrefs.GetInt("wheeldrive") == 1)
		{
			car.GetComponent<Drivetrain>().transmission = Drivetrain.Transmissions.AWD;
		}
		else if (PlayerPrefs.GetInt("wheeldrive") == 2)
		{
			car.GetComponent<Drivetrain>().transmission = Drivetrain.Transmissions.RWD;
		}
		
		
		
		if(PlayerPrefs.GetInt("difficulty") == 1){
			car.GetComponent<Arcader>().enabled = true;
		}
		else{
			car.GetComponent<Arcader>().enabled = false;
		}
		
		if (Application.isEditor){
			car.GetComponent<CarDynamics>().controller = CarDynamics.Controller.axis;
		}
		
		// 450 is the time of day used when no gametime has been saved, the same default
		// TrackTimeCustomize uses.
		timeManager.GetComponent<GameTime>()._timeOfDay = PlayerPrefs.GetFloat("gametime", 450);
		
		// A testtrack value of 0 loads the regular track indexed by the track key; any other value
		// hands over to the test track creator.
		if(PlayerPrefs.GetInt("testtrack") == 0){
			track = trackSelector.GetComponent<tracks>().track[PlayerPrefs.GetInt("track")].trackGO;
			track.SetActive(true);
		}
		else{
			testtrackCreator.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
