using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one helicopter from motorInput, rollInput, pitchInput and yawInput, which it reads but
/// does not set from devices: forces and rotation in FixedUpdate, rotor and throttle easing in
/// Update, sound and smoke alongside.
/// </summary>
public class ChopperController : MonoBehaviour {

	//the user wants to see demo gui
	public bool demoGUI = false;
	//user can enable/disable input
	[HideInInspector]
	public bool inputEnabled = true;
	//whether the engine is running
	[HideInInspector]
	public bool engineRunning = false;

	//Whether the user has inverted controls
	[HideInInspector]
	public bool invertedControls = false;

	//these are all of the possible helicopter inputs
	[HideInInspector]
	public float motorInput = 0f;
	[HideInInspector]
	public float rollInput = 0f;
	[HideInInspector] 
	public float yawInput = 0f;
	[HideInInspector]
	public float pitchInput = 0f;

	//these affect helicopter speed
	public float EngineTorque = 50000f;
	public float idleEngineTorque = 5000f;
	public float YawTorque = 20000f;
	public float RollTorque = 100f;
	public float PitchTorque = 100f;
	public float StallMultiplier = 500f;
	public float MaxRaisingSpeed = 15f;
	public float MaxYawSpeed = 1f;
	public float deaccelerationYawSpeed = 500000f;
	
	//the speed of which the helicopter is altitudeSpeed
	private float altitudeSpeed;
	//pitch of helicopter
	[HideInInspector] 
	public float pitchRate;
	//the speed of which the helicopter is falling
	private float fallG;
	//time to boot engines
	public float engineBootTime = 2f;
	//center of mass
	public Transform COM;
	// Height above the terrain
	public float altitude;
	// Airspeed up/down in the direction that the helicopter is pointing
	public float airSpeed;
	// Gyro is the current pitch of the helicopter
	public float gyro;
	//Propeller Follows
	public GameObject MainPropellerSpinning;
	public GameObject TailPropellerSpinning;
	public GameObject MainPropeller;
	public GameObject TailPropeller;
	public float PropellerRPM;
	public float maxRPM;
	//SOUNDS
	GameObject EngineStart;
	public AudioClip EngineStartSound;
	GameObject EngineIdle;
	public AudioClip EngineIdleSound;
	GameObject EngineHard;
	public AudioClip EngineHardSound;
	GameObject EngineHardG;
	public AudioClip EngineHardGSound;
	GameObject EngineCrash;
	public AudioClip EngineCrashSound;
	//LANDING EFFECTS
	public bool Landing = false;
	//Landing Gear Prefab
	public GameObject LandingGear;
	//Ground Smoke Prefab
	public GameObject GroundSmoke;
	
	//This texture will be the underlay for the centered altitude indicator. It has to be super wide.
	public Texture2D altitudeIndicator;
	
	//This texture will be the overlay, and will always stay centered.
	public Texture2D arrowIndicator;
	
	//This texture will be the graph paper type background from the L.O.D.
	public Texture2D altitudeScale;
	
	
	//Schedule some Values
	public float PropellerRPMNext;
	public float motorInputNext;

	//Rotation
	public float rotationZ;
    
    public ParticleEmitter[] partExaust;
	private int ctdRool = 0;
	private int ctdPitch = 0;
	private bool roolPositive = false;
	private bool pitchPositive = false;
	public ArrayList groundParticles;
	//is the helicopter landed?
	public static bool isLanded = true;
	//dashbord display
	public bool dashBoard = true;
	
	void Start () {
		//Adjut the CenterOfMass for the Physics2
		GetComponent<Rigidbody>().centerOfMass = new Vector3(COM.localPosition.x * transform.localScale.x, COM.localPosition.y * transform.localScale.y, COM.localPosition.z * transform.localScale.z);
		
		//schedule the engine starting
		StartCoroutine(StartEngine());

		//schedule the smoke instantiation
		InvokeRepeating("SmokeInstantiating", 0.05f , 0.05f);
	}
	
