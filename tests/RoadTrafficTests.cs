/*
 * Spawns roads and traffic from hand-built prefabs, runs frames and checks where the cars and road
 * modules end up. The constructor makes a "Player"-tagged car under a selectedgamecar parent,
 * which every test uses as the reference point. Roads builds CreateRoads on 100-long modules.
 * Traffic builds a two-body car prefab, gives it to every lane and returns the spawned cars after
 * one frame. Body, One and Step read the car's visible body, place a single car, and measure how
 * far it moves in one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTrafficTests : TestBase
{
	readonly GameObject cars, player;

	/// <summary>
	/// xUnit creates a new instance for each test, so each test starts from a fresh player at the
	/// origin.
	/// </summary>
	public RoadTrafficTests()
	{
		cars = Add<selectedgamecar>(Make("CarsParent")).gameObject;
		player = Box(Make("Player", cars), "Player");
		player.AddComponent<MobileCarController>();
	}

	/// <summary>
	/// Adds a box 2 wide and 2.5 tall, raised 1 above the origin and `length` long along z. The tag
	/// decides whether traffic reacts to it, as the braking test shows.
	/// </summary>
	static GameObject Box(GameObject go, string tag, float length = 4)
	{
		go.tag = tag;
		var box = go.AddComponent<BoxCollider>();
		(box.center, box.size) = (Vector3.up, new Vector3(2, 2.5f, length));
		return go;
	}

	CreateRoads Roads(int count)
	{
		var roads = Add<CreateRoads>(Make("Roads"));
		(roads.NumberOfRoads, roads.RoadLenght) = (count, 100);
		roads.RoadExample = new[] { Make("Road") };
		roads.RoadForwardTransitionExample = Add<road_new>(Make("Fwd")).gameObject;
		roads.RoadBackwardTransitionExample = Add<road_new>(Make("Back")).gameObject;
		(roads.CarsParent, roads.TrafficParent) = (cars, Make("TrafficParent"));
		// One frame lets CreateRoads build the ring.
		Frames(1);
		return roads;
	}

	/// <summary>
	/// An offset of 0 means no turn that way; for example, Lane(6, false, 3) may turn left to x 3.
	/// </summary>
	static CreateTraffic.Lanes Lane(float x, bool back = false, float left = 0, float right = 0) =>
		new CreateTraffic.Lanes { positionX = x, backward = back, canTurnLeft = left != 0, turnLeftX = left, canTurnRight = right != 0, turnRightX = right };

	// The cars after CreateTraffic.Start, before their own Start (to be placed).
	trafic[] Traffic(int volume, float distance, params CreateTraffic.Lanes[] lanes)
	{
		// Volume 0 leaves the stored count unset, which yields five cars a lane; 1 yields one car
		// a lane.
		if (volume > 0) PlayerPrefs.SetInt("trafficvolume", volume);
		// The prefab's parent is inactive, so the prefab itself never runs.
		GameObject prefab = Box(Make("Car", Make("Prefabs", null, false)), "Car", 5.2f); // the forward rays start inside
		var t = Add<trafic>(prefab);
		(t.multipleCars, t.carprefab) = (true, new GameObject[2]);
		for (int i = 0; i < 2; i++)
		{
			GameObject body = t.carprefab[i] = Make("Body" + i, prefab);
			GameObject M(string n, bool on = true) => Make(n, body, on);
			var e = body.AddComponent<ElementsCar>();
			(e.stopSignals, e.turnSignalLeft, e.turnSignalRight) = (M("Stop", false), M("Left", false), M("Right", false));
			var lods = body.AddComponent<TrafficLods>();
			(lods.lod0, lods.lod1, lods.lod2) = (M("Lod0"), M("Lod1"), M("Lod2"));
			// Two material slots; the paint is expected in slot 1.
			body.AddComponent<Renderer>().materials = new Material[2];
			var paint = body.AddComponent<ColorRandom>();
			(paint.car, paint.paints) = (new[] { body }, new[] { new Material("Red") });
			body.AddComponent<TrafficCrash>();
		}
		foreach (var lane in lanes) lane.trafficPrefab = prefab;
		var create = Add<CreateTraffic>(Make("Traffic"));
		(create.CarsParent, create.distance, create.minSpeed, create.maxSpeed, create.lanes) = (cars, distance, 20, 20, lanes);
		Frames(1);
		// The spawned cars are read back in child order. With one car a lane, index i is the car
		// in lane i, which the lane-change tests rely on.
		return create.transform.Cast<Transform>().Select(c => c.GetComponent<trafic>()).ToArray();
	}

	/// <summary>
	/// Single throws unless exactly one body is active.
	/// </summary>
	static GameObject Body(trafic car) => car.carprefab.Single(b => b.activeSelf);

	trafic One(float distance, float z)
	{
		var car = Traffic(1, distance, Lane(4))[0];
		car.transform.position = new Vector3(4, 0, z);
		return car;
	}

	/// <summary>
	/// A signed one-frame move along z: positive is forward, 0 means stopped.
	/// </summary>
	static float Step(trafic car) { float z = car.transform.position.z; Frames(1); return car.transform.position.z - z; }

	// An even count raised to odd, transitions 20 past the ends, the middle one's live, cars on it.
	[Fact]
	public void CreateRoadsBuildsAnOddRingCentredOnTheCars()
	{
		// Four is raised to five modules at z 0 to 400. The cars and traffic move to 200, the
		// middle module, whose two transitions alone are armed.
		var r = Roads(4);
		Assert.Equal(5, r.transition.Length);
		foreach (var (t, i) in r.transition.Select((t, i) => (t, i)))
		{
			GameObject f = t.RoadForwardTransition, b = t.RoadBackwardTransition;
			Assert.Equal((100f * i, 70f, -70f), (t.RoadModule.transform.position.z, f.transform.localPosition.z, b.transform.localPosition.z));
			Assert.Equal((i == 2, i == 2), (f.activeSelf, b.activeSelf));
		}
		Assert.Equal((200f, 200f), (cars.transform.position.z, r.TrafficParent.transform.position.z));
		// Unity's overloaded `!` is true for destroyed objects, so all three examples are gone.
		Assert.True(!r.RoadExample[0] && !r.RoadForwardTransitionExample && !r.RoadBackwardTransitionExample);
	}

	// Ring: forward moves module (i - middle) mod n ahead, arms i+1; backward mirrors; both wraps.
	[Fact]
	public void DrivingOverTheRingKeepsRoadAheadAndBehind()
	{
		// Seven modules put the middle, index 3, at z 300.
		var t = Roads(7).transition;
		int n = 7, i = 3;
		// A collider other than the player's must leave the ring unchanged.
		t[i].RoadForwardTransition.SendMessage("OnTriggerEnter", t[0].RoadModule.AddComponent<BoxCollider>());
		Assert.Equal(0, t[0].RoadModule.transform.position.z);
		foreach (int dir in new[] { 1, -1 })
			for (int step = 0; step < 2 * n; step++)
			{
				var gate = dir > 0 ? t[i].RoadForwardTransition : t[i].RoadBackwardTransition;
				// Worked step: at i 3 going forward, module (3 - 3 + 7) % 7 = 0, the one farthest
				// behind, jumps 7 × 100 = 700 ahead. 2n steps each way wrap the ring twice.
				var moved = t[(i - dir * 3 + n) % n].RoadModule.transform;
				float z = moved.position.z, at = gate.transform.position.z;
				Assert.True(gate.activeSelf);
				gate.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
				Assert.Equal(z + dir * 700, moved.position.z);
				Assert.False((dir > 0 ? t[i].RoadBackwardTransition : t[i].RoadForwardTransition).activeSelf);
				i = (i + dir + n) % n;
				Assert.True(t[i].RoadForwardTransition.activeSelf && t[i].RoadBackwardTransition.activeSelf);
				var zs = t.Select(m => m.RoadModule.transform.position.z);
				// After every move, modules still lie more than 250 ahead of and behind the gate.
				Assert.True(zs.Max() > at + 250 && zs.Min() < at - 250);
			}
	}

	// 5 cars a lane, backward ones turned; each shows one body of its own, painted, its distance's LOD alone, and drives.
	[Fact]
	public void CreateTrafficSpawnsCarsThatDriveOneBodyOfTheirOwn()
	{
		var t = Traffic(0, 200, Lane(4), Lane(-4, true));
		Assert.Equal(10, t.Length);
		Frames(100);
		foreach (trafic car in t)
		{
			// Lane 0 faces 0°; lane 1, the backward lane, faces 180°.
			Assert.Equal(car.currentLane * 180f, System.MathF.Round(car.transform.eulerAngles.y));
			var body = Body(car);
			Assert.Same(car.transform, body.transform.parent);
			Assert.Same(body.transform, body.GetComponent<ElementsCar>().stopSignals.transform.parent);
			Assert.Equal("Red", body.GetComponent<Renderer>().materials[1].name);
			var lods = body.GetComponent<TrafficLods>();
			float d = Vector3.Distance(player.transform.position, car.transform.position);
			// Expected LOD: lod2 beyond 100 from the player, lod1 beyond 50, lod0 otherwise.
			Assert.Equal(d > 100 ? "001" : d > 50 ? "010" : "100", On(lods.lod0, lods.lod1, lods.lod2));
			// 1 - 2 × lane is +1 for lane 0 and -1 for lane 1, so forward cars gain z and backward
			// cars lose it.
			Assert.True(Step(car) * (1 - 2 * car.currentLane) > 0);
		}
	}

	// Braking: a "Car" or "Player" box ahead stops the car, stop lights on; others are driven through.
	[Theory]
	[InlineData("Car", true)]
	[InlineData("Player", true)]
	[InlineData("Untagged", false)]
	public void CarBrakesForACarOrPlayerAhead(string tag, bool brakes)
	{
		// Distance 500 keeps the car from being recycled during the long run. The 200 frames bring
		// it to full speed.
		var car = One(500, 0);
		Frames(200);
		var stop = Body(car).GetComponent<ElementsCar>().stopSignals;
		Assert.Equal(0.4f, Step(car), 0.001);
		var block = Box(Make("Block"), tag, 10);
		// Thirty ahead in the car's own lane.
		block.transform.position = new Vector3(4, 0, car.transform.position.z + 30);
		Frames(500);
		Assert.Equal(brakes ? 0 : 0.4f, Step(car), 0.001);
		Assert.Equal(brakes, stop.activeSelf);
		// A braking car halts short of the block, while an untagged block is driven through.
		Assert.True(brakes == car.transform.position.z < block.transform.position.z);
	}

	// Lane change: currentLane steps (left +1, right -1; reversed on backward lanes) unless blocked.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LaneChangeStepsCurrentLaneUnlessTheTargetLaneIsTaken(bool blocked)
	{
		float[] x = { 6, 3, -3, -6 }, z = { -100, 20, 100, -20 };  // lanes 0-1 and 2-3 swap
		var t = Traffic(1, 200, Lane(6, false, 3), Lane(3, false, 0, 6), Lane(-3, true, 0, -6), Lane(-6, true, -3));
		for (int i = 0; i < 4; i++)
		{
			t[i].transform.position = new Vector3(x[i], 0, z[i]);
			t[i].changeLane = true;
			// The block sits in the target lane x[i ^ 1], 13 ahead in the direction of travel: +z
			// on forward lanes and -z on backward ones.
			if (blocked) Box(Make("Block"), "Car", 10).transform.position = new Vector3(x[i ^ 1], 0, z[i] + (i < 2 ? 13 : -13));
		}
		Frames(250);
		for (int i = 0; i < 4; i++)
		{
			int lane = blocked ? i : i ^ 1;
			Assert.Equal((lane, x[lane]), (t[i].currentLane, System.MathF.Round(t[i].transform.position.x, 1)));
			var e = Body(t[i]).GetComponent<ElementsCar>();
			Assert.False(e.turnSignalLeft.activeSelf || e.turnSignalRight.activeSelf);
		}
	}

	// Lane change: the new lane is kept when a later change is blocked and when the car is recycled,
	// and a change signalled at the recycle is dropped with its light.
	[Fact]
	public void ChangedLaneIsKeptThroughABlockedChangeAndARecycle()
	{
		// The second car is moved to x -50, out of the first car's way.
		var t = Traffic(1, 200, Lane(6, false, 3), Lane(3, false, 0, 6));
		(t[0].transform.position, t[1].transform.position) = (new Vector3(6, 0, -100), new Vector3(-50, 0, 0));
		t[0].distanceForAdjanceLane = t[1].distanceForAdjanceLane = 0;
		var car = t[0];
		car.changeLane = true;
		Frames(250);
		// A 100-long block in the old lane, 40 ahead, stops the car changing back.
		Box(Make("Block"), "Car", 100).transform.position = new Vector3(6, 0, car.transform.position.z + 40);
		car.changeLane = true;
		Frames(250);
		Assert.Equal((1, 3f), (car.currentLane, System.MathF.Round(car.transform.position.x, 1)));
		var e = Body(car).GetComponent<ElementsCar>();
		car.changeLane = true;
		// Thirty-five frames in, the third change is still being signalled.
		Frames(35);
		Assert.True(e.turnSignalRight.activeSelf);
		// This leaves the car 260 ahead of the player, past distance + 50 = 250, so it is recycled
		// behind.
		player.transform.position = new Vector3(0, 0, car.transform.position.z - 260);
		Frames(150);
		Assert.Equal((1, 3f), (car.currentLane, System.MathF.Round(car.transform.position.x, 1)));
		Assert.True(car.transform.position.z < player.transform.position.z);
		Assert.False(e.turnSignalRight.activeSelf);
	}

	// Recycle: beyond distance + 50 behind the player a car goes distance ahead, and the mirror.
	[Theory]
	[InlineData(-101, 150)]
	[InlineData(-99, -99)]
	[InlineData(201, -50)]
	[InlineData(199, 199)]
	public void CarLeavingTheBandIsRecycledToTheOtherEnd(float z, float expected)
	{
		// Player at 50 with distance 100. A car at -101 is 151 behind, past 150, so it goes to 50
		// + 100 = 150. A car at 201 is 151 ahead, so it goes to 50 - 100 = -50. Cars at -99 and
		// 199 stay.
		player.transform.position = new Vector3(0, 0, 50);
		var car = One(100, z);
		Frames(2);
		Assert.Equal(expected, car.transform.position.z, 0.01);
	}

	// Crash: a collision with the player (only) blinks both signals and stops the car.
	[Fact]
	public void CollisionWithThePlayerStopsTheCarWithBothSignalsBlinking()
	{
		var car = One(200, 0);
		Frames(100);
		var body = Body(car);
		var e = body.GetComponent<ElementsCar>();
		body.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("Other") });
		Assert.False(car.crash);
		body.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
		// Over 60 frames the two signals are always equal and take both states, so they blink
		// together.
		var seen = Enumerable.Range(0, 60).Select(_ => { Frames(1); return (e.turnSignalLeft.activeSelf, e.turnSignalRight.activeSelf); }).Distinct();
		Assert.Equal(new[] { (false, false), (true, true) }, seen.OrderBy(v => v));
		Assert.Equal(0, Step(car));
	}

	// The trigger lifts CurrentProps' car to yPosition, keeping x and z, unrotated.
	[Fact]
	public void TriggerUnderTheRoadLiftsTheCarBackUp()
	{
		var reset = Add<CarResetUnderRoad>(Make("Reset"));
		(reset.currentProps, reset.yPosition) = (Make("Props"), 1);
		reset.currentProps.AddComponent<CurrentProps>().car = player;
		(player.transform.position, player.transform.rotation) = (new Vector3(3, -20, 40), Quaternion.Euler(30, 90, 0));
		// One frame lets the reset run its Start before the trigger.
		Frames(1);
		reset.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
		var p = player.transform.position;
		Assert.Equal((3f, 1f, 40f), (p.x, p.y, p.z));
		// Zero squared Euler angles mean the rotation was reset to identity.
		Assert.Equal(0, player.transform.eulerAngles.sqrMagnitude, 0.0001);
	}
}
