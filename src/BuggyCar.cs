/*
 * Simulates a four-wheeled car on Unity WheelColliders. Start builds one collider per wheel
 * transform and tunes its suspension, friction and audio, Update reads manual shift keys, and
 * FixedUpdate turns input into steering, braking and motor torque. Each physics step smooths a
 * target wheel rpm from throttle and animates the visible wheels. It then derives engine rpm from
 * the driven wheels' average rpm times the gear ratio and scales torque through an efficiency
 * table. OnGUI computes speed, which FixedUpdate reads for particle size; gear 0 is reverse, and
 * shifts are rate-limited by shiftDelay.
 */
using UnityEngine;
using System;




public class BuggyCar : MonoBehaviour
{
	public GameObject 	checkForActive;
	public GUISkin skin;
	

	//	Settings
	public float suspensionDistance = 0.2f;
	public float springs = 1000.0f;
	public float dampers = 2.0f;
	public float wheelRadius = 0.25f;
	public float torque = 100.0f;
	public float brakeTorque = 2000.0f;
	public float wheelWeight = 3.0f;
	public Vector3 shiftCentre = new Vector3(0, -0.25f, 0);
	public float maxSteerAngle = 30.0f;
	public float shiftDownRPM = 1500;
	public float shiftUpRPM = 2500;
	public float idleRPM = 500;
	/// <summary>
	/// Gear ratios indexed by currentGear; index 0 is reverse, so its negative ratio makes motor
	/// torque negative.
	/// </summary>
	public float[] gears = {-10, 9, 6, 4.5f , 3, 2.5f};
	private bool automatic = true;
	public float fwdStiffness = 0.1f;
	public float swyStiffness = 0.1f;
	
	
	public myWheels connectWheels;
	[Serializable]
	public class myWheels
	{
		public Transform wheelFR;
		public Transform wheelFL;
		public Transform wheelBR;
		public Transform wheelBL;
	}
	public myAxels connectAxel;
	[Serializable]
	public class myAxels
	{
		public Transform axelWheelFR;
		public bool InverseWheelFR;
		public Transform axelWheelFL;
		public bool InverseWheelFL;
		public Transform axelWheelBR;
		public bool InverseWheelBR;
		public Transform axelWheelBL;
		public bool InverseWheelBL;

		public Transform steer_arm;
		public Transform steer_wheel;

		public Transform turnWheel_FR;
		public Transform turnWheel_FL;

	}
	public AudioClip hitWheelSoundClip;
	
	public Light[] brakeLights;
	
	public GameObject WheelParticle;
	/// <summary>
	/// One ground-particle object per wheel, indexed like wheels and created on that wheel's first
	/// ground contact.
	/// </summary>
	private GameObject[] pwheel1 = new GameObject[4];
	//	Instruments
	[HideInInspector]
	public float speed;
	
	[HideInInspector]
	public int currentGear;
	
	AudioSource audioSource;
	
	//	Wheel data
	class WheelData
	{
		public Transform transform;
		public Transform Axel;
		public GameObject go;
		public WheelCollider col;
		public Vector3 startPos;
		public float rotation;
		public float maxSteer;
		public bool motor;
		public bool inverse;
	}
	
	/// <summary>
	/// Start fixes the order as 0 front right, 1 front left, 2 back right, 3 back left; FixedUpdate
	/// relies on it for front-wheel visuals and the rear-wheel brake lock.
	/// </summary>
	WheelData[] wheels;
	public JWheelDrive wheelDrive;
	
	//	Gear control
	float shiftDelay;
	float wantedRPM = 0;
	[HideInInspector]
	public float motorRPM;
	float killEngine;

	//	Engine efficiency per rpm step
	private float[] efficiencyTable = {0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1.0f, 1.0f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.3f, 0.2f, 0.1f, 0.05f};
	private float efficiencyTableStep = 250.0f;

	
	WheelData SetWheelParams(Transform wheel, Transform Axel, float maxSteer, bool motor, bool inverse)
	{
		// Every wheel transform must be assigned, or Start stops here before this wheel's collider
		// is made.
		if (wheel == null)
			throw new Exception("wheel not connected to script!");
		
		
		WheelData data = new WheelData();
		// The collider sits on a new child of the car placed at the wheel, so the wheel model
		// carries no physics and is only animated.
		GameObject go = new GameObject("WheelCollider");
		
		go.transform.parent = transform;
		go.transform.position = wheel.position;
		WheelCollider col = (WheelCollider)go.AddComponent(typeof(WheelCollider));
		col.motorTorque = 0;
		data.transform = wheel;
		data.Axel = Axel;
		data.go = go;
		data.col = col;
		data.startPos = go.transform.localPosition;
		data.maxSteer = maxSteer;
		data.motor = motor;
		data.inverse = inverse;
		
		return data;
	}
	

