/*
 * Drives a physics car on top of the inherited Car state (health, ammo, boost, score). Start
 * builds audio sources, configures the wheel colliders and their friction, caches child particle
 * objects and the ConfigurableJoint, and sets up the joint-limit structs that the tilt stunt uses.
 * carUpdate is the per-step routine: it refreshes ground contact, air time, drag, boost, tilt, RPM
 * and gear, in that order. Input arrives through iPhoneUserControls or keyboardControls, which
 * call accelerateCar, decelerateCar or idleCar and tiltLeft or tiltRight. These read
 * twoWheelRowsOnGround, EngineRPM and current_speed as the last carUpdate left them. Trigger and
 * collision callbacks apply damage, pickups and level-end flags through the inherited Car methods.
 */
using UnityEngine;
using System.Collections;

public class CarBody : Car {
	
	public GameObject carMesh;
    public GameObject labMesh;

    Transform snapT;
    public bool snap = false;

    AnimationEvent AAAIn;
	
	/// <summary>
	/// When true, Start also configures the middle wheel colliders with the back-wheel radius and
	/// adds them to wheels. GetSelectedWheelColliders then returns six colliders instead of four.
	/// </summary>
	public bool sixWheeler = false;

    /// <summary>
    /// Selects where the boost particles are found: under a scene-wide object named "Thrusters"
    /// instead of under this car's own children.
    /// </summary>
    public bool skyCar = false;

    GameObject Thrusters;

	// Engine sound
	public AudioSource sfx_Source;
	public AudioSource sfx_Engine;
	public AudioSource sfx_Tilt;
	public AudioSource sfx_Boost;
	 
    /// <summary>
    /// Passed once to the inherited SetSpeedLevel at the end of wheel setup in Start; changing it
    /// later has no effect here.
    /// </summary>
    public float carSpeedLevel = 1.0f;

	// Wheelcolliders for build in wheelboxcollider
	// --------------------------------------------

	public WheelCollider frontWheel_L;
	public WheelCollider frontWheel_R;
	public WheelCollider backWheel_L;
	public WheelCollider backWheel_R;
	
	public WheelCollider middleWheel_L;
	public WheelCollider middleWheel_R;

	// Wheelmeshes
	public GameObject mesh_frontWheel_L;
	public GameObject mesh_frontWheel_R;
	public GameObject mesh_backWheel_L;
	public GameObject mesh_backWheel_R;
	public GameObject mesh_middleWheel_L;
	public GameObject mesh_middleWheel_R;
	
	// Turret script for firin
	public TeslaBolt teslaWeaponFront;
	public Turret turretWeapon;
	public MissileBase missileWeapon;


	// Power over the engine depending on what gear (Car object is in) and how fast (RPM) it is goin´.
	public AnimationCurve power1 = AnimationCurve.Linear (0, 5000, 8000, 0);
	/// <summary>
	/// power1 to power5 map engine RPM to a torque-like value that CalcPower scales by
	/// EngineTorque/5000. The default line falls from 5000 at 0 RPM to 0 at 8000 RPM, so at 4000
	/// RPM it yields 2500, and with EngineTorque 400 that becomes 2500*400/5000 = 200.
	/// </summary>
	public AnimationCurve power2 = AnimationCurve.Linear (0, 5000, 8000, 0);
	public AnimationCurve power3 = AnimationCurve.Linear (0, 5000, 8000, 0);
	public AnimationCurve power4 = AnimationCurve.Linear (0, 5000, 8000, 0);
	public AnimationCurve power5 = AnimationCurve.Linear (0, 5000, 8000, 0);
	
		

	// --------------------------------------------
	public float maxRPMDecrease = 1000f;
	/// <summary>
	/// Together with maxRPMDecrease, these are per-second limits that accelerateCar multiplies by
	/// Time.fixedDeltaTime. With a 0.02 s step, EngineRPM may fall by at most 20 and rise by at
	/// most 10 per call.
	/// </summary>
	public float maxRPMIncrease = 500f;
	/// <summary>
	/// These five values feed ChangeWheelColliderSettings_Test, which Start applies to both the
	/// forward and the sideways friction of every selected collider.
	/// </summary>
	public float WheelExtremumSlip = 1f;
	public float WheelExtremumValue = 20000f;
	public float WheelAsymptoteSlip = 2f;
	public float WheelAsymptoteValue = 10000f;
	public float WheelStiffness = 0.07f;

	/// <summary>
	/// Speed in km/h, set in carUpdate as the rigidbody speed in m/s times 3.6; for example, 20 m/s
	/// gives 72.
	/// </summary>
	float current_speed = 0f;

	// --------------------------------------------

	public float carMass = 1000f;

	/// <summary>
	/// Added to the rigidbody's original center of mass in Start; the zero default leaves the
	/// center unchanged.
	/// </summary>
	public Vector3 shiftCenter = new Vector3 (0f, 0f, 0f);
	Vector3 initialCenter;

	// --------------------------------------------

	public float ControlledRotation = 15000f;

	// Engine variables

	private float EngineRPM = 0f;
	/// <summary>
	/// Used in two places: CalcPower scales the gear curves by it, and decelerateCar divides it by
	/// the current gear ratio.
	/// </summary>
	public float EngineTorque = 400f;
	public float brakeTorque = 600f;
	public float MaxEngineRPM = 3000f;
	public float MinEngineRPM = 1000f;
	public float DifferentialRatio = 2.4f;

	/// <summary>
	/// Ratios indexed by CurrentGear, highest ratio first. ShiftGears picks the index,
	/// accelerateCar multiplies EngineRPM by the ratio, and decelerateCar divides torque by it.
	/// </summary>
	public float[] gear = { 
		4.31f, // 1st
		2.71f, // 2nd
		1.88f, // 3rd
		1.41f, // 4th
		1.13f, // 5th
		0.93f  // 6th
	};

	/// <summary>
	/// Index into gear, starting at the first ratio; only ShiftGears changes it, and it stays
	/// within the array bounds.
	/// </summary>
	int CurrentGear = 0;

	// --------------------------------------------

	public float suspensionDistance = 0.2f;
	/// <summary>
	/// These suspension and wheel values are copied into the colliders only in Start. Later,
	/// updateCarWheels still reads suspensionDistance to place an airborne wheel mesh.
	/// </summary>
	public float springs = 2000f;
	public float dampers = 2f;
	public float frontWheelRadius = 0.69f;
	public float backWheelRadius = 0.9f;
	public float wheelWeight = 3.0f;
	/// <summary>
	/// Refreshed from getGroundedWheels at the start of each carUpdate. It gates the air drag,
	/// keyboard boost start, motor torque scaling, flip bonus and canTilt.
	/// </summary>
	bool twoWheelRowsOnGround = false;


	float backWheelRotation = 0;
	float frontWheelRotation = 0;

	// --------------------------------------------

	public bool leftTilt = false;
	/// <summary>
	/// leftTilt and rightTilt are never set together by tiltLeft or tiltRight, because each refuses
	/// to start while the other flag is set.
	/// </summary>
	public bool rightTilt = false;
	/// <summary>
	/// True while controlTilt eases the joint limits back toward zero. Air drag is suspended and no
	/// new tilt bonus is scored until it clears.
	/// </summary>
	bool returnFromTilt = false;

	/// <summary>
	/// Seconds since the car stopped having a full side on the ground; carUpdate resets it to 0 on
	/// landing. canTilt and controlTilt compare it with 0.7 and maxAirTime.
	/// </summary>
	public float airTime = 0.0f;
	/// <summary>
	/// Zero means grounded; the first airborne carUpdate stamps Time.time here, and airTime is
	/// measured from it.
	/// </summary>
	float wheelTakeOffTime = 0.0f;
	/// <summary>
	/// Compared with current_speed, so it is in km/h: a tilt can start only above it, and dropping
	/// below it ends a running tilt.
	/// </summary>
	public float minimumSpeedToLift = 50f;
	public float maxAirTime = 1f;
	/// <summary>
	/// The tilt joint's low limit starts at startAngleLift degrees and rises by one degree per
	/// controlTilt call until it reaches minimumAngleLift.
	/// </summary>
	public float startAngleLift = 10f;
	public float minimumAngleLift = 30f;
	/// <summary>
	/// Window in seconds after the first accelerate press during which the rear dust particles
	/// emit, as long as the car is grounded.
	/// </summary>
	public float maxAccelerateTime = 1f;

	// --------------------------------------------

	float tiltCounter = 0.0f;
	float tiltStartTime = 0.0f;

	// --------------------------------------------

	public float airDrag = 15.400001f;
	float frictionDrag = 60f;

	// --------------------------------------------

	Transform boostParticles;
	Transform explosionParticles; 
	Transform dustParticles_B;

	/// <summary>
	/// The car's ConfigurableJoint; the tilt stunt works only by rewriting its low and high angular
	/// X limits.
	/// </summary>
	ConfigurableJoint cj;

	/// <summary>
	/// SoftJointLimit is a struct, so changing r_min.limit or l_min.limit does nothing until the
	/// struct is assigned to cj again. That is why controlTilt reassigns it after every step.
	/// </summary>
	SoftJointLimit sj_zero;
	SoftJointLimit r_max;
	SoftJointLimit r_min;
	SoftJointLimit l_max;
	SoftJointLimit l_min;

	//--------------------------------------------

	public float wheelDampValue = 0.04f;

	/// <summary>
	/// Set by a Boost pickup, the Space key or setBoost(true), together with boostStartTime.
	/// carUpdate clears it when the inherited boost time or reserve runs out.
	/// </summary>
	bool boost = false;
	float boostStartTime = 0.0f;

	/// <summary>
	/// Stored at the very end of carUpdate, so getDirection measures the movement since the last
	/// carUpdate.
	/// </summary>
	Vector3 oldPosition;

