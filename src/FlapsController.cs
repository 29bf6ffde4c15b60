/*
 * Maps flap positions onto a UI slider through a static instance set in Awake, so the static
 * methods do nothing until that instance exists. Positions are evenly spaced over the slider's 0
 * to 1 range, and GetFlapPosition turns a slider value back into a step index.
 */
using UnityEngine;

public class FlapsController : MonoBehaviour
{
	public UISlider slider;
	
	private static FlapsController instance;
	private int currentFlap;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
	}
	
	public static void SetNumberOfFlaps(int numberOfFlaps)
	{
		if (instance != null)
		{
            instance.slider.numberOfSteps = numberOfFlaps;
		}
	}
	
	public static void SetFlapPosition(int flapPosition)
	{
		if (instance != null)
		{
			if (flapPosition > 0)
			{
				// Needs numberOfSteps above 1. With 4 steps the step size is 1/3, so position 2
				// sets 0.667.
				float stepSize = 1 / ((float)instance.slider.numberOfSteps - 1);
				instance.slider.value = stepSize * flapPosition;
			}
			else
			{
				instance.slider.value = 0;
			}
		}
	}
	
	public void OnValueChange()
	{
		JoystickController.hitCount = 2;
	}
	
	public static int GetFlapPosition()
	{
		if (instance != null && instance.slider.value > 0)
		{
            float stepSize = 1 / ((float)instance.slider.numberOfSteps - 1);
            
            for (int i = 0; i < instance.slider.numberOfSteps; i++)
            {
            	// Returns the first step at or above the value; with 4 steps, 0.5 gives 2.
            	if (instance.slider.value <= (stepSize * i))
            	{
            		return i;
            	}
            }
		}
		return 0;
	}
}