	/// <summary>
	/// Rotors and sound start at once, but Engine, Audio and smoke stay idle until engineRunning
	/// turns true after engineBootTime.
	/// </summary>
	public IEnumerator StartEngine() {
			//start coroutine for the sounds
			StartCoroutine(SoundsInit());
			
			//reset PropellerRPM
			PropellerRPM = 0;
			//Activate Propellers
			MainPropeller.SetActive(true);
			TailPropeller.SetActive(true);
			
			//wait for the engine to boot
			yield return new WaitForSeconds(engineBootTime);
			
			// Engine has started! So we set the variable now.
			engineRunning = true;
	}
	
	public IEnumerator SoundsInit()
	{
		//Create Start Engine 3D Sound
		EngineStart = new GameObject("EngineStart");
		//Position it at the centre of our helicopter
		EngineStart.transform.position = transform.position;
		//Then make it a child of the Helicopter so it follows it around.
		EngineStart.transform.parent = transform;
		EngineStart.AddComponent<AudioSource>();
		EngineStart.audio.minDistance = 100;
		EngineStart.audio.clip = EngineStartSound;
		EngineStart.audio.Play();
		// EngineStartSound must be assigned. The object removes itself when the clip ends, which
		// is why Audio tests EngineStart before touching it.
		Destroy(EngineStart, EngineStartSound.length);

		yield return new WaitForSeconds(engineBootTime);

		//Create Idle Engine 3D Sound
		EngineIdle = new GameObject("EngineIdle");
		//Position it at the centre of our helicopter
		EngineIdle.transform.position = transform.position;
		//Then make it a child of the Helicopter so it follows it around.
		EngineIdle.transform.parent = transform;
		EngineIdle.AddComponent<AudioSource>();
		EngineIdle.audio.minDistance = 100;
		// The looping sources start silent and Audio eases their volume in.
		EngineIdle.audio.volume = 0f;
		EngineIdle.audio.clip = EngineIdleSound;
		EngineIdle.audio.Play();
		EngineIdle.audio.loop = true;
		
		//Create Normal Engine 3D Sound
		EngineHard = new GameObject("EngineHard");
		EngineHard.transform.position = transform.position;
		EngineHard.transform.parent = transform;
		EngineHard.AddComponent<AudioSource>();
		EngineHard.audio.minDistance = 100;
		EngineHard.audio.volume = 0f;
		EngineHard.audio.clip = EngineHardSound;
		EngineHard.audio.Play();
		EngineHard.audio.loop = true;

		//Create Over Speed Engine 3D Sound
		EngineHardG = new GameObject("EngineHardG");
		EngineHardG.transform.position = transform.position;
		EngineHardG.transform.parent = transform;
		EngineHardG.AddComponent<AudioSource>();
		EngineHardG.audio.minDistance = 100;
		EngineHardG.audio.volume = 0f;
		EngineHardG.audio.clip = EngineHardGSound;
		EngineHardG.audio.Play();
		EngineHardG.audio.loop = true;
	}
	
	void Update() {
	    //Calculating the Propeller Speed
	    PropellerRPMNext = 25 * 0.60f + 25 * motorInput * 0.40f;
		maxRPM = 500f;
	    
	    /* Variation Vitesse des propellers a un rythm en fonciton des inputs*/
		float speed = 0.01f;
		// Steps 0.01 per frame only while the gap exceeds 0.011, so it settles near the target
		// instead of swinging past it; 0 to 1 takes about 100 frames.
		if (Mathf.Abs(motorInput - motorInputNext) > speed + speed*0.10f) {
			motorInput = motorInput < motorInputNext ? motorInput + speed : motorInput - speed;
		}
		float propSpeed = 0.30f;
		// Same easing at 0.3 per frame with a 0.33 dead band; 0 to 15 takes about 50 frames.
		if (Mathf.Abs(PropellerRPM - PropellerRPMNext) > propSpeed + propSpeed*0.10f) {
			PropellerRPM = PropellerRPM < PropellerRPMNext ? PropellerRPM + propSpeed : PropellerRPM - propSpeed;
		}

	    // Floor of 1 keeps the rotors visibly turning at all times.
	    PropellerRPM = PropellerRPM < 1 ? 1 : PropellerRPM;
	}
	
	void FixedUpdate() {
		//the follows function organize the helicopter functions
		Engine();
		Audio();
		Propellers();
		OtherPhysics();
	}