	// Abou Ahmad Tilting
	GameObject AART_GO;
	/// <summary>
	/// AART_GO and AALT_GO hold animated objects for the right and the left tilt, each with
	/// out-of-car, riding and in-car clips; Start deactivates both.
	/// </summary>
	GameObject AALT_GO;
	Animation AART;
	Animation AALT;
	/// <summary>
	/// Zero means no acceleration is latched; the first accelerateCar call stamps it, and idleCar
	/// clears it, which restarts the dust window.
	/// </summary>
	float accelerationStart = 0f;
	bool accelerationPressed = false;

	/// <summary>
	/// Child "FakeWheels", hidden in Start and shown only by explodeCar in place of the real wheel
	/// meshes.
	/// </summary>
	GameObject fakeWheels;

	/// <summary>
	/// The last whole tilt second that paid a bonus, so each second pays once; a stunt crash resets
	/// it to 0.
	/// </summary>
	int timeTiltBonusGiven;
	/// <summary>
	/// Makes explodeCar run its effects only once per Start.
	/// </summary>
	bool carExploded;

	// --------------------------
	public class WheelData
	{
		/// <summary>
		/// Per-wheel pairing of a collider with its visual mesh. rotation accumulates spin degrees,
		/// startPos is the mesh's rest local position, and originalYRotation picks the spin sign in
		/// updateCarWheels.
		/// </summary>
		public WheelCollider 	col;
		public bool				floorcontact;
		public GameObject		go;
		public float			rotation;
		public Vector3			startPos;
		public Transform		transform;
		public float			originalYRotation;
	}

	/// <summary>
	/// Order is back-left, back-right, front-left, front-right, then middle-left and middle-right
	/// for six wheelers.
	/// </summary>
	public WheelData[] wheels;

    // --------------------------
    public RouteRecorder recordRoute;

	/// <summary>
	/// The components this car needs are looked up by exact child name. If a named child is absent,
	/// FindChild returns null and the following member access throws, stopping the rest of Start.
	/// </summary>
	void Start() {
		// Four AudioSources are added at runtime: a one-shot explosion source, a looping engine
		// source that starts at once, and the tilt and boost sources.
		sfx_Source = gameObject.AddComponent< AudioSource >();
		sfx_Source.clip = Globals.instance.CarExplosion;
		sfx_Source.loop = false;
		sfx_Source.playOnAwake = false;
		
	 	sfx_Engine = gameObject.AddComponent< AudioSource >();
	 	sfx_Engine.clip = Globals.instance.CarIdle;
		sfx_Engine.loop = true;
		sfx_Engine.minDistance = 30;
        sfx_Engine.spread = 360;
		sfx_Engine.pitch = 1f;	
		sfx_Engine.Play();
		
		sfx_Tilt = gameObject.AddComponent< AudioSource >();
		sfx_Tilt.clip = Globals.instance.CarTilt;
		
		sfx_Boost = gameObject.AddComponent< AudioSource >();
		sfx_Boost.clip = Globals.instance.Nitro;
		sfx_Boost.playOnAwake = false;

		// Must run after all four sources exist, because it writes the volume of each.
		setSFXVolume();
		
		
		carExploded = false;

		
		// Resets the inherited score and level flags so each run of Start begins a fresh level.
		treePoints = 0; 
		stuntPoints = 0;
		levelDone = false;
		reachedEndLevel = false;
		
		fakeWheels = transform.FindChild ("FakeWheels").gameObject;
		// The spare wheels stay hidden until explodeCar swaps them in.
		activateFakeWheels(false);
		
		accelerationStart = 0;
		accelerationPressed = false;
		
		dustParticles_B = transform.FindChild("dustParticle_Back").transform;
		
		
		lastRepairTime = 0;
		
		// The riding clip loops while the clips for leaving and entering play once. The objects
		// are deactivated right after their clips are set up.
		AART_GO = transform.FindChild ("AARightTilt").gameObject;
		AART = AART_GO.GetComponent<Animation> ();
		AART["AAARidingCar"].wrapMode = WrapMode.Loop;
		AART["AAAOutOfCar"].wrapMode = WrapMode.Once;
		AART["AAAInCar"].wrapMode = WrapMode.Once;
		AART_GO.SetActive (false);
		
		AALT_GO = transform.FindChild ("AALeftTilt").gameObject;
		AALT = AALT_GO.GetComponent<Animation> ();
		AALT["AAARidingCar"].wrapMode = WrapMode.Loop;
		AALT["AAAOutOfCar"].wrapMode = WrapMode.Once;
		AALT["AAAInCar"].wrapMode = WrapMode.Once;
		AALT_GO.SetActive (false);
		hideAbouAhmadRight ();
		hideAbouAhmadLeft ();
		
		// The right tilt uses positive limits (high 36, low startAngleLift) and the left tilt
		// mirrors them with negative values; sj_zero holds a zero limit.
		r_max = new SoftJointLimit ();
		r_min = new SoftJointLimit ();
		l_max = new SoftJointLimit ();
		l_min = new SoftJointLimit ();
		sj_zero = new SoftJointLimit ();
		sj_zero.limit = 0f;
		r_max.limit = 36f;
		r_min.limit = startAngleLift;
		l_max.limit = -36f;
		l_min.limit = -startAngleLift;

		// Wheelcolliders
		// --------------------------------------------
		
		backWheel_R.suspensionDistance = 
		backWheel_L.suspensionDistance = 
		frontWheel_R.suspensionDistance = 
		frontWheel_L.suspensionDistance = suspensionDistance;
		// JointSpring is a struct, so the copy read from the front-left collider is edited and
		// then written to every collider. Assigning through the property directly would not
		// compile.
		JointSpring spr = frontWheel_L.suspensionSpring;
		spr.spring = springs;
		spr.damper = dampers;
		backWheel_R.suspensionSpring = 
		backWheel_L.suspensionSpring =
		frontWheel_R.suspensionSpring =
		frontWheel_L.suspensionSpring = spr;
		// Front and back radii differ; the middle pair later reuses the back radius.
		frontWheel_R.radius = frontWheel_L.radius = frontWheelRadius;
		backWheel_R.radius = backWheel_L.radius = backWheelRadius;
		backWheel_R.mass =
		backWheel_L.mass = 
		frontWheel_R.mass =
		frontWheel_L.mass = wheelWeight;
		
		if(sixWheeler)
		{
			middleWheel_R.suspensionDistance = 
			middleWheel_L.suspensionDistance = suspensionDistance;
			middleWheel_R.suspensionSpring =
			middleWheel_L.suspensionSpring = spr;
			middleWheel_R.radius = middleWheel_L.radius = backWheelRadius;
			middleWheel_R.mass = middleWheel_L.mass = wheelWeight;
		}
		
		// Applies the inspector friction fields; none of the other friction presets is applied
		// here.
		ChangeWheelColliderSettings_Test();

		// --------------------------------------------

		WheelData wd_BL = new WheelData();
		wd_BL.col       = backWheel_L;
		wd_BL.floorcontact = false;
		wd_BL.go        = mesh_backWheel_L;
		wd_BL.startPos  = mesh_backWheel_L.transform.localPosition;
		wd_BL.transform = mesh_backWheel_L.transform;
		wd_BL.originalYRotation = mesh_backWheel_L.transform.localRotation.eulerAngles.y;

		WheelData wd_BR = new WheelData();
		wd_BR.col       = backWheel_R;
		wd_BR.floorcontact = false;
		wd_BR.go        = mesh_backWheel_R;
		wd_BR.startPos  = mesh_backWheel_R.transform.localPosition;
		wd_BR.transform = mesh_backWheel_R.transform;
		wd_BR.originalYRotation = mesh_backWheel_R.transform.localRotation.eulerAngles.y;

		WheelData wd_FL = new WheelData();
		wd_FL.col       = frontWheel_L;
		wd_FL.floorcontact = false;
		wd_FL.go        = mesh_frontWheel_L;
		wd_FL.startPos  = mesh_frontWheel_L.transform.localPosition;
		wd_FL.transform = mesh_frontWheel_L.transform;
		wd_FL.originalYRotation = mesh_frontWheel_L.transform.localRotation.eulerAngles.y;

		WheelData wd_FR = new WheelData();
		wd_FR.col       = frontWheel_R;
		wd_FR.floorcontact = false;
		wd_FR.go        = mesh_frontWheel_R;
		wd_FR.startPos  = mesh_frontWheel_R.transform.localPosition;
		wd_FR.transform = mesh_frontWheel_R.transform;
		wd_FR.originalYRotation = mesh_frontWheel_R.transform.localRotation.eulerAngles.y;

		// Both middle entries are always created, but they are filled and placed in wheels only
		// for a six wheeler.
		WheelData wd_MR = new WheelData();
		WheelData wd_ML = new WheelData();
		
		if(sixWheeler)
		{
			wd_MR.col = middleWheel_R;
			wd_MR.floorcontact = false;
			wd_MR.go = mesh_middleWheel_R;
			wd_MR.startPos = mesh_middleWheel_R.transform.localPosition;
			wd_MR.transform = mesh_middleWheel_R.transform;
			wd_MR.originalYRotation = mesh_middleWheel_R.transform.localRotation.eulerAngles.y;
			
			wd_ML.col = middleWheel_L;
			wd_ML.floorcontact = false;
			wd_ML.go = mesh_middleWheel_L;
			wd_ML.startPos = mesh_middleWheel_L.transform.localPosition;
			wd_ML.transform = mesh_middleWheel_L.transform;
			wd_ML.originalYRotation = mesh_middleWheel_L.transform.localRotation.eulerAngles.y;
			
			wheels = new WheelData[]{wd_BL, wd_BR, wd_FL, wd_FR, wd_ML, wd_MR};
		} else {
			wheels = new WheelData[]{wd_BL, wd_BR, wd_FL, wd_FR};
		}

		// Center mass
		initialCenter = rigidbody.centerOfMass;
		// Offsets from the center that the rigidbody computed itself; with the rigidbody mass set
		// to carMass, angular drag is then set to 0, so spin from the tilt torque is not damped.
		rigidbody.centerOfMass = initialCenter + shiftCenter;
		
		// Setting wheels / gameobject mass
		rigidbody.mass = carMass;

		// The tilt methods and controlTilt dereference cj, so the car object must carry a
		// ConfigurableJoint.
		cj = gameObject.GetComponent<ConfigurableJoint> ();

		// Rigidbody attributes
		rigidbody.angularDrag = 0f;

		SetSpeedLevel(carSpeedLevel);

        // GameObject.Find searches the whole scene, so a sky car takes its boost particles from
        // the first object named "Thrusters".
        if (skyCar)
        {
            Thrusters = GameObject.Find("Thrusters");
            boostParticles = Thrusters.transform.FindChild("Boost_Particle").transform;
        }
        else
        {
		    boostParticles = transform.FindChild("Boost_Particle").transform;
        }

		explosionParticles = transform.FindChild("BasicExplosion").transform;
		
		// All three particle effects start switched off.
		disableBoostParticles();
		disableExplosionParticles();
		disableBackDustParticles();
		
		// ControlledRotation is doubled each time Start runs. An inspector value of 15000 becomes
		// 30000 per torque step, or 120000 when the car is already spinning the other way.
		ControlledRotation *= 2;
		
		carExplodeTime = 0;
		
		// Every weapon starts hidden; the ammo pickups in OnTriggerEnter show one and hide the
		// other two.
		turretWeapon.hideTurret();
		teslaWeaponFront.hideTesla();
		missileWeapon.hideMissileBase();

    }

