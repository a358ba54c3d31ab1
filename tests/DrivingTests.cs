using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DrivingTests : TestBase
{
	static readonly PointerEventData Finger = new PointerEventData(null) { pointerId = 7 };

	static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, actual.ToString());

	static Slowmotion Slow()
	{
		GameObject go = Make("Slow");
		go.AddComponent<AudioSource>();
		var s = go.AddComponent<Slowmotion>();
		s.audioSlowMotionOn = new AudioClip();
		s.audioSlowMotionOff = new AudioClip();
		s.timeFadeIn = s.timeFadeOut = 0.5f;
		s.colorFade = new Color(0, 0, 0, 1);
		return s;
	}

	static CarCameraScript ChaseCam(GameObject car)
	{
		car.AddComponent<Rigidbody>();
		var cam = Add<CarCameraScript>(Make("Cam"));
		cam.gameObject.AddComponent<Camera>();
		cam.carGO = car;
		return cam;
	}

	// Touch buttons set the selected car's controls while held, clear them on release.
	[Fact]
	public void TouchButtonsDriveTheSelectedCarWhileHeld()
	{
		var parent = Add<selectedgamecar>(Make("CarsParent"));
		Make("Car0", parent.gameObject, false).AddComponent<MobileCarController>();
		var car = Make("Car1", parent.gameObject).AddComponent<MobileCarController>();
		GameObject hud = Make("Hud");
		var t = Add<Throttle>(hud); var r = Add<TurnRight>(hud); var u = Add<GearUp>(hud); var d = Add<GearDown>(hud);
		t.selectedGameCar = r.selectedGameCar = u.selectedGameCar = d.selectedGameCar = parent;
		MonoBehaviour[] buttons = { t, r, u, d, Add<SignalOnPress>(hud) };
		foreach (var b in buttons) ((IPointerDownHandler)b).OnPointerDown(Finger);
		Assert.True(car.throttlengui && car.gearupgui && car.geardowngui && SignalOnPress.signaling);
		Assert.Equal(1, car.steer);
		foreach (var b in buttons) ((IPointerUpHandler)b).OnPointerUp(Finger);
		Assert.False(car.throttlengui || car.gearupgui || car.geardowngui || SignalOnPress.signaling);
		Assert.Equal(0, car.steer);
	}

	// A press halves game speed with the "on" clip, a release restores it with "off".
	[Fact]
	public void SlowmotionHalvesTimeWhileHeld()
	{
		GameController.timeStep = 0.01f;
		var s = Slow();
		s.OnPointerDown(Finger);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(0.01f, Time.fixedDeltaTime);
		var audio = s.GetComponent<AudioSource>();
		Assert.Same(s.audioSlowMotionOn, audio.lastOneShot);
		s.OnPointerUp(Finger);
		Assert.Equal(1f, Time.timeScale);
		Assert.Same(s.audioSlowMotionOff, audio.lastOneShot);
	}

	// The overlay fades in (scaled time) while held, out over timeFadeIn after release, then stops.
	[Fact]
	public void SlowmotionOverlayFadesOutThenStops()
	{
		var s = Slow();
		s.OnPointerDown(Finger);
		Host.RunFrame(0.125f);
		Assert.Equal(0.125f, GUI.log.Single().color.a);
		Frames(20, 0.125f);
		Assert.Equal(1f, GUI.log.Single().color.a);
		s.OnPointerUp(Finger);
		Assert.Equal(new[] { 0.75f, 0.5f, 0.25f, 0f, -1f, -1f },
			Enumerable.Range(0, 6).Select(i => { Host.RunFrame(0.125f); return GUI.log.Count == 0 ? -1 : GUI.log.Single().color.a; }));
	}

	// The camera settles distance behind, height above the car, looking at it, rolled by the tilt.
	[Fact]
	public void ChaseCameraSettlesBehindTheCar()
	{
		GameObject car = Make("Car");
		car.transform.position = new Vector3(10, 0, 20);
		car.transform.eulerAngles = new Vector3(0, 90, 0);
		Input.acceleration = new Vector3(0.2f, 0, 0);
		var cam = ChaseCam(car);
		Frames(400);
		Near(new Vector3(3.6f, 1.4f, 20), cam.transform.position);
		Near((car.transform.position - cam.transform.position).normalized, cam.transform.forward);
		Assert.Equal(351, cam.transform.eulerAngles.z, 2);
	}

	// The press's finger adds delta / screen width (inches, any dpi, 0 unreported) x xSpeed, signed, after another finger lifts too; a release stops it.
	[Theory]
	[InlineData(80, 400, 0.125)]
	[InlineData(-80, 400, -0.125)]
	[InlineData(0, 400, 0)]
	[InlineData(80, 0, 0.125)]
	public void DragTurnsTheCameraByScreenShare(float deltaX, float dpi, float angle)
	{
		Screen.width = 1600; Screen.dpi = dpi;
		Input.touches = new[] { new Touch { fingerId = 3, deltaPosition = new Vector2(900, 0) }, new Touch { fingerId = 7, deltaPosition = new Vector2(deltaX, 30) } };
		var cam = ChaseCam(Make("Car"));
		var panel = Add<RotateCamera>(Make("Panel"));
		panel.OnPointerDown(Finger);
		Frames(1);
		Assert.Equal(angle, cam.defaultAngle, 4);
		Input.touches = new[] { Input.touches[1] };
		Frames(1);
		Assert.Equal(2 * angle, cam.defaultAngle, 4);
		panel.OnPointerUp(Finger);
		Frames(1);
		Assert.Equal(2 * angle, cam.defaultAngle, 4);
	}

	// The field of view widens by the car Rigidbody's speed x zoomRatio.
	[Fact]
	public void FieldOfViewWidensWithTheCarsSpeed()
	{
		var cam = ChaseCam(Make("Car"));
		cam.carGO.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 4);
		Frames(1);
		Assert.Equal(62.5f, cam.GetComponent<Camera>().fieldOfView, 3);
	}

	// FPSC shows the frames counted over each updateInterval.
	[Fact]
	public void FpsLabelShowsTheMeasuredRate()
	{
		var fps = Add<FPSC>(Make("Fps"));
		fps.FPSText = Add<GUIText>(fps.gameObject);
		Frames(11, 0.125f);
		Assert.Equal("FPS : 8.00", fps.FPSText.text);
	}

	// The label follows GameTime's running clock, across the day's wrap.
	[Fact]
	public void ClockLabelFollowsTheRunningClock()
	{
		var clock = Add<GameTime>(Make("Time"));
		clock._timeOfDay = 899;
		var label = Add<TimeToLabel>(Make("Label"));
		label.gameTime = clock;
		label.timeLabel = Add<UILabel>(label.gameObject);
		Host.RunFrame(0.5f);
		Assert.Equal("23:59", label.timeLabel.text);
		Host.RunFrame(0.5f);
		Assert.Equal("00:00", label.timeLabel.text);
	}
}
