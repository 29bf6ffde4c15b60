/*
 * Smooths the device's normalized Y acceleration in FixedUpdate. The static Calibrate copies that
 * smoothed value into calibrationValue, and scales it by 0.75 when its magnitude is above 0.75.
 */
using UnityEngine;

public class CalibrationManager : MonoBehaviour {

    public static float calibrationValue = 0;  

     private static float accelY;  
    private static float prevY;  
    static float kFilterFactor = 0.5f;  
    

	// Use this for initialization
	void Start () {
		
	}

    public static void  Calibrate()
    {
        calibrationValue = accelY;
        if (Mathf.Abs(calibrationValue) > 0.75f)
            calibrationValue *= 0.75f;
    
    }

    void FixedUpdate() 
    {  
        // Averages the new sample and the previous value half and half; e.g. previous 0.2 and
        // sample 0.6 give 0.4.
        accelY = (Input.acceleration.normalized.y * kFilterFactor) +   
                    ((1.0f - kFilterFactor) * prevY);  
        prevY = accelY;  
    }  
}