	/// <summary>
	/// Stop rather than Pause, so resumeCarSound restarts the idle loop from its beginning.
	/// </summary>
	public void pauseCarSound() {
		if(sfx_Engine != null) {
			sfx_Engine.Stop();
		}
	}
	
	public void resumeCarSound() {
		if(sfx_Engine != null) {
			sfx_Engine.Play();
		}
	}
	
	/// <summary>
	/// The "sfx" preference is read as a percentage: 100 gives full volume, and a missing key reads
	/// 0, which mutes all four sources.
	/// </summary>
	public void setSFXVolume() {
		sfx_Source.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Engine.volume = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Tilt.volume   = PlayerPrefs.GetInt("sfx")*0.01f;
		sfx_Boost.volume  = PlayerPrefs.GetInt("sfx")*0.01f;
	}

	public void activateExplosionParticles()
	{
		// The Unity object test is false both for a missing reference and for a destroyed
		// transform.
		if(!explosionParticles) 
			return;
		
		// GetComponentsInChildren reaches the root and every descendant, while
		// disableExplosionParticles only walks direct children.
		ParticleEmitter[] emitters = explosionParticles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pEmitter in emitters)
		{
			pEmitter.emit = true;
		}
	}
	
	public void disableExplosionParticles()
	{
		if(!explosionParticles)
			return;
		
		// Only direct children are switched off, and each of them must carry a ParticleEmitter or
		// GetComponent returns null.
		for(int i=0; i<explosionParticles.childCount; i++)
		{
			explosionParticles.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
		}
	}
	
	public void activateBoostParticles()
	{
		if(!boostParticles) 
			return;
		
		ParticleEmitter[] emitters = boostParticles.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pEmitter in emitters)
		{
			pEmitter.emit = true;
		}
	}

	public void disableBoostParticles()
	{
		if(!boostParticles)
			return;
		
		for(int i=0; i<boostParticles.childCount; i++)
		{
			boostParticles.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
		}
	}

	public void activateBackDustParticles()
	{
		if(!dustParticles_B) 
			return;
		
		ParticleEmitter pEmitter = dustParticles_B.GetComponent<ParticleEmitter>();
		pEmitter.emit = true;
	}
	
	public void disableBackDustParticles()
	{
		if(!dustParticles_B)
			return;
		
		ParticleEmitter pEmitter = dustParticles_B.GetComponent<ParticleEmitter>();
		pEmitter.emit = false;
	}
	
	/// <summary>
	/// Running z-rotation bookkeeping. totalRotation accumulates signed degrees across calls;
	/// rotationCount and currentRotationCount count full turns, and only currentRotationCount is
	/// cleared by takeoff and by getBonusRotation.
	/// </summary>
	private float deltaRotation, currentRotation, totalRotation;
	private float previousRotationCount = 0;
	private float rotationCount;
	private int currentRotationCount;
	
	public void getCarRotation()
	{
		// The delta is the previous angle minus the current one, so an increasing z angle produces
		// negative deltas.
		deltaRotation = currentRotation - transform.eulerAngles.z;
		currentRotation = transform.eulerAngles.z;
		
		// eulerAngles.z wraps between 0 and 360, so a jump of 300 or more means the angle crossed
		// the seam. For example, going from 350 to 10 gives 340, which becomes -20. This assumes
		// the car turns less than 60 degrees between calls.
		if(deltaRotation >= 300) 
		{
			deltaRotation -= 360;
		}
		if(deltaRotation <= -300)
		{
			deltaRotation += 360;
		}
		
		totalRotation += deltaRotation;
		
		// A turn counts once totalRotation moves more than 360 degrees away from the last counted
		// value, in either direction. For example, going from 0 to 361 counts one turn and makes
		// 361 the new baseline.
		if(previousRotationCount + 360 < totalRotation || previousRotationCount - 360 > totalRotation)
		{
			rotationCount ++;
			currentRotationCount ++;
			previousRotationCount = totalRotation;
		}
	}

	/// <summary>
	/// Switches both the container and each of its four named wheel children, so every named child
	/// must exist.
	/// </summary>
	public void activateFakeWheels(bool b)
	{
		fakeWheels.active = b;
		fakeWheels.transform.FindChild("FrontWheel_R").gameObject.active = b;
		fakeWheels.transform.FindChild("FrontWheel_L").gameObject.active = b;
		fakeWheels.transform.FindChild("BackWheel_L").gameObject.active = b;
		fakeWheels.transform.FindChild("BackWheel_R").gameObject.active = b;
	}

	public void updateRepair()
	{
		// Repair interval in seconds is 3 - 0.25*(repairRate - 1): rate 1 heals every 3 s and rate
		// 5 every 2 s. Each time adds 1 health and only while health is under 100.
		if(Time.time - lastRepairTime > 3.0f - 0.25f*(getRepairRate() - 1.0f) && getHealth() < 100) 
		{
			addHealth(1);
			lastRepairTime = Time.time;
		}
	}

	public int getDirection()
	{
		// Only world x is compared with oldPosition, with a 0.05 dead band; movement along y or z
		// counts as standing still.
		Vector3 dir = (transform.position - oldPosition);
		
		if(dir.x < -0.05)
		{
			// Backwards
			return -1;
		} 
		else if(dir.x > 0.05) 
		{
			// Forwards
			return 1;
		} else
		{
			// Standing still
			return 0;
		}
	}

	/// <summary>
	/// Returns the km/h value from the last carUpdate, not a fresh reading.
	/// </summary>
	public float getSpeed()
	{
		return current_speed;
	}
	
	
	
	/// <summary>
	/// The branches are exclusive and checked in order: hazards, then collectibles, then the level
	/// end, then the boss mouth. Only the first matching branch runs.
	/// </summary>
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.GetComponent<Bullet>() != null) 
		{
			// While either tilt is active, the bullet is neither applied nor removed.
			if(!rightTilt && !leftTilt)
			{
				Bullet b = collision.gameObject.GetComponent<Bullet>();
				damageCar(b.getEnemyDamage());
				Globals.instance.cameraScript.Shake();
				b.removeBullet(false);
			}
		}
		else if (collision.gameObject.GetComponent <ObstacleEnemy>() != null)
		{
			ObstacleEnemy enemy = collision.gameObject.GetComponent<ObstacleEnemy>();
			// Skipped when the entering collider is a SphereCollider, the enemy is already dead,
			// or the car is tilting. Setting the enemy's health to 0 keeps it from hitting twice.
			if(!enemy.isDead() && !rightTilt && !leftTilt && collision.GetType() != typeof(SphereCollider))
			{	
				// The same 151200-unit upward push is used for enemies and stalactites. It is
				// applied at the obstacle's position, so it also adds spin.
				rigidbody.AddForceAtPosition(new Vector3(0, 151200, 0), collision.gameObject.transform.position);
				damageCar(enemy.damage);
				Globals.instance.cameraScript.Shake();
				enemy.health = 0;
			}
		}
		else if (collision.gameObject.GetComponent <Stalactite>() != null)
		{
			if(!rightTilt && !leftTilt){
				rigidbody.AddForceAtPosition(new Vector3(0, 151200, 0), collision.gameObject.transform.position);
				damageCar(collision.gameObject.GetComponent<Stalactite>().damage);
				Globals.instance.cameraScript.Shake();
				collision.gameObject.GetComponent<Stalactite>().removeBullet();
			}
		}
		
		else if(collision.gameObject.GetComponent<Collectible>() != null)
		{
			// Trail bonus before Destroying
			if(collision.gameObject.GetComponent<MachineGunAmo>() != null)
			{
				// Runs before the ammo changes so the pickup is disabled at once and cannot fire
				// this trigger again.
				trailCollectible(collision);

				// Picking up the weapon already in use adds to its ammo; switching weapons
				// replaces the ammo count instead.
				if(getCurrentWeapon() == 0) {
					addMachineGunAmo(collision.gameObject.GetComponent<MachineGunAmo>().toAdd);
				} else {
					setMachineGunAmo(collision.gameObject.GetComponent<MachineGunAmo>().toAdd);	
				}
				
				turretWeapon.showTurret();
				teslaWeaponFront.hideTesla();
				missileWeapon.hideMissileBase();
				setCurrentWeapon(0);

				// The first machine gun pickup shows the weapon help once and stores the
				// "gameGuide02" flag, so later pickups show the normal bonus text.
				if (!PlayerPrefs.HasKey("gameGuide02") || PlayerPrefs.GetInt("gameGuide02") == 0)
				{

					Globals.instance.loop.showWeaponHUDHelp();
					PlayerPrefs.SetInt("gameGuide02",1);

					// In Arabic mode, animateBonusText receives a numeric index instead of an
					// English string.
					if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(9); }
					else { Globals.instance.loop.animateBonusText("Automated Fire!"); }
				} else {
					if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(4); }
					else { Globals.instance.loop.animateBonusText("Machine Gun!"); }
				}
			}
			else if (collision.gameObject.GetComponent<MissileAmo>() != null)
			{
				if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(2); }
				else { Globals.instance.loop.animateBonusText("Missile!"); }

				trailCollectible(collision);
				
				if(getCurrentWeapon() == 1)
				{
					addMissileGunAmo(collision.gameObject.GetComponent<MissileAmo>().toAdd);
				} else {
					setMissileGunAmo(collision.gameObject.GetComponent<MissileAmo>().toAdd);	
				}
				
				turretWeapon.hideTurret();
				teslaWeaponFront.hideTesla();
				missileWeapon.showMissileBase();
				setCurrentWeapon(1);
			}
			else if(collision.gameObject.GetComponent<TeslaAmo>() != null)
			{
				if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(3); }
				else { Globals.instance.loop.animateBonusText("Tesla!"); }

				trailCollectible(collision);
				
				if(getCurrentWeapon() == 2)
				{
					addTeslaGunAmo(collision.gameObject.GetComponent<TeslaAmo>().toAdd);
				} else {
					setTeslaGunAmo(collision.gameObject.GetComponent<TeslaAmo>().toAdd);	
				}
				
				turretWeapon.hideTurret();
				teslaWeaponFront.showTesla();
				missileWeapon.hideMissileBase();
				setCurrentWeapon(2);
			}
			else if(collision.gameObject.GetComponent<Repair>() != null)
			{
				if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(1); }
				else { Globals.instance.loop.animateBonusText("Repair!"); }
				trailCollectible(collision);
				// The repair amount goes through addHealth, unlike the roof crash in
				// OnCollisionStay, which writes health directly.
				int repairHealth = collision.gameObject.GetComponent<Repair>().toAdd;
				addHealth(repairHealth);
            }
            else if (collision.gameObject.GetComponent<Coins>() != null)
            {
                trailCollectible(collision);
                int coinsAddition = collision.gameObject.GetComponent<Coins>().toAdd;
                addAptaFunds(coinsAddition);
            }
			else if(collision.gameObject.GetComponent<Boost>() != null)
			{
				// A boost pickup starts a boost even in the air, unlike the Space key, which needs
				// ground contact.
				if(Globals.instance.arabic) { Globals.instance.loop.animateBonusText(0); }
				else { Globals.instance.loop.animateBonusText("Boost!"); }
				trailCollectible(collision);
				boost = true;
				boostStartTime = Time.time;
			}
			else if(collision.gameObject.GetComponent<DNATree>() != null)
			{
				// The tree's SphereCollider doubles as a taken flag: disabling it first keeps a
				// second car collider entering in the same step from scoring the tree twice.
				if(!collision.gameObject.GetComponent<SphereCollider>().enabled)
					return;
				
				collision.gameObject.GetComponent<SphereCollider>().enabled = false;
				
				DNATree tree = collision.gameObject.GetComponent<DNATree>();
				Vector3 treePosition = collision.gameObject.transform.position;
				addDNA(tree.toAdd);
				treePoints += tree.toAdd;
				tree.animateTaken();
				Globals.instance.loop.addDNATime(5f);
		   
				// Instantiate DNA objects
				for(var i = 0; i < 3; i++) 
				{
					// Three pooled icons are placed 0, 1.2 and 2.4 units to the right of the tree,
					// and the middle one is raised by 2 units. If the pool returns null, that icon
					// is skipped.
					GameObject DNAIcon = ObjectPool.instance.GetObjectForType("DNA_Icon", true);
					if(DNAIcon != null)
					{
						if(i == 1) {
							DNAIcon.transform.position = new Vector3(treePosition.x+i*1.2f, treePosition.y+2, treePosition.z);
						} else {
							DNAIcon.transform.position = new Vector3(treePosition.x+i*1.2f, treePosition.y, treePosition.z);
						}
						DNAIcon.GetComponent<TrailRenderer>().enabled = true;
					}
				}
			}
		} else if(collision.transform.name == "endCollider")
		{
			// Only a living car sets reachedEndLevel; levelDone is set separately on stay and
			// exit.
			if(!isDead())
			{
				reachedEndLevel = true;
			}
		} else if(collision.gameObject.GetComponent<DaboraMouth>() != null)
		{
			// A fixed 98 damage, with no tilt check.
			damageCar(98);
			Globals.instance.cameraScript.Shake();
		}
	}
	
	private void trailCollectible(Collider collision)
	{
		// Disabling the trigger collider makes the pickup fire once. The collider's first child
		// must carry the TrailRenderer that is turned on here.
		collision.enabled = false;
		collision.transform.GetChild(0).gameObject.GetComponent<TrailRenderer>().enabled = true;
		collision.gameObject.GetComponent<Collectible>().setTaken();
	}
	
	void OnTriggerExit(Collider collision)
	{
		// Leaving the end trigger also marks the level done, in case no stay callback ran while
		// the car was inside it.
		if(collision.transform.name == "endCollider")
		{
			levelDone = true;
			
		}
		if(collision.transform.parent != null && collision.transform.parent.gameObject.GetComponent<SlowIce>() != null)
		{
		}
	}
	
	void OnTriggerStay(Collider collision)
	{
		// Runs every physics step inside the end zone. Any later call to zeroBrakeTorque clears
		// these rear brakes until the next stay callback sets them again.
		if (collision.transform.name == "endCollider")
		{
			levelDone = true;
			backWheel_L.brakeTorque = 500f;
			backWheel_R.brakeTorque = 500f;
		}
		
		if(collision.gameObject.GetComponent<WindForce>() != null)
		{
			// WindForce pushes straight up by its force value each step the car stays in it,
			// whatever the car's orientation.
			rigidbody.AddForce(new Vector3(0, collision.gameObject.GetComponent<WindForce>().force, 0));
		}
		
		if(collision.transform.parent != null && collision.transform.parent.gameObject.GetComponent<SlowIce>() != null)
		{
			// Ice whose parent carries SlowIce opposes x velocity at 5500 per m/s, plus a constant
			// 100 downward. For example, 10 m/s along x gives -55000.
			rigidbody.AddForce(new Vector3(-rigidbody.velocity.x*5500, -100, 0));
		}
	}
	
	void OnCollisionEnter (Collision collision) {

		// Unlike the trigger path, a solid bullet hit damages the car even while it is tilting.
		if(collision.gameObject.GetComponent<Bullet>() != null) 
		{	
			Bullet b = collision.gameObject.GetComponent<Bullet>();
			damageCar(b.getEnemyDamage());
			Globals.instance.cameraScript.Shake();
			b.removeBullet(false);
		}
		
		// Blade and driller hits push the car up by 50000 per damage point; for example, damage 10
		// gives 500000.
		if(collision.gameObject.GetComponent<BladeEnemy>() != null) 
		{
			int damage = collision.gameObject.GetComponent<BladeEnemy>().getDamage();
			rigidbody.AddForce(0, 50000*damage, 0);
			damageCar(damage);
			Globals.instance.cameraScript.Shake();
		}
		else if(collision.gameObject.GetComponent<DrillerEnemy>() != null)
		{
			int damage = collision.gameObject.GetComponent<DrillerEnemy>().getDamage();
			rigidbody.AddForce(0, 50000*damage, 0);
			damageCar(damage);
			Globals.instance.cameraScript.Shake();
		}
		
		// The same hazards are also checked on the parent of the hit object, because their
		// components may sit one level up from the collider.
		if(collision.transform.parent != null)
		{
			GameObject other = collision.transform.parent.gameObject;
			
			if(other.GetComponent<BladeEnemy>() != null) 
			{
				int damage = other.GetComponent<BladeEnemy>().getDamage();
				rigidbody.AddForce(0, 50000*damage, 0);
				damageCar(damage);
				Globals.instance.cameraScript.Shake();
			}
			if(other.GetComponent<DrillerEnemy>() != null) 
			{
				int damage = other.GetComponent<DrillerEnemy>().getDamage();
				rigidbody.AddForce(0, 50000*damage, 0);
				damageCar(damage);
				Globals.instance.cameraScript.Shake();
			}
			
			if(other != null && other.GetComponent<Snowball>() != null)
			{	
				damageCar(other.GetComponent<Snowball>().damage);
				Globals.instance.cameraScript.Shake();
				other.GetComponent<Snowball>().removeSnowball();
			}
		}
	}
	
	/// <summary>
	/// The car dies when a collider named "Roof" or "Top" touches an object whose parent or
	/// grandparent is ground, stunt geometry or a crane. Health is set to 0 directly, bypassing
	/// damageCar.
	/// </summary>
	void OnCollisionStay (Collision collision)
	{
		// Objects without a parent are ignored entirely, so roof contact with a root-level object
		// never kills the car.
		if(collision.gameObject.transform.parent != null)
		{	
			foreach(ContactPoint contact in collision.contacts)
			{
				if(contact.thisCollider.name == "Roof" || contact.thisCollider.name == "Top")
				{				
					GameObject other = collision.gameObject.transform.parent.gameObject;
					
					if(other.GetComponent<Ground>() != null || other.GetComponent<Stunts>() != null || other.GetComponent<CraneMesh>() != null)
					{
						health = 0;
					}
					else if(other.transform.parent != null)
					{
						GameObject grandparent = other.transform.parent.gameObject;
						if(grandparent.GetComponent<Ground>() != null || grandparent.GetComponent<Stunts>() != null || grandparent.GetComponent<CraneMesh>() != null)
						{
							health = 0;
						}
					}
				}
			}
		}
	}

	void OnCollisionExit (Collision collision) {
		
	}
	
	/// <summary>
	/// Places a wheel mesh by raycasting down the collider's own up axis, up to suspension length
	/// plus radius.
	/// </summary>
	void raycastWheelMesh(WheelCollider wc, GameObject mesh)
	{
        RaycastHit wheelHit = new RaycastHit();

		if (Physics.Raycast (wc.transform.position, -wc.transform.up, out wheelHit, wc.suspensionDistance + wc.radius)) {
			GameObject obj = wheelHit.collider.gameObject;

			// Hits on triggers, pickups, obstacles or stunt pieces leave the mesh where it is, as
			// if no ground was there.
			if(obj.GetComponent<WindForce>() != null || obj.GetComponent<SphereCollider>() != null
				|| obj.GetComponent<Stunts>() != null || obj.GetComponent<Collectible>() != null
				|| obj.GetComponent<Obstacles>() != null || obj.GetComponent<ObstacleEnemy>() != null)
			{
				return;
			}
			else 
			{
				if(obj.GetComponent<CollapsableGround>() != null)
				{
					obj.GetComponent<CollapsableGround>().releaseBodyAfter();
				}
			
				// The mesh center is set one radius above the hit point along the collider's up
				// axis, so the tyre touches the surface.
				mesh.transform.position = wheelHit.point + wc.transform.up * wc.radius;
			}
		}
		else {
			// With no hit, each axis moves toward the fully extended position at up to 2 units per
			// second; for example, 0.04 units in a 0.02 s frame.
			Vector3 wpos = wc.transform.position - (wc.transform.up * wc.suspensionDistance);
			float t = 2.0f * Time.deltaTime;
			
			float x = Mathf.MoveTowards(mesh.transform.position.x, wpos.x, t);
			float y = Mathf.MoveTowards(mesh.transform.position.y, wpos.y, t);
			float z = Mathf.MoveTowards(mesh.transform.position.z, wpos.z, t);
				
			mesh.transform.position = new Vector3(x, y, z);
		}
    }

	/// <summary>
	/// Spins and places each wheel mesh from its collider's data; the step uses
	/// Time.fixedDeltaTime, so it belongs in the physics update.
	/// </summary>
	public void updateCarWheels()
	{
		if(wheels != null) 
		{
			foreach(WheelData wd in wheels)
			{
				WheelHit hit = new WheelHit();
				WheelCollider col = wd.col;
				// rpm*360/60 is degrees per second. At 60 rpm and a 0.02 s step that is 7.2
				// degrees; Repeat keeps the value within 0 to 360.
				wd.rotation = Mathf.Repeat (wd.rotation + Time.fixedDeltaTime * col.rpm * 360f / 60f, 360f);
				// eulerAngles.y is never negative, so meshes whose rest yaw is 180 or more, which
				// face the other way, spin with the opposite sign.
				if(Mathf.Abs(wd.originalYRotation) >= 180)
				{
					wd.transform.localRotation = Quaternion.Euler (0.0f, wd.originalYRotation, wd.rotation);
				} else {
					wd.transform.localRotation = Quaternion.Euler (0.0f, wd.originalYRotation, -wd.rotation);
				}
				
				Vector3 position = wd.transform.localPosition; 
				
				if (col.GetGroundHit(out hit)) {
					// Moves the mesh down by its distance above the contact along the car's up
					// axis, minus the radius, so the mesh center ends one radius above the ground.
					position.y -= Vector3.Dot (wd.transform.position - hit.point, transform.up) - col.radius;
					wd.floorcontact = true;
					if(hit.collider.transform.gameObject.GetComponent<CollapsableGround>() != null)
					{
						hit.collider.transform.gameObject.GetComponent<CollapsableGround>().releaseBodyAfter();
					}
				} else {
					// With no contact, the mesh hangs a full suspensionDistance below its rest
					// height.
					position.y = wd.startPos.y - suspensionDistance;
					wd.floorcontact = false;
				}
				
				// The velocity starts at zero on every call, so SmoothDamp takes one damped step
				// toward the target without carrying speed between frames.
				Vector3 velocity = Vector3.zero;
				wd.transform.localPosition = Vector3.SmoothDamp (wd.transform.localPosition, position, ref velocity, wheelDampValue);
			}
		}
	}

	/// <summary>
	/// Puts the car back at (0, 0, 4), upright and at rest, with no drag; only the F1 key calls
	/// this overload.
	/// </summary>
	void resetCar()
	{
		transform.position = new Vector3 (0f, 0f, 4f);
		// The eulerAngles assignment that follows leaves the rotation as identity.
		transform.rotation = new Quaternion(0, 0, 0, 0);
		transform.eulerAngles = new Vector3(0, 0, 0);
				
		EngineRPM = 0;
		rigidbody.drag = 0;
		rigidbody.angularVelocity = new Vector3(0, 0, 0);
		rigidbody.velocity = new Vector3(0, 0, 0);
	}

	public void resetCar(float x, float y, float z)
	{
		transform.position = new Vector3 (x, y, z);
		transform.rotation = new Quaternion(0, 0, 0, 0);
		transform.eulerAngles = new Vector3(0, 0, 0);
		
		EngineRPM = 0;
		rigidbody.drag = 0;
		rigidbody.angularVelocity = new Vector3(0, 0, 0);
		rigidbody.velocity = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// The result is 0.4 times the sum of the four main wheels' rpm, which is 1.6 times their mean:
	/// four wheels at 500 rpm give 800. The middle wheels never count.
	/// </summary>
	float getEngineRPM()
	{
		return ((frontWheel_L.rpm + frontWheel_R.rpm + backWheel_L.rpm + backWheel_R.rpm)*0.4f);
	}
	
	public bool oneGroundedWheel()
	{
		WheelHit hit = new WheelHit();
		// Each GetGroundHit overwrites the same hit, which is discarded; only the returned flags
		// matter.
		return backWheel_R.GetGroundHit (out hit) || frontWheel_R.GetGroundHit (out hit) 
			|| backWheel_L.GetGroundHit (out hit) || frontWheel_L.GetGroundHit (out hit);
	}
	
	public bool getGroundedWheels()
	{
		WheelHit hit = new WheelHit();
		// && binds tighter than ||, so this is true when both right wheels or both left wheels
		// touch ground. One full side is enough, even if the other side is in the air.
		return backWheel_R.GetGroundHit (out hit) && frontWheel_R.GetGroundHit (out hit) 
			|| backWheel_L.GetGroundHit (out hit) && frontWheel_L.GetGroundHit (out hit);
	}
	
    public int getBonusRotation()
	{

		// Turns are paid out only after landing, and the counter is cleared on payout. Takeoff
		// also clears it, so only turns made during the latest jump are counted.
		if(twoWheelRowsOnGround && currentRotationCount > 0)
		{
			int flips = currentRotationCount;
			currentRotationCount = 0;
			return flips;
		}
		
		return 0;
    }


    /// <summary>
    /// Records the target transform and raises snap; cancelSnap lowers the flag but keeps the
    /// transform.
    /// </summary>
    public void snapTo(GameObject g)
    {
        snap = true;
        snapT = g.transform;

    }
    public void cancelSnap()
    {
        snap = false;
    }

	public void carUpdate() {

		// If the active weapon has run out, all ammo is zeroed and the weapon is set to -1,
		// meaning no weapon.
		switch(getCurrentWeapon())
		{
		case -1:
			break;
			
		case 0:
			if(getMachineGunAmo() <= 0)
			{
				setTeslaGunAmo(0);
				setMissileGunAmo(0);
				setTeslaGunAmo(0);
				setCurrentWeapon(-1);
			}
			break;
		case 1:
			if(getMissileGunAmo() <= 0)
			{
				setTeslaGunAmo(0);
				setMissileGunAmo(0);
				setTeslaGunAmo(0);
				setCurrentWeapon(-1);
			}	
			break;
		case 2:
			if(getTeslaGunAmo() <= 0)
			{
				setTeslaGunAmo(0);
				setMissileGunAmo(0);
				setTeslaGunAmo(0);
				setCurrentWeapon(-1);
			}
			break;
		}

		// Rotation and ground contact are refreshed first, because the air-time, drag, boost and
		// tilt steps below read them.
		getCarRotation();
		twoWheelRowsOnGround = getGroundedWheels();

		if (!twoWheelRowsOnGround) 
		{
			// AIR TIME
			if(wheelTakeOffTime == 0.0f)
			{
			    // Clearing the turn counter at takeoff limits the flip bonus to turns made during
			    // this jump.
			    wheelTakeOffTime = Time.time;
				currentRotationCount = 0;
			}
			// airTime is measured from that takeoff stamp, in seconds of game time.
			airTime = Time.time - wheelTakeOffTime;
			
			
			// Air drag is skipped while tilting or returning from a tilt, so it does not fight the
			// joint.
			if(!leftTilt && !rightTilt && !returnFromTilt)
			{
				// With airDrag 15.4 the quadratic coefficient is 9.933 and the linear one is
				// 595.98. At 10 m/s along x, that gives -993.3 quadratic, -5959.8 linear and a
				// downward push of 11919.6.
				float dragCoefficent = 0.5f * airDrag * 1.29f;

				float frictionCoefficent = frictionDrag * dragCoefficent;

				Vector3 dv = -dragCoefficent * rigidbody.velocity * rigidbody.velocity.magnitude;
				Vector3 dv2 = -frictionCoefficent * rigidbody.velocity;
				Vector3 downForce = new Vector3(0, -Mathf.Abs(dv2.x*2.0f), 0);
				
				rigidbody.AddForce(dv+dv2+downForce);
			}
			
			disableBackDustParticles();
		}
		else
		{	
			// Dust emits only during the first maxAccelerateTime seconds after an acceleration
			// press, and only while grounded.
			if( Time.time - accelerationStart < maxAccelerateTime && accelerationPressed)
			{
				activateBackDustParticles();
			} 
			else 
			{
				disableBackDustParticles();
			}
			
			wheelTakeOffTime = 0f;
			
			if(airTime > 5.0f) {
			}
			
			airTime = 0f;
		}
		
		// Both the inner condition and isBoostingFinished require Time.time - boostStartTime <
		// boostTime and a positive reserve from getCurrentBoost.
		if(boost && !isBoostingFinished())
		{
			if (Time.time - boostStartTime < boostTime && getCurrentBoost() > 0f)
			{
				// boostLevel is applied as an acceleration along the car's local x axis, so the
				// car's mass does not change its effect.
				rigidbody.AddRelativeForce(new Vector3(boostLevel, 0, 0), ForceMode.Acceleration);
				activateBoostParticles();
                if (!sfx_Boost.isPlaying)
                {
                    sfx_Boost.loop = true;
                    sfx_Boost.Play();
                }
				// tempBoostTime is the time used by the running boost; setBoost(false) adds it to
				// currentBoost. The boost ends once currentBoost plus the time used reaches
				// boostTime.
				tempBoostTime = Time.time - boostStartTime;
				if(currentBoost + tempBoostTime >= boostTime)
				{
					boost = false;
					disableBoostParticles();
					if(sfx_Boost.isPlaying) sfx_Boost.Stop();
				}
			} else 
			{
				if(sfx_Boost.isPlaying) sfx_Boost.Stop();
				boost = false;
				disableBoostParticles();
			}
		} else 
		{
			if(sfx_Boost && sfx_Boost.isPlaying) sfx_Boost.Stop();
			disableBoostParticles();
		}
		
		// Linear drag grows with speed: 50 m/s gives a drag of 0.2.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		current_speed = gameObject.rigidbody.velocity.magnitude * 3.6f;

		// The tilt step runs after speed and air time are refreshed, because its crash test
		// compares both.
		controlTilt ();
		
		// Update RPM
		EngineRPM = getEngineRPM();
		
		// Update gears
		ShiftGears ();
		
		// Remember  current position (for testing when car is moving left or right)
		oldPosition = transform.position;
		
		// Change pitch on engine sound if rpm is higher. Max + 3 in pitch.
		if(sfx_Engine != null) {
			// Pitch is |EngineRPM/MaxEngineRPM| + 1.5, clamped to 1.5–3. For example, 1500 of 3000
			// gives 2.0, and any value at or above 4500 gives 3.
			sfx_Engine.pitch = Mathf.Clamp (Mathf.Abs (EngineRPM / MaxEngineRPM) + 1.5f, 1.5f, 3f);
		}
	}
	
	/// <summary>
	/// input.y rotates the car and input.x drives it; the two axes are handled independently.
	/// </summary>
	public void iPhoneUserControls(Vector2 input) {
		
		// --------------------------
		// TILT CONTROLS
		
		if (Mathf.Abs (input.y) > 0f) {
			// Torque is four times stronger when the car is already spinning the other way, so a
			// spin reverses quickly.
			if (input.y > 0f) {
				
				// Go up
				if (rigidbody.angularVelocity.z > 0f) {
					rigidbody.AddRelativeTorque (Vector3.back * 4f * ControlledRotation);
				} else {
					rigidbody.AddRelativeTorque (Vector3.back * ControlledRotation);
				}
			}
			
			if (input.y < 0f) {
				
				// Go down
				if (rigidbody.angularVelocity.z < 0f) {
					rigidbody.AddRelativeTorque (Vector3.forward * 4f * ControlledRotation);
				} else {
					rigidbody.AddRelativeTorque (Vector3.forward * ControlledRotation);
				}
			}
		}
		
		// An x value of exactly 0 idles the car, which removes all motor and brake torque; any
		// negative value reverses or brakes at full strength.
		if (Mathf.Abs (input.x) > 0f) {
			// Accelerate
			if (input.x > 0f) {
				accelerateCar (1f);
			}
			
			// Break / Reverse
			if (input.x < 0f) {
				decelerateCar (-1f);
			}
			
		} else {
			idleCar ();
		}
	}
	
	public bool canTilt()
	{
		// Both halves of the || test the same condition. A tilt is allowed above
		// minimumSpeedToLift when a full side is grounded or the car has been airborne less than
		// 0.7 s.
		return ((airTime < 0.7f || twoWheelRowsOnGround) && current_speed > minimumSpeedToLift || (airTime < 0.7f || twoWheelRowsOnGround) && current_speed > minimumSpeedToLift);
	}
	
	public void tiltLeft()
	{
		// A second press while leftTilt is set only starts the return. controlTilt clears the flag
		// once the limits reach zero.
		if (leftTilt) {
			
			returnFromTilt = true;
			hideAbouAhmadLeft();
			
		} else if (!rightTilt && canTilt ()) 
		{
			// The tilt this method starts is rightTilt, with the right-side limits; tiltRight, not
			// this method, begins its return.
			tiltStartTime = Time.time;
			rightTilt = true;
			
			cj.highAngularXLimit = r_max;
			cj.lowAngularXLimit = r_min;

			showAbouAhmadRight();
		}
	}
	
	public void tiltRight()
	{
		if(rightTilt) {
			
			returnFromTilt = true;
			hideAbouAhmadRight();
			
		} else if (!leftTilt && canTilt ()) 
		{
			// Mirrors tiltLeft: it sets leftTilt and loads the negative left-side limits.
			tiltStartTime = Time.time;
			leftTilt = true;
			
			
			cj.highAngularXLimit = l_max;
			cj.lowAngularXLimit = l_min;
			
			showAbouAhmadLeft();
		}
	}
	
	public void keyboardControls() {
		
		// Reset
		if(Input.GetKey(KeyCode.F1)) {
			// F1, E and the number keys act every frame while held, because GetKey reports the
			// held state rather than the press.
			resetCar();
		}
		// E explodes the car; 1, 2 and 3 select weapons 0 to 2, and 0 selects no weapon (-1).
		if(Input.GetKey(KeyCode.E)) {
			explodeCar();	
		}
		
		if(Input.GetKey(KeyCode.Alpha1)){
			setCurrentWeapon(0);	
		}
		if(Input.GetKey(KeyCode.Alpha2)) {
			setCurrentWeapon(1);	
		}
		if(Input.GetKey(KeyCode.Alpha3)) {
			setCurrentWeapon(2);	
		}
		if(Input.GetKey(KeyCode.Alpha0)) {
			setCurrentWeapon(-1);	
		}
		
		// X and Z match the up and down tilt of iPhoneUserControls, including the fourfold torque
		// against the current spin.
		if(Input.GetKey(KeyCode.X))
		{
			if(rigidbody.angularVelocity.z > 0)
			{
				rigidbody.AddRelativeTorque(Vector3.back*4*ControlledRotation);
			} else {
				rigidbody.AddRelativeTorque(Vector3.back*ControlledRotation);
			}
		}
		
		if(Input.GetKey(KeyCode.Z))
		{
			if(rigidbody.angularVelocity.z < 0) 
			{
				rigidbody.AddRelativeTorque(Vector3.forward*4*ControlledRotation);
			} else {
				rigidbody.AddRelativeTorque(Vector3.forward*ControlledRotation);
			}
		}
		
		// Left tilt
		if(Input.GetKey(KeyCode.C))
		{
			// While C is held, the first call starts a rightTilt and later calls find rightTilt
			// already set and do nothing.
			tiltLeft();
		}
		
		// Right tilt
		if(Input.GetKey(KeyCode.V))
		{
			tiltRight();
		}
		
		// Boost
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// GetKeyDown fires once per press; a boost starts only if none is running and a full
			// side is on the ground.
			if(!boost && twoWheelRowsOnGround) {
				boost = true;
				boostStartTime = Time.time;
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Space))
		{
		}

		// Up takes priority over Down, and with neither key held the car idles every frame.
		if(Input.GetKey(KeyCode.UpArrow))
		{
			accelerateCar(1f);
		}
		else if(Input.GetKey(KeyCode.DownArrow))
		{
			decelerateCar(-1f);
		} else 
		{
			idleCar();
		}
	}
	
	/// <summary>
	/// Starting sets a fresh start time. Stopping adds the time used in this boost to currentBoost
	/// and clears tempBoostTime.
	/// </summary>
	public void setBoost(bool b) {
		if(b) {
			if(!boost) {
				boost = true;
				boostStartTime = Time.time;
			}
		} else {
			if(boost) {
				boost = false;
				// currentBoost counts the time already spent, which carUpdate adds to
				// tempBoostTime and compares with boostTime.
				currentBoost += tempBoostTime;
				tempBoostTime = 0;
			}
		}
	}

	void showAbouAhmadRight ()
	{	
		// The tilt sound plays every time a tilt starts.
		sfx_Tilt.Play();
		AART_GO.SetActive (true);
		AART.Rewind ();
		AART.Play ("AAAOutOfCar");
		// The out-of-car clip plays from the start, and the riding loop fades in over 0.4 s with
		// QueueMode.PlayNow, which begins the fade immediately instead of after the out-of-car
		// clip.
		AART.CrossFadeQueued ("AAARidingCar", 0.4f, QueueMode.PlayNow);
	}
	
	/// <summary>
	/// The object is not deactivated; it stays visible while the in-car clip plays from its start.
	/// </summary>
	void hideAbouAhmadRight ()
	{
		AART.Rewind ("AAAInCar");
		AART.CrossFade ("AAAInCar");
	}
	
	void showAbouAhmadLeft ()
	{	
		sfx_Tilt.Play();
		AALT_GO.SetActive (true);
		AALT.Rewind ();
		AALT.Play ("AAAOutOfCar");
		AALT.CrossFadeQueued ("AAARidingCar", 0.4f, QueueMode.PlayNow);
	}
	
	void hideAbouAhmadLeft ()
	{
		AALT.Rewind ();
		AALT.CrossFade ("AAAInCar");
	}
	
	/// <summary>
	/// Steps the tilt stunt: while tilting it widens the joint's low limit and pays a bonus each
	/// whole second; while returning it narrows the limits by 2 degrees per call until they are
	/// zero.
	/// </summary>
	void controlTilt ()
	{
		// SCRIPT FOR INCREASING BACKFLIP
		if(rightTilt && !returnFromTilt)
		{
			// IF is not on ground or is low speed
			if(minimumSpeedToLift > current_speed || airTime > maxAirTime)
			{
				// STUNT CRASH
				timeTiltBonusGiven = 0;
				// Losing speed or staying airborne longer than maxAirTime ends the tilt as a
				// crash, which starts the return.
				returnFromTilt = true;
				hideAbouAhmadRight();
				tiltCounter = Time.time - tiltStartTime;
				tiltStartTime = 0;
			} else {
				// The low limit rises one degree per call. With startAngleLift 10 and
				// minimumAngleLift 30, it reaches 30 after 20 calls.
				if (r_min.limit < minimumAngleLift)
				{
					r_min.limit += 1.0f;
					cj.lowAngularXLimit = r_min;
				}
				
				// Whole seconds since the tilt began; for example, 2.7 s gives 2.
				int tiltScore = (int) Mathf.Floor(Time.time - tiltStartTime);
				
				// Pays 3 DNA once for each new whole second: at 2.7 s the bonus is paid only if
				// the last paid second was not 2. Second 0 pays nothing.
				if(tiltScore%1 == 0 && timeTiltBonusGiven != tiltScore && tiltScore != 0)
				{
					timeTiltBonusGiven = tiltScore;
					int score = 3;
					addDNA(score);
					stuntPoints += score;
					if(score > 0) {
						addPointText(score);
					}
				}
			}
		}
		if(leftTilt && !returnFromTilt)
		{
			// IF is not on ground or is low speed
			if(minimumSpeedToLift > current_speed || airTime > maxAirTime)
			{
				// STUNT CRASH
				timeTiltBonusGiven = 0;
				returnFromTilt = true;
				hideAbouAhmadLeft();
				
				tiltCounter = Time.time - tiltStartTime;
				tiltStartTime = 0;
			}  else {

				// The left side mirrors the right with negative angles, so the low limit falls
				// toward -minimumAngleLift.
				if(l_min.limit > -minimumAngleLift)
				{
					l_min.limit -= 1.0f;
					cj.lowAngularXLimit = l_min;
				}
				
				int tiltScore = (int) Mathf.Floor(Time.time - tiltStartTime);
				
				if(tiltScore%1 == 0 && timeTiltBonusGiven != tiltScore && tiltScore != 0)
				{
					timeTiltBonusGiven = tiltScore;
					int score = 3;
					addDNA(score);
					stuntPoints += score;
					if(score > 0) {
						addPointText(score);
					}
				}
			}
		}

		// From a high limit of 36, eighteen calls bring it to 0. The next call finds 0 - 2 below
		// zero, zeroes both limits, clears the flags and restores r_min for the next tilt.
		if(returnFromTilt && rightTilt)
		{
			SoftJointLimit lj = new SoftJointLimit();
			
			// Each limit moves only while the step keeps it at or above zero, so the low limit
			// stops at its last non-negative value until the final zeroing.
			if(cj.lowAngularXLimit.limit - 2f >= 0f)
			{
				lj.limit = cj.lowAngularXLimit.limit - 2f;
				cj.lowAngularXLimit = lj;
			}
			
			if(cj.highAngularXLimit.limit - 2f >= 0f)
			{
				lj.limit = cj.highAngularXLimit.limit - 2f;
				cj.highAngularXLimit = lj;
			} else {
				lj.limit = 0f;
				cj.lowAngularXLimit = lj;
				cj.highAngularXLimit = lj;
				
				returnFromTilt = false;
				rightTilt = false;
				r_min.limit = startAngleLift;
			}
		}
		
		// Mirror of the right return, stepping the negative limits up by 2 degrees toward zero.
		if(returnFromTilt && leftTilt)
		{
			SoftJointLimit lj = new SoftJointLimit();
			
			if(cj.lowAngularXLimit.limit + 2f <= 0f)
			{
				lj.limit = cj.lowAngularXLimit.limit + 2f;
				cj.lowAngularXLimit = lj;
			}
			
			if(cj.highAngularXLimit.limit + 2f <= 0f)
			{
				lj.limit = cj.highAngularXLimit.limit + 2f;
				cj.highAngularXLimit = lj;
			}  else {
				lj.limit = 0f;
				cj.lowAngularXLimit = lj;
				cj.highAngularXLimit = lj;
				
				returnFromTilt = false;
				leftTilt = false;
				l_min.limit = -startAngleLift;
			}
		}
	}

	public void addPointText(int score){

		// A pooled text object shows "+score"; in Arabic mode SetArabic3dTextHindu reformats it.
		GameObject g = ObjectPool.instance.GetObjectForType("tiltBonusText", true);
		g.GetComponent<TextMesh>().text = "+"+score;
        if (Globals.instance.loop.isArabic()) { g.GetComponent<SetArabic3dTextHindu>()._Start(); }
		g.transform.position = transform.position;
		// Translate works in the text object's own local space by default, so the 3-unit lift
		// follows its orientation.
		g.transform.Translate(new Vector3(0f, 3f, 0f));  
	}
	
	/// <summary>
	/// Drives forward at one fifth of full input, through the same path as player acceleration.
	/// </summary>
	public void driveAlone()
	{
		accelerateCar(0.2f);
	}
	
	void accelerateCar(float input)
	{
        // When a RouteRecorder is assigned, every accelerate and decelerate call records the input
        // and the current gear.
        if (recordRoute != null)
        {
            recordRoute.Add(gameObject, input, CurrentGear);
        }

		// Latches the first press time only; later calls leave it alone until idleCar clears it,
		// which keeps the dust window fixed.
		if(!accelerationPressed && accelerationStart == 0) {
			accelerationPressed = true;
			accelerationStart = Time.time;
		}
		
		// Driving and braking both use motor torque, so any brake torque left from the end zone is
		// cleared first.
		zeroBrakeTorque();
				
		// Correct EngineRPM and the upcoming force acceleration
		float wheelsRPM = Mathf.Abs (EngineRPM * gear [CurrentGear]);
		// The geared target is limited to the per-step rate. For example, EngineRPM 1000 in the
		// first gear (4.31) targets 4310, but with a 0.02 s step it is clamped to 1010.
		EngineRPM = Mathf.Clamp (wheelsRPM, EngineRPM - maxRPMDecrease * Time.fixedDeltaTime,
			EngineRPM + maxRPMIncrease * Time.fixedDeltaTime);

		// The curve output is split evenly across the four main wheels; the middle wheels of a six
		// wheeler get no motor torque.
		float TorqueForTheWheels = CalcPower (CurrentGear, EngineRPM) / 4f;
		
		// When the wheels still spin backward faster than the 40 threshold and the car moves above
		// 10 km/h, the front wheels get triple torque to stop the backward roll.
		if (getEngineRPM() < -40f && current_speed > 10.0f)
		{
			frontWheel_L.motorTorque = TorqueForTheWheels * input*3;
			frontWheel_R.motorTorque = TorqueForTheWheels * input*3;
			
			backWheel_L.motorTorque = TorqueForTheWheels * input;
			backWheel_R.motorTorque = TorqueForTheWheels * input;
		} 
		else if (getEngineRPM() < MaxEngineRPM) 
		{
			// If neither branch matches, the wheels keep the torque from the previous call until
			// the check below.
			frontWheel_L.motorTorque = TorqueForTheWheels * input;
			frontWheel_R.motorTorque = TorqueForTheWheels * input;
			backWheel_L.motorTorque = TorqueForTheWheels * input;
			backWheel_R.motorTorque = TorqueForTheWheels * input;
		}
		
		// Above MaxEngineRPM in either direction, all drive is cut.
		if (Mathf.Abs (EngineRPM) > Mathf.Abs (MaxEngineRPM)) {
			frontWheel_L.motorTorque = 0;
			frontWheel_R.motorTorque = 0;
			backWheel_L.motorTorque = 0;
			backWheel_R.motorTorque = 0;
		}
		
		// In the air, the front wheels keep 20% of their torque and the rear wheels 10%.
		if (!twoWheelRowsOnGround) {
			frontWheel_L.motorTorque *= 0.2f;
			frontWheel_R.motorTorque *= 0.2f;
			backWheel_L.motorTorque *= 0.1f;
			backWheel_R.motorTorque *= 0.1f;
		}
	}
	
	void decelerateCar(float input)
	{
        if (recordRoute != null)
        {
            recordRoute.Add(gameObject, input, CurrentGear);
        }

		// speedLevel*(EngineTorque/ratio)*(DifferentialRatio/front radius). With speedLevel 1, the
		// first gear, 400 torque, 2.4 and 0.69, this gives about 322.8, made negative by the
		// input.
		float Torqueforce = speedLevel*(EngineTorque / gear [CurrentGear]) * (DifferentialRatio / frontWheel_L.radius);
		zeroBrakeTorque();
				
		// While still rolling forward, the rear gets triple reverse torque and the front half,
		// about -968 and -161 in the example above.
		if(getEngineRPM() > 40f && current_speed > 15.0f) {
			
			
			frontWheel_L.motorTorque = Torqueforce * input*0.5f;
			frontWheel_R.motorTorque = Torqueforce * input*0.5f;
			
			backWheel_L.motorTorque = Torqueforce * input*3;
			backWheel_R.motorTorque = Torqueforce * input*3;
		} else {
			
			// Near standstill the rear reverses at full torque while the front keeps only 2%.
			frontWheel_L.motorTorque = Torqueforce * input*0.02f;
			frontWheel_R.motorTorque = Torqueforce * input*0.02f;
			
			backWheel_L.motorTorque = Torqueforce * input;
			backWheel_R.motorTorque = Torqueforce * input;
		}

		if (Mathf.Abs (EngineRPM) > Mathf.Abs (MaxEngineRPM)) {
			frontWheel_L.motorTorque = 0;
			frontWheel_R.motorTorque = 0;
			backWheel_L.motorTorque = 0;
			backWheel_R.motorTorque = 0;
		}
		
		// Airborne reverse torque is cut to 20% on all four wheels, unlike the 20%/10% split in
		// accelerateCar.
		if (!twoWheelRowsOnGround) {
			frontWheel_L.motorTorque *= 0.2f;
			frontWheel_R.motorTorque *= 0.2f;
			backWheel_L.motorTorque *= 0.2f;
			backWheel_R.motorTorque *= 0.2f;
		}
	}
	
	void zeroBrakeTorque()
	{
		frontWheel_L.brakeTorque = 0;
		frontWheel_R.brakeTorque = 0;
		backWheel_L.brakeTorque = 0;
		backWheel_R.brakeTorque = 0;
	}
	
	void idleCar()
	{
		// Releasing the throttle clears the latch, so the next press restarts the dust window.
		accelerationPressed = false;
		accelerationStart = 0;
		
		zeroBrakeTorque ();
		
		// If no acceleration, set torque on 0
		frontWheel_L.motorTorque = 0;
		frontWheel_R.motorTorque = 0;
		backWheel_L.motorTorque = 0;
		backWheel_R.motorTorque = 0;
	}
	
	/// <summary>
	/// Only changes gear outside the MinEngineRPM–MaxEngineRPM band; inside the band the gear stays
	/// as it is.
	/// </summary>
	void ShiftGears() {
		
		int AppropriateGear;
		
		// Picks the first ratio, highest ratio first, that brings EngineRPM*ratio under the
		// maximum. At 3000 of 3000, only 0.93 gives 2790, so index 5 is chosen; if none fits, the
		// gear stays.
		if (EngineRPM >= MaxEngineRPM) {
			AppropriateGear = CurrentGear;
			
			for (int i = 0; i < gear.Length; i++) {
				if (EngineRPM * gear [i] < MaxEngineRPM) {
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		else if (EngineRPM < MinEngineRPM) 
		{ 
			AppropriateGear = CurrentGear;
			
			// Searches from the lowest ratio upward for the first that lifts EngineRPM*ratio above
			// the minimum. At 500, 2.71 gives 1355, so index 1 is chosen; at 0 or below nothing
			// qualifies and the gear stays.
			for (int j = gear.Length-1;j >= 0; j--) 
			{
				if (EngineRPM * gear [j] > MinEngineRPM) 
				{
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}

	/// <summary>
	/// Builds a new array on each call; the middle pair is included only when sixWheeler is set.
	/// </summary>
	WheelCollider[] GetSelectedWheelColliders() {
		
		if(sixWheeler) {
			WheelCollider[] wheels = {frontWheel_L, frontWheel_R, backWheel_L, backWheel_R, middleWheel_R, middleWheel_L};	
			return wheels;
		} else {
			WheelCollider[] wheels = {frontWheel_L, frontWheel_R, backWheel_L, backWheel_R};
			return wheels;
		}
	}
	
	/// <summary>
	/// Each preset builds one friction curve and writes it to every selected collider's forward and
	/// sideways friction.
	/// </summary>
	void ChangeWheelColliderSettings_Default1 () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 0.01f;
			fc.extremumValue = 1f;
			fc.asymptoteSlip = 0.04f;
			fc.asymptoteValue = 0.6f;
			fc.stiffness = 50000f;
			
			
			wheel.forwardFriction = fc;
			wheel.sidewaysFriction = fc;
		}
	}
	
	void ChangeWheelColliderSettings_Default2 () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 1f;
			fc.extremumValue = 0.02f;
			fc.asymptoteSlip = 2f;
			fc.asymptoteValue = 0.01f;
			fc.stiffness = 800000f;
			
			
			wheel.forwardFriction = fc;
			wheel.sidewaysFriction = fc;
		}
	}
	
	void ChangeWheelColliderSettings_Default3 () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 1f;
			fc.extremumValue = 0.01f;
			fc.asymptoteSlip = 0.6f;
			fc.asymptoteValue = 0.04f;
			fc.stiffness = 6000f;
			
			
			wheel.forwardFriction = fc;
			// WheelFrictionCurve is a struct and forwardFriction already received its copy, so the
			// new stiffness affects only sideways friction.
			fc.stiffness = 4000f;
			wheel.sidewaysFriction = fc;
		}
	}
	
	void ChangeWheelColliderSettings_SlowIce () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 0.01f;
			fc.extremumValue = 20000f;
			fc.asymptoteSlip = 0.01f;
			fc.asymptoteValue = 10000f;
			fc.stiffness = 10.7f;
			
			wheel.forwardFriction = fc;
			// As in Default3, the lower stiffness reaches only the sideways curve.
			fc.stiffness = 0.4f;
			wheel.sidewaysFriction = fc;
		}
	}

	void ChangeWheelColliderSettings_HeavyGrip () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 4f;
			fc.extremumValue = 31300f;
			fc.asymptoteSlip = 1f;
			fc.asymptoteValue = 12111f;
			fc.stiffness = 10.7f;
			
			wheel.forwardFriction = fc;
			fc.stiffness = 0.4f;
			wheel.sidewaysFriction = fc;
		}
	}
	
	void ChangeWheelColliderSettings_Default () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = 1.0f;
			fc.extremumValue = 20000f;
			fc.asymptoteSlip = 2f;
			fc.asymptoteValue = 10000f;
			fc.stiffness = 0.05f;
			
			wheel.forwardFriction = fc;
			wheel.sidewaysFriction = fc;
		}
	}
	
	/// <summary>
	/// The preset Start applies, built from the inspector fields so friction can be tuned without
	/// code changes.
	/// </summary>
	void ChangeWheelColliderSettings_Test () {
		var wheels = GetSelectedWheelColliders ();
		foreach (WheelCollider wheel in wheels) {
			WheelFrictionCurve fc = new WheelFrictionCurve ();
			fc.extremumSlip = WheelExtremumSlip;
			fc.extremumValue = WheelExtremumValue;
			fc.asymptoteSlip = WheelAsymptoteSlip;
			fc.asymptoteValue = WheelAsymptoteValue;
			fc.stiffness = WheelStiffness;
			
			wheel.forwardFriction = fc;
			wheel.sidewaysFriction = fc;
		}
	}
	
	public void explodeCar()
	{
		// Runs once. It swaps the four main wheels for the fake ones, hides both tilt animations,
		// plays the sound and particles, and stamps carExplodeTime.
		if(!carExploded) {
			sfx_Source.Play();
			carExploded = true;
			
			// Only the four main colliders and meshes are switched off; the middle wheels of a six
			// wheeler stay active.
			frontWheel_L.enabled = false;
			backWheel_L.enabled = false;
			frontWheel_R.enabled = false;
			backWheel_R.enabled = false;
			
			mesh_frontWheel_L.active = false;
		 	mesh_frontWheel_R.active = false;
			mesh_backWheel_L.active = false;
			mesh_backWheel_R.active = false;
			
			activateFakeWheels(true);
			
			hideAbouAhmadLeft();
			hideAbouAhmadRight();
			
			activateExplosionParticles();
			
			Globals.instance.cameraScript.Shake();
			
			carExplodeTime = Time.time;
		}
	}
	
	/// <summary>
	/// Zero until explodeCar stamps it, so getCarExplodeTime before an explosion returns the full
	/// Time.time.
	/// </summary>
	private float carExplodeTime = 0;
	
	public float getCarExplodeTime()
	{
		return Time.time - carExplodeTime;
    }

	public int nrOfRotations()
	{
		// The cast applies to totalRotation before the division, so the integer division truncates
		// toward zero: -725.9 gives -725/360 = -2.
		return (int) totalRotation / 360;
	}
	
	/// <summary>
	/// Same test as the boost step in carUpdate: still within boostTime of the start and with a
	/// positive reserve.
	/// </summary>
	public bool isBoostingFinished()
	{
		if (Time.time - boostStartTime < boostTime && getCurrentBoost() > 0f)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The gear parameter hides the gear ratio array. Indices 0 and 1 both read power1, and any
	/// index beyond 5 falls back to power5.
	/// </summary>
	float CalcPower(int gear, float rpm) {
		
		AnimationCurve curve;
		switch (gear) {
		case 0:
			curve = power1;
			break;
		case 1:
			curve = power1;
			break;
		case 2:
			curve = power2;
			break;
		case 3:
			curve = power3;
			break;
		case 4:
			curve = power4;
			break;
		case 5:
			curve = power5;
			break;
		default:
			curve = power5;
			break;
		}
	
		// Scaling by EngineTorque/5000 turns the curve's 5000 peak into EngineTorque at 0 RPM.
		return curve.Evaluate (rpm) * EngineTorque / 5000f;
	}
	
	public System.Collections.ArrayList getCarColliders()
	{
		System.Collections.ArrayList cols = new System.Collections.ArrayList ();
			
		// Takes the first five children of "Colliders" in child order; fewer than five children
		// makes GetChild throw.
		cols.Insert(0,transform.FindChild("Colliders").transform.GetChild(0).collider);
		cols.Insert(1,transform.FindChild("Colliders").transform.GetChild(1).collider);
		cols.Insert(2,transform.FindChild("Colliders").transform.GetChild(2).collider);
		cols.Insert(3,transform.FindChild("Colliders").transform.GetChild(3).collider);
		cols.Insert(4,transform.FindChild("Colliders").transform.GetChild(4).collider);
		return cols;
	}
	
	public System.Collections.ArrayList getWheelColliders()
	{
		System.Collections.ArrayList cols = new System.Collections.ArrayList ();
		
		// Each insert goes to the front, so the list ends front-right, front-left, back-right,
		// back-left, with the middle pair placed before them for a six wheeler.
		cols.Insert(0, backWheel_L.collider);
		cols.Insert(0, backWheel_R.collider);
		cols.Insert(0, frontWheel_L.collider);
		cols.Insert(0, frontWheel_R.collider);
		
		if(sixWheeler)
		{
			// The middle WheelColliders are inserted themselves, while the others go through their
			// collider property.
			cols.Insert(0, middleWheel_L);
			cols.Insert(0, middleWheel_R);
		}
		
		return cols;
	}
}
