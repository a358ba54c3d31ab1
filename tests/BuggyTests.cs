using System.Linq;
using UnityEngine;
using Xunit;

public class BuggyTests : TestBase
{
	GameObject ground;

	// A ground box under a car whose wheels sit 0.4 up, each on its axle.
	BuggyCar Buggy()
	{
		ground = Make("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		Add<BoxCollider>(ground).size = new Vector3(50, 1, 50);
		GameObject car = Make("Buggy", null, false);
		car.AddComponent<Rigidbody>(); car.AddComponent<AudioSource>();
		var b = car.AddComponent<BuggyCar>();
		Transform Part(string name) => Make(name, car).transform;
		Transform[] w = new Transform[4], axles = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			axles[i] = Part("Axle" + i);
			axles[i].position = new Vector3(i % 2 == 0 ? 0.8f : -0.8f, 0.4f, i < 2 ? 1.2f : -1.2f);
			w[i] = Make("Wheel" + i, axles[i].gameObject).transform;
		}
		b.connectWheels = new BuggyCar.myWheels { wheelFR = w[0], wheelFL = w[1], wheelBR = w[2], wheelBL = w[3] };
		b.connectAxel = new BuggyCar.myAxels { axelWheelFR = axles[0], axelWheelFL = axles[1], axelWheelBR = axles[2], axelWheelBL = axles[3],
			steer_arm = Part("Arm"), steer_wheel = Part("Steer"), turnWheel_FR = Part("TurnR"), turnWheel_FL = Part("TurnL") };
		b.checkForActive = Make("Hud");
		b.brakeLights = new[] { Part("Light").gameObject.AddComponent<Light>() };
		b.brakeLights[0].intensity = 0;
		b.skin = new GUISkin();
		car.SetActive(true);
		return b;
	}

	static WheelCollider[] Colliders(BuggyCar b) =>
		b.transform.Cast<Transform>().Where(t => t.gameObject.name == "WheelCollider").Select(t => t.GetComponent<WheelCollider>()).ToArray();

	// Throttle takes gear 1, front wheels get torque, grounded wheels sound and seat their axles, airborne ones stop; GUI shows the gear, and the speed with no active-check object.
	[Fact]
	public void BuggyPullsAwayInFirstGear()
	{
		var b = Buggy();
		b.checkForActive = null;
		Add<BuggyGUI>(b.gameObject);
		Input.SetAxis("Vertical", 1);
		Frames(10);
		WheelCollider[] cols = Colliders(b);
		Assert.Equal(-0.25f, b.GetComponent<Rigidbody>().centerOfMass.y);
		Assert.Equal(1, b.currentGear);
		Assert.Equal(351.71, cols[0].motorTorque, 2); // 540 x (1 - 0.9^10)
		Assert.Equal(0, cols[2].motorTorque);
		AudioSource sound = b.connectWheels.wheelBL.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying && sound.loop);
		Assert.Equal(0.25f, b.connectAxel.axelWheelBL.position.y, 3);
		Assert.Contains(GUI.log, d => d.text == "1" && d.color.g == 1 && d.color.r == 0);
		Assert.Contains(GUI.log, d => d.text?.StartsWith("Speed ") == true);
		ground.SetActive(false);
		Frames(1);
		Assert.False(sound.loop);
	}

	// Reverse in gear 1 shifts down, not within ShiftUp's 1 s; ShiftDown blocks shifts for 0.1 s; the top gear stays.
	[Fact]
	public void GearChangesWaitForTheShiftDelay()
	{
		var b = Buggy();
		void Gear(float input, float frame, int gear) { Input.SetAxis("Vertical", input); Host.RunFrame(frame); Assert.Equal(gear, b.currentGear); }
		Gear(1, 0.25f, 1); // at 0.25 s
		Gear(-1, 0.75f, 1);
		Gear(-1, 0.25f, 0); // at 1.25 s
		Gear(1, 0.0625f, 0);
		Gear(1, 0.0625f, 1);
		(b.currentGear, b.motorRPM) = (b.gears.Length - 1, 5500);
		Gear(1, 1.0625f, b.gears.Length - 1); // past the delay at full revs: no gear past the last
	}

	// "Jump" brakes, lights go toward 8 (a lerp per wheel: four a frame), then to 0; reverse lights them, no brake.
	[Fact]
	public void BrakeLightsFollowBrakingAndReverse()
	{
		var b = Buggy();
		Light light = b.brakeLights[0];
		Input.SetButton("Jump", true);
		Frames(1);
		WheelCollider rear = Colliders(b)[2];
		Assert.Equal(2.7512, light.intensity, 3); // 8 x (1 - 0.9^4)
		Assert.Equal(2000, rear.brakeTorque);
		Input.SetButton("Jump", false);
		Frames(1);
		Assert.Equal(1.8051, light.intensity, 3); // x 0.9^4
		Assert.Equal(50, rear.brakeTorque);
		float before = light.intensity;
		Input.SetAxis("Vertical", -1);
		Frames(1);
		Assert.True(light.intensity > before);
		Assert.Equal(50, rear.brakeTorque);
	}

	// A driven wheel gets torque only while it turns slower than wanted, either way round.
	[Fact]
	public void TorqueOnlyWhileWheelsAreSlowerThanWanted()
	{
		var b = Buggy();
		Input.SetAxis("Vertical", 1);
		Frames(5);
		WheelCollider front = Colliders(b)[0];
		foreach (float rpm in new[] { 6000f, -6000f })
		{
			front.rpm = rpm;
			Frames(1);
			Assert.Equal(0, front.motorTorque);
		}
		front.rpm = 100;
		Frames(1);
		Assert.True(front.motorTorque > 0);
	}

	// C steps through the views and back to following; a button loads level 1.
	[Fact]
	public void CameraCyclesViewsThenFollowsAgain()
	{
		var cam = Add<BuggyCam>(Make("Cam"));
		cam.target = Make("Target").transform;
		cam.target.position = new Vector3(5, 0, 5);
		cam.cameraSwitchView = new[] { Make("View1").transform, Make("View2").transform };
		cam.cameraSwitchView[0].position = new Vector3(1, 2, 3);
		cam.cameraSwitchView[1].position = new Vector3(-1, 2, -3);
		var seen = new Vector3[4];
		for (int i = 0; i < 4; i++)
		{
			if (i > 0) Input.PressKey(KeyCode.C);
			Frames(1);
			seen[i] = cam.transform.position;
		}
		Assert.Equal(new[] { new Vector3(5, 1, 0), new Vector3(1, 2, 3), new Vector3(-1, 2, -3), new Vector3(5, 1, 0) }, seen);
		GUI.click = new Vector2(20, 110);
		Frames(1);
		Assert.Equal(1, Application.loadedLevel);
	}
}