	// Setup the wheel colliders and the dummy wheels
	void Start()
	{
		wheels = new WheelData[4];
		
		// Driven axles follow wheelDrive; All powers both pairs.
		bool front = (wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All);
		bool back = (wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All);
		
		
		// Only the front pair gets a steering limit; the rear wheels get 0.
		wheels[0] = SetWheelParams(connectWheels.wheelFR, connectAxel.axelWheelFR, maxSteerAngle, front,connectAxel.InverseWheelFR);
		wheels[1] = SetWheelParams(connectWheels.wheelFL, connectAxel.axelWheelFL, maxSteerAngle, front,connectAxel.InverseWheelFL);
		wheels[2] = SetWheelParams(connectWheels.wheelBR, connectAxel.axelWheelBR, 0.0f, back,connectAxel.InverseWheelBR);
		wheels[3] = SetWheelParams(connectWheels.wheelBL, connectAxel.axelWheelBL, 0.0f, back,connectAxel.InverseWheelBL);
		
		foreach (WheelData wheel in wheels)
		{
			WheelCollider col = wheel.col;
			
			col.suspensionDistance = suspensionDistance;
			JointSpring spring = col.suspensionSpring;
			
			spring.spring = springs;
			spring.damper = dampers;
			
			col.suspensionSpring = spring;
			col.radius = wheelRadius;
			col.mass = wheelWeight;
			// Each wheel gets its own audio source, whose volume and pitch FixedUpdate drives from
			// engine rpm.
			AudioSource ws = ( AudioSource)wheel.transform.gameObject.AddComponent(typeof( AudioSource));
			
			ws.rolloffMode = AudioRolloffMode.Linear;
			ws.clip = hitWheelSoundClip;
		

			WheelFrictionCurve fc = col.forwardFriction;
			fc.asymptoteValue = 5000.0f ;
			fc.extremumSlip = 2.0f;
			fc.asymptoteSlip = 20.0f;
			fc.stiffness = fwdStiffness;
			col.forwardFriction = fc;
			
			fc = col.sidewaysFriction;
			fc.asymptoteValue = 7500.0f ;
			fc.asymptoteSlip = 2.0f;
			fc.stiffness = swyStiffness;
			
			col.sidewaysFriction = fc;
		}
		
		// Adds shiftCentre to the rigidbody's centre of mass, lowering it 0.25 units with the
		// default value.
		GetComponent<Rigidbody>().centerOfMass += shiftCentre;
		
		audioSource = ( AudioSource)GetComponent(typeof( AudioSource));
		if (audioSource == null)
		{
			Debug.Log("No audio source, add one to the car with looping engine noise (but can be turned off");
		}
	}
	

	// Check for gear change input
	void Update ()
	{
		if (Input.GetKeyDown("page up"))
			ShiftUp();
		if (Input.GetKeyDown("page down")) 
			ShiftDown();
	}
	
	public void ShiftUp()
	{
		float timeSinceStartup = Time.timeSinceLevelLoad;
		// Shift requests inside the delay window are dropped, not queued.
		if (timeSinceStartup < shiftDelay) return;
		
		// Stops at the top gear, index gears.Length-1.
		if (currentGear < gears.Length - 1)
		{
			currentGear++;
			shiftDelay = timeSinceStartup + 1.0f;
		}
	}
	
	public void ShiftDown()
	{
		float timeSinceStartup = Time.timeSinceLevelLoad;
		if (timeSinceStartup < shiftDelay) return;
		
		if (currentGear > 0)
		{
			currentGear--;
			shiftDelay = timeSinceStartup + 0.1f;
		}
	}
	

