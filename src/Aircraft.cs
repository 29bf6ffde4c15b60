/*
 * Passes pilot inputs to a ChopperController found in the scene and reports flight readings from
 * this object. Start polls for the controller until one exists. After that, Update copies the
 * nose, aileron and rudder values to pitch, roll and yaw every frame, and setThrottle sets the
 * next motor input.
 */
using UnityEngine;

public class Aircraft : MonoBehaviour {

	public ChopperController chopper;
	
	public float inputAileron;
	public float inputRudder;
	public float inputNose;

	private void Start(){
		// Polls every 0.1 s; getChopper cancels the polling once a controller is found, so a
		// controller that appears later is still picked up.
		InvokeRepeating("getChopper",0.1f,0.1f);
	}

	private void Update(){
        if(chopper != null) {
            chopper.pitchInput = inputNose;
            chopper.rollInput = inputAileron;
            chopper.yawInput = inputRudder;
        } 
	}
    
        //método pegar controlador do helicoptero
        public void getChopper(){
		chopper = GameObject.FindObjectOfType<ChopperController>();
            if(chopper != null) {
                CancelInvoke("getChopper");
            }
	}
	
	//Método pegar velocidade do helicoptero
	public float GetAirspeedKnots(){
		if (this.gameObject.GetComponent<Rigidbody>() != null)
		{
			// Vertical velocity is zeroed first, so only horizontal speed counts: velocity (3, 5,
			// 4) gives 5 m/s × 1.94 = 9.7 knots.
			return new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z).magnitude * Conversions.MeterPerSecondToKnots;
		}
		return 0f;
	}
	
    //Metodo redefinir motor do helicoptero
    public void setThrottle(float value){
        if(chopper != null) {
            chopper.motorInputNext=value;
        }
    }
    //Método pegar altitude do helicoptero
    public float getAltitude() {
        return this.transform.position.y;
    }

    public float GetRateOfClimbFPM(){
		if (this.gameObject.GetComponent<Rigidbody>() != null)
		{
			// Example: a 1 m/s climb gives 1 × 3.28 × 60 = 196.8 feet per minute.
			float m_ROCFPM = this.gameObject.GetComponent<Rigidbody>().velocity.y;
			m_ROCFPM *= Conversions.MetersToFeet; // Convert to feet
			m_ROCFPM *= 60.0f; // Convert to fpm		
			return m_ROCFPM;
		}
		return 0f;
	}
}
				
public class Conversions {
	public static float MeterPerSecondToKnots = 1.94f;
	public static float MetersToFeet = 3.28f;
}
