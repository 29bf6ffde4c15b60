/*
 * Turns player input into aileron, nose and rudder values for the first Aircraft found in the
 * scene, once per physics step. On mobile the input is either a smoothed, calibrated tilt reading
 * or the touch stick. Elsewhere the Roll, Pitch and yaw axes are read, and the touch stick is used
 * when roll and pitch are both zero. Each value is clamped to ±1, tiny roll and yaw values are
 * zeroed, and the stick position is also written to the static axis.
 */
using UnityEngine;

public class JoystickManche : JoystickController {

	public static float rudderButton = 0;
	float manualX = 0;
	float manualY = 0;
	float manualZ = 0;
	public UILabel debugguer;

    public static bool usingAccelerometer = true;

    Aircraft aircraft; 
    
    float max = 1f;
    float min = 0.01f; 
    public static Vector2 axis = Vector2.zero;

    Vector3 accel = Vector3.zero;
    Vector3 prev = Vector3.zero;
    float kFilterFactor = 0.4f;

    void FixedUpdate() {
        // Until an Aircraft exists, each step only searches for it and sends nothing.
        if(this.aircraft == null) {
            this.aircraft = FindObjectOfType<Aircraft>();
            return;
        }

        if(DevicePlatform.IsMobile()) {
            if(usingAccelerometer) { 
                controllerAccelerometer();
            } else { 
                controllerManche();
            }
        } else {
            controllerSetas(); 
            if(manualX == 0 && manualY == 0) {
                controllerManche();
            }
        }

        manualX = manualX > max ? max : manualX < -max ? -max : manualX;
        manualY = manualY > max ? max : manualY < -max ? -max : manualY;
        manualZ = manualZ > max ? max : manualZ < -max ? -max : manualZ;

        // Dead zone: roll or yaw below 0.01 in size becomes 0; pitch is not filtered.
        manualX = Mathf.Abs(manualX) < min ? 0 : manualX;
        manualZ = Mathf.Abs(manualZ) < min ? 0 : manualZ;

        if (debugguer) {
            debugguer.text = " manualX: " + manualX + " manualY: " + manualY + " manualZ: " + manualZ;
        }

        aircraft.inputAileron = manualX;
        aircraft.inputNose = manualY;
        aircraft.inputRudder = manualZ;
    }

    void controllerAccelerometer() {
        // Low-pass filter taking 40% of the new reading and 60% of the previous output; e.g.
        // previous 0.5 and reading 1.0 give 0.7.
        this.accel.x = Input.acceleration.x * this.kFilterFactor + (1-this.kFilterFactor) * this.prev.x; //eixo x
        this.prev.x = this.accel.x;

        this.accel.y = Input.acceleration.y * this.kFilterFactor + (1-this.kFilterFactor) * this.prev.y; //eixo y
        this.prev.y = this.accel.y;

        float calibration = accel.y - CalibrationManager.calibrationValue;

        // When the offset reading is on the same side of zero as the calibration value, the
        // remaining travel is stretched to full range; e.g. calibration 0.5 and reading 0.75 give
        // 0.25/0.5 = 0.5.
        if(calibration > 0 && CalibrationManager.calibrationValue > 0 ||
            calibration < 0 && CalibrationManager.calibrationValue < 0){
            accel.y = calibration/(1f-Mathf.Abs(CalibrationManager.calibrationValue));
        } else { 
            accel.y = calibration;
        }
                
        if(accel.sqrMagnitude > 1) { 
            accel.Normalize();
        }
        
        // At a 0.02 s step this multiplies by 0.8, so the normalized tilt gives at most 0.8.
        accel *= Time.deltaTime * 40f;
        
        manualX = -accel.x;
        manualY = accel.y;
        // In tilt mode, yaw comes only from the static rudderButton value.
        manualZ = rudderButton;
        JoystickManche.axis.x = manualX;
        JoystickManche.axis.y = manualY;
    }

    void controllerManche() {
        // Touch output is limited to 60% of max, while axis still receives the unscaled stick
        // reading.
        float speed = max * 0.6f;
        manualX = this.getInputTouchNormalized().x * speed;
        manualY = this.getInputTouchNormalized().y * speed;
        JoystickManche.axis.x = this.getInputTouchNormalized().x;
        JoystickManche.axis.y = this.getInputTouchNormalized().y;
    }
    
    void controllerSetas() {
        bool xouY = false;
        // The flag is static, so this turns tilt control off for every instance.
        usingAccelerometer = false;
        manualX = Input.GetAxis("Roll");
        manualY = Input.GetAxis("Pitch");
        manualZ = Input.GetAxis("yaw");
        JoystickManche.axis.x = manualX;
        JoystickManche.axis.y = manualY;

        if(manualX != 0)
            xouY = true;
        if(manualY != 0)
            xouY = true;
        if(manualZ != 0)
            xouY = true;

        // Any key input moves the on-screen stick to match, mapping −1..1 to 0..1; e.g. roll −0.5
        // gives 0.25.
        if(xouY) {
            float x = (this.manualX+1f)/2f;
            float y = (this.manualY+1f)/2f;
            this.setPositionZeroAUm(x, y);
        }
    }

	public override void clicked() {
	}
	
	public override void init() {
	}
}