	void Engine() {
		//the altitute speed is based on the Y vector
		altitudeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).y;

		//only move the chopper if the engine is running
		if (engineRunning) 
		{
			//if the user has given any input then we can add that torque, otherwise we should add the idle engine torque (which has less power)
			if (motorInput != 0)
			{
				//if the speed of the chopper is lower than the max, add a towerque for moving the altitude
				if (altitudeSpeed < MaxRaisingSpeed) {
					GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * (EngineTorque * motorInput));
				}
			} else {
					GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * idleEngineTorque);
			}
			
			// Choppers Fleches & House Position
			float correctSens = transform.localEulerAngles.z;
			if (Mathf.Abs(correctSens >= 180 ? 360 - correctSens : correctSens) > 2.5f) {
				float turnDirection = correctSens >= 0 && correctSens < 180 ? -1 : 1;
				correctSens = correctSens >= 0 && correctSens  < 180 
					? correctSens / 180 
					: (360 - correctSens) / 180;
				
				yawInput = yawInput / 2;
				yawInput += correctSens * turnDirection * 3;
			}
			
			// isLanded is static, so every chopper instance shares it; while set, no rotation is
			// applied.
			if (isLanded) {
				rollInput = 0;
				pitchInput = 0;
				yawInput = 0;
			}

			//testing a limit for the inputs
			yawInput = yawInput > 1 ? 1 : yawInput < -1 ? -1 : yawInput;
			rollInput = rollInput > 1 ? 1 : rollInput < -1 ? -1 : rollInput;
			pitchInput = pitchInput > 1 ? 1 : pitchInput < -1 ? -1 : pitchInput;

			float s = transform.forward.z >= 0 ? 1 : -1;
			float s2 = transform.forward.z >= 0 ? 1 : 1;
		 	s = s2;

			// s and s2 are always 1 and Vector3.forward's x and y are 0, so v reduces to (0, 0,
			// rollInput) degrees per physics step.
			Vector3 v = new Vector3(
				Vector3.forward.x * (transform.forward * -rollInput).x,
				Vector3.forward.y * (transform.forward * -rollInput).y,
				s2 * rollInput * s2
			);
			// This reduces likewise to (pitchInput, 0, 0).
			Vector3 v2 = new Vector3(
				s * pitchInput * s,
				Vector3.right.y * (transform.right * pitchInput).y,
				Vector3.right.z * (transform.right * pitchInput).z
			);
			// Only the y term survives, scaled by transform.up.y, so yaw weakens as the craft
			// tilts and vanishes on its side.
			Vector3 v3 = new Vector3(
				Vector3.up.x * (transform.up * yawInput).x,
				Vector3.up.y * (transform.up * yawInput).y,
				Vector3.up.z * (transform.up * yawInput).z
			);
			
			//apply these changes to the transform's rotation
			transform.Rotate(v);
			transform.Rotate(v2);
			transform.Rotate(v3);
		}
	}

	void Audio()
	{
		//update the audio volumes if the engine is running
		if (engineRunning) {
			//remove the starting engine volume gradually
			if (EngineStart) {
				// In FixedUpdate Time.deltaTime is the fixed step, so the start sound fades at one
				// unit of volume per second.
				EngineStart.audio.volume -= Time.deltaTime;
			}
			
			//the temp is the motorinput * 2, sort of for testing. The pitch for the engine shouldn't go above 0.8 first untill the motorinput is above 0.9
			float temp = motorInput * 2f;
			temp = temp > 0.8f ? 0.8f : temp;
			temp = motorInput >= 0.9f ? 1 : temp;
			
			//variable so we can tweak the volume, set to 30%
			float maxVolume = 0.3f;
			//sets the volume lower if the chopper is idle
			float volume =  temp * maxVolume;
			

			// Pitch held within 0.8 to 1 and eased at twice the step per call.
			EngineIdle.audio.pitch = Mathf.Lerp(EngineIdle.audio.pitch, Mathf.Clamp(temp, 0.8f, 1f), Time.deltaTime * 2.0f);
			// Idle volume stays within 0.15 to 0.24; the hard loop below spans 0.15 to 0.3.
			EngineIdle.audio.volume = Mathf.Lerp(EngineIdle.audio.volume, Mathf.Clamp(volume, maxVolume*0.5f, maxVolume*0.8f), Time.deltaTime * 2.0f);

			// Set directly, not eased, and scaled by tilt: volume 0.3 at pitchRate 25 gives 0.3,
			// while nose-up tilt or zero throttle drops it to the 0.075 floor.
			EngineHardG.audio.volume = Mathf.Clamp(volume * pitchRate / 25, maxVolume * 0.25f, maxVolume);
			EngineHard.audio.pitch = Mathf.Lerp(EngineHard.audio.pitch, Mathf.Clamp(temp, 0.8f, 1f), Time.deltaTime * 2.0f);
			EngineHard.audio.volume = Mathf.Lerp(EngineHard.audio.volume, Mathf.Clamp(volume, maxVolume*0.5f, maxVolume), Time.deltaTime * 2.0f);
		}
	}
	
	/// <summary>
	/// Null checks are needed because these sources exist only after SoundsInit's wait; EngineStart
	/// is left out as it removes itself.
	/// </summary>
	public void destroySounds(){
		if (EngineIdle != null) {
			EngineIdle.audio.Stop();
			Destroy(EngineIdle);
		}
		
		if (EngineHard != null) {
			EngineHard.audio.Stop();
			Destroy(EngineHard);
		}

		if (EngineHardG != null) {
			EngineHardG.audio.Stop();
			Destroy(EngineHardG);
		}
	}
    
	//this is the propellers rotating
	void Propellers() {
		//simply rotate the propellers around on the Z axis by the add of rpm
		MainPropeller.transform.Rotate(new Vector3(0f, 0f, PropellerRPM));
		TailPropeller.transform.Rotate(new Vector3(0f, 0f, PropellerRPM));
	}
	
	void OtherPhysics()
	{
	    //figure out the pitch of the helicopter
		if (transform.localEulerAngles.x < 180) pitchRate = transform.localEulerAngles.x;
		else pitchRate = transform.localEulerAngles.x - 360;

	    //set the fall multiplier and apply that force to the chopper
	    fallG = Mathf.Abs(pitchRate) * StallMultiplier; 
	    GetComponent<Rigidbody>().AddForce(-Vector3.up * fallG);
	}

	void SmokeInstantiating() {
		if (engineRunning) {
			//apply new sizes to exhaust gas particle emitters
			if (partExaust != null && partExaust.Length > 0) {
				for (int i = 0; i < partExaust.Length; i++) {
					if (partExaust[i] != null) {
						// Exhaust sizes scale with throttle and shrink to zero at motorInput 0.
						partExaust[i].minSize = 0.25f * motorInput;
						partExaust[i].maxSize = 1f * motorInput;
					}
				}
			}

			//create the ground particles list
			if (groundParticles == null) {
				groundParticles = new ArrayList();
			}

			//this is a new rotation, kinda
			Quaternion temp = Quaternion.identity;
			temp.eulerAngles = new Vector3 (0f, Random.Range (0f, 355.5f), 0f);

			
			//instantiate ground smoke
			RaycastHit hit;
			Vector3 pos = transform.position;
			// The ray starts 0.1 above the pivot and looks 20 units along the craft's own down, so
			// smoke and Landing mean ground within reach, not contact.
			pos.y += 0.1f;
			if (Physics.Raycast(pos, transform.TransformDirection(-Vector3.up), out hit, 20f)) {
				// Sizes are written on the prefab's emitter so the copy made below starts with
				// them.
				ParticleEmitter tempPartEmitter = GroundSmoke.GetComponent<ParticleEmitter>();
				tempPartEmitter.minSize = 4f * motorInput;
				tempPartEmitter.maxSize = 15f * motorInput;

			    Instantiate(GroundSmoke, hit.point, temp);
				Landing = true;
			}
			else Landing = false;
		}
	}

	void OnCollisionEnter(Collision collision) {
		// Any contact sets this and any separation clears it, even if another contact remains.
		isLanded = true;
	}

	void OnCollisionExit(Collision collisionInfo) {
		isLanded = false;
	}
}
