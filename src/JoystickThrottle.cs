/*
 * Reads a throttle level from the vertical position of its touch stick, with number keys as an
 * override, and cycles through aircraft cameras when clicked. After init it polls every 0.05 s
 * until an Aircraft exists. It then swaps in the one-engine stick graphics, collects the cameras
 * and resets the stick.
 */
using UnityEngine;

public class JoystickThrottle : JoystickController {
	int CurrentCameraIndex = 0;
	AircraftCamera[] AircraftCameras;
	float throttle;
	float oldThrottle;
	public GUITexture areaOneEngine;
	public GUITexture directionalOneEngine;

	public override void init() {
		 InvokeRepeating("getPlane", 0.05f, 0.05f);
	}

	void getPlane() {
		Aircraft aircraft = FindObjectOfType<Aircraft>();
		if(aircraft == null) {
			return;
		}

		this.CancelInvoke("getPlane");

		this.areaOneEngine.enabled = false;
		this.directionalOneEngine.enabled = false;
		this.joypadArea.enabled = false;
		this.joypadDirectional.enabled = false;
		
		this.joypadArea = areaOneEngine;
		this.joypadDirectional =  directionalOneEngine;

		this.joypadArea.enabled = true;
		this.joypadDirectional.enabled = true;

		this.redimesionJoypad();

		AircraftCameras = FindObjectsOfType(typeof(AircraftCamera)) as AircraftCamera[];
		this.setPositionZeroAUm(0, 0);
	}

	void Start () {
		
	}
	
	void FixedUpdate () {
		// Maps stick height −1..1 to 0..1; keys are checked only while the stick is unchanged
		// since the last step.
		float y = (this.getInputTouchNormalized().y+1f)/2f;

		if(y == oldThrottle) {
			for(int i = 0; i < 10; i++) {
				if(Input.GetKey(string.Empty+i)) {
					// Key n sets n/10, except 0, which means full throttle; e.g. key 3 gives 0.3.
					this.throttle = i/10f;
					if(i == 0)
						this.throttle = 1;
					this.setPositionZeroAUm(0, this.throttle);				
				}
			}
		} else {
			this.throttle = y;
			this.oldThrottle = this.throttle;
		}  
	}

	public override void clicked() {
		int previousCameraIndex = CurrentCameraIndex;
		CurrentCameraIndex++;
		// Wraps to the first camera after the last; AircraftCameras is filled only once getPlane
		// has found an aircraft.
		if (CurrentCameraIndex >= AircraftCameras.Length)
		{
			CurrentCameraIndex = 0;
		}
		AircraftCameras[previousCameraIndex].SetCameraActive(false);
		AircraftCameras[CurrentCameraIndex].SetCameraActive(true);
	}
}
