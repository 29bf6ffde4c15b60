/*
 * Feeds the aircraft a 0 to 1 throttle every physics step. The base value is the slider value
 * stored in input0To1. On non-mobile platforms the number keys override it, then forcedInput0to1
 * when it is nonzero, then the updateForcedInput flag. getPlane repeats every 0.05 s until an
 * Aircraft exists, then cancels itself and takes the slider. The final value is also published in
 * actualThrottle.
 */
using UnityEngine;

public class ThrottleController : MonoBehaviour
{
    public static float forcedInput0to1 = 0;
    public static float actualThrottle = 0;
    public static bool updateForcedInput = false;
    public static float forcedThrottleOnFire;
	
    AircraftCamera[] AircraftCameras;
	
    private float throttle;
    private float oldThrottle;
    private bool recordingReplay;


	
	[HideInInspector]
	public UISlider slider;
	[HideInInspector]
	public float input0To1;
	
	public UISprite colorBar;
	
	Aircraft aircraft;
    float oldInput;

	
    public static int indiceOnFire = -1;
	
	public GameObject areaOneEngine;
	
	private void getPlane()
	{
        aircraft = FindObjectOfType<Aircraft>();

        if (aircraft == null)
            return;

		indiceOnFire = -1;
		CancelInvoke("getPlane");

		slider = areaOneEngine.GetComponent<UISlider>();
	}

    void Start()
    {
        InvokeRepeating("getPlane", 0.05f, 0.05f);
    }
	
	void FixedUpdate()
	{
		throttle = input0To1;

        // Nothing is applied to an aircraft until getPlane has found one.
        if (aircraft == null)
            return;

        if (!DevicePlatform.IsMobile())
        {
            for (int i = 0; i < 10; i++)
            {
                if (Input.GetKey("" + i))
                {
                    throttle = i / 10.0f;
                    // Keys 1 to 9 give 0.1 to 0.9, and key 0 gives full throttle. When several
                    // keys are held, the highest-numbered one wins, so key 0 counts only when held
                    // alone.
                    if (i == 0) throttle = 1;

                    input0To1 = throttle;
                    slider.value = throttle;
                }
            }
        }
        
        // A nonzero forced value is applied once and then cleared, so zero cannot be forced
        // through this block.
        if(forcedInput0to1 != 0)
        {
            input0To1 = forcedInput0to1;
            throttle = input0To1;
            slider.value = throttle;
	
            forcedInput0to1 = 0;
        }
		
        if (updateForcedInput && slider != null)
        {
            updateForcedInput = false;
            // This reads forcedInput0to1 after the block above. If that block used a value in the
            // same step, this applies zero; it is the only path here that sets zero.
            throttle = forcedInput0to1;
            input0To1 = throttle;
            slider.value = throttle;
        }
		
        actualThrottle = throttle;
        aircraft.setThrottle(throttle);
		
        oldInput =throttle;
		
        if(oldInput != 0 && !recordingReplay)
        {
            recordingReplay = true;
        }
	}
	
    public void onValueChange()
	{
		if (slider != null)
		{
			input0To1 = slider.value;
			// Alpha runs from 0.35 when empty to 0.75 when full; half throttle gives 0.55.
			colorBar.alpha = Mathf.Lerp(0.35f, 0.75f, slider.value);
		}
		JoystickController.hitCount=2;
	}

}