	// Do the physics, apply forces and steering
	void FixedUpdate ()
	{
		float deltaTime = Time.fixedDeltaTime;
		float steer = 0.0f;
		float engineForce = 0.0f;
		bool braking = false;
		
		// Input is read only while checkForActive is unset or active; otherwise the car coasts
		// with zero steer and throttle.
		if (checkForActive == null  || checkForActive.active == true) {
		steer = Input.GetAxis("Horizontal");
		engineForce = Input.GetAxis("Vertical");
		braking = Input.GetButton("Jump");
		}
		
		if (automatic)
		{
			// Automatic shifting
			if (currentGear == 1 && engineForce < 0.0f)
			{
				ShiftDown();
			}
			else if (currentGear == 0 && engineForce > 0.0f)
			{
				ShiftUp();
			}
			else if (motorRPM > shiftUpRPM && engineForce > 0.0f)
			{
				ShiftUp();
			}
			else if (motorRPM < shiftDownRPM && currentGear > 1)
			{
				ShiftDown();
			}		
		
			if (currentGear == 0)
			{
				// In reverse the throttle axis is flipped, so pulling back drives backwards and
				// pushing forward counts as braking below.
				engineForce = -engineForce;
			}
		}

		// Any remaining negative throttle becomes braking and clears the rpm target.
		if (engineForce < 0.0f) 
		{
			braking = true;
			engineForce = 0.0f;
			wantedRPM = 0;
		}
		
		// Exponential smoothing toward 5500 times throttle: from 0 at full throttle it reads 550,
		// then 1045, settling near 5500.
		wantedRPM = (5500.0f * engineForce * 0.1f) + (wantedRPM * 0.9f);
		
		float sum = 0;		
		int numWheelsOnGround = 0;
		bool isAnyWheelGrounded = false;
		int index = 0;
		
		foreach (WheelData d in wheels)
		{
			WheelCollider col = d.col;
			
			// Polish up wheel physics
			if (d.motor)
			{
				// Driven wheels' rpm is summed whether or not they touch the ground.
				sum += col.rpm;
				numWheelsOnGround++;
			}
						
			// Apply steering
			d.rotation = Mathf.Repeat(d.rotation + deltaTime * col.rpm * 360.0f / 60.0f, 360.0f);
			// Front visuals read the collider's steerAngle from the previous step, since this
			// step's steering is set in the second loop.
			if (d == wheels[0])
			{
				connectAxel.steer_arm.localRotation = Quaternion.Euler(0,0,-col.steerAngle);
				connectAxel.steer_wheel.localRotation = Quaternion.Euler(connectAxel.steer_wheel.localRotation.x, connectAxel.steer_wheel.localRotation.y, -col.steerAngle);
				d.transform.localRotation = Quaternion.Euler(d.rotation, 0.0f, 0.0f);
				connectAxel.turnWheel_FR.localRotation = Quaternion.Euler(0, col.steerAngle, 0);
			}
			else if (d == wheels[1])
			{	
				d.transform.localRotation = Quaternion.Euler(d.rotation, 0.0f, 0.0f);
				connectAxel.turnWheel_FL.localRotation = Quaternion.Euler(0, col.steerAngle, 0);
			}
			
			// Rear wheels only
			if (braking)
			{			
				// Braking freezes the rear wheel models' spin angle at 0.
				if (d == wheels[2] || d == wheels[3])
				{
					d.rotation = 0.0f;
				}
			}
			
			// This overwrites the front wheels' localRotation set above, so the final spin sign
			// comes from inverse.
			if(d.inverse){
				d.transform.localRotation = Quaternion.Euler(d.rotation, 0.0f, 0.0f);
			}else{
				d.transform.localRotation = Quaternion.Euler(-d.rotation, 0.0f, 0.0f);
			}

			// This runs inside the wheel loop, so the lights take four 10% lerp steps per physics
			// step, toward 8 when braking or reversing and toward 0 otherwise.
			foreach (Light brakeLight in brakeLights)
			{	
				if(braking || Input.GetAxis("Vertical") < 0.0f){
					brakeLight.intensity = Mathf.Lerp(brakeLight.intensity, 8, 0.1f);
				}else{
					brakeLight.intensity = Mathf.Lerp(brakeLight.intensity, 0.0f, 0.1f);
				}
			}
			// Check wheel is on ground
			Vector3 pos = d.transform.localPosition;
			WheelHit hit;
			if (col.GetGroundHit(out hit))
			{
				if(WheelParticle)
				{
					// Created once per wheel and parented to that wheel's axle.
					if(pwheel1[index] == null)
					{	
						pwheel1[index] = ( GameObject)Instantiate(WheelParticle, hit.point, Quaternion.identity);
						pwheel1[index].name = "WheelParticle";
						pwheel1[index].transform.parent = d.Axel.transform;
					}
					ParticleEmitter ems1 = pwheel1[index].GetComponent<ParticleEmitter>();
					
					ems1.emit = true;
					// Sizes scale with speed in km/h; the clamps pin minSize at 0.1 and keep
					// maxSize within 0.1..0.5.
					ems1.minSize = speed/50;
					ems1.maxSize = speed/25;
					ems1.minSize = Mathf.Clamp(ems1.minSize, 0.1f, 0.1f);
					ems1.maxSize = Mathf.Clamp(ems1.maxSize, 0.1f, 0.5f);		
				}
				
				// Volume reaches 1 once motorRPM reaches idleRPM.
				d.transform.GetComponent<AudioSource>().volume =  Mathf.Clamp(motorRPM/idleRPM, 0.0f, 1.0f);
				d.transform.GetComponent<AudioSource>().loop =true;
				if (!d.transform.GetComponent<AudioSource>().isPlaying)
				{
					d.transform.GetComponent<AudioSource>().Play();
				}
				
			// With idle 500 and shiftUp 2500, 1500 rpm gives 1 + 1000/2000*2.5 = 2.25, clamped to
			// 1..5.
			float pitch =  Mathf.Clamp(1.0f + ((motorRPM- idleRPM)  / (shiftUpRPM - idleRPM)*2.5f), 1.0f, 5.0f);
			d.transform.GetComponent<AudioSource>().pitch = pitch;
				// Subtracts the wheel centre's height above the hit point along the car's up axis,
				// less one radius, from the wheel's local height.
				pos.y -= Vector3.Dot(d.transform.position - hit.point, transform.up) - col.radius;
				
				isAnyWheelGrounded = isAnyWheelGrounded || d.motor;
			}
			else
			{
				// In the air
				if(pwheel1[index] != null)
				{
					ParticleEmitter ems1 = pwheel1[index].GetComponent<ParticleEmitter>();
					ems1.emit = false;
				}
				pos.y = d.startPos.y - suspensionDistance;

				d.transform.GetComponent<AudioSource>().volume = Mathf.Lerp(d.transform.GetComponent<AudioSource>().volume, 0, 0.1f);
				d.transform.GetComponent<AudioSource>().loop =false;
				// An airborne wheel ends with no axle offset this step.
				pos.y = 0.0f;
			}
			
			// Animate wheel models			
			d.Axel.localPosition = new Vector3(d.Axel.localPosition.x, d.Axel.localPosition.y + pos.y, d.Axel.localPosition.z);
			index ++;
		}		
		
		// Get average rpm
		if (numWheelsOnGround > 1)
			sum /= numWheelsOnGround;
		
		// Engine rpm moves 5% per step toward |average driven rpm × ratio|; 100 rpm in gear 1
		// (ratio 9) targets 900, and the result is capped at 5500.
		motorRPM = 0.95f * motorRPM + 0.05f * Mathf.Abs(sum * gears[currentGear]);
		if (motorRPM > 5500.0f) motorRPM = 5500.0f;
		
		// 1800 rpm gives index 7 (efficiency 1.0); 5500 gives 22, clamped to the last entry, 21.
		int index1 = (int)(motorRPM/efficiencyTableStep);
		if (index1 >= efficiencyTable.Length) index1 = efficiencyTable.Length-1;
		if (index1 < 0) index1 = 0;	
			
		// With default torque 100, gear 1 at peak efficiency gives 900; reverse gives a negative
		// value.
		float newTorque = torque * gears[currentGear] * efficiencyTable[index1];
		
		foreach (WheelData d in wheels)
		{
			WheelCollider col = d.col;
			
			if (d.motor)
			{
				// Torque is cut while a driven wheel spins faster than the smoothed target, so
				// releasing throttle, which lets the target decay toward 0, removes drive.
				if (Mathf.Abs(col.rpm) > Mathf.Abs(wantedRPM))
				{
					col.motorTorque = 0.0f;
				}
				else
				{
					float curTorque = col.motorTorque;
					// Otherwise torque eases 10% per step toward newTorque instead of jumping.
					col.motorTorque = (curTorque * 0.9f) + (newTorque * 0.1f);
				}
			}
			
			// Unbraked wheels still get 50 brake torque as constant drag.
			col.brakeTorque = braking ? brakeTorque : 50.0f;
			// Rear wheels have maxSteer 0, so only the front pair turns.
			col.steerAngle = steer * d.maxSteer;
		}
		
		// Engine sound
		if (audioSource != null)
		{
			// Same pitch formula as the wheels, but clamped up to 10.
			float pitch = Mathf.Clamp(1.0f + ((motorRPM- idleRPM)  / (shiftUpRPM - idleRPM)*2.5f), 1.0f, 10.0f);
			audioSource.pitch = pitch;
			
			if (!audioSource.isPlaying)
			{
				audioSource.Play();
			}	
		}


	}

	// Simple Unity GUI
	public void OnGUI ()
	{
		GUI.skin = skin;
		
		if (checkForActive == null  || checkForActive.active == true) {
			// Rigidbody speed in m/s times 3.6 gives km/h, so 10 m/s shows 36; it only updates
			// while input is active.
			this.speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
			string t = "Speed " + this.speed.ToString("f0") + "Km/H, " + motorRPM.ToString("f0") + "RPM, gear " + currentGear;
			
			// A 250×40 box placed 32 pixels in from the top-right corner.
			GUILayout.BeginArea(new Rect(Screen.width - 250 - 32, 32, 250, 40) ,GUI.skin.window);
			GUILayout.Label(t);
			GUILayout.EndArea();
		}
	}
}
