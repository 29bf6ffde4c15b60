using UnityEngine;

/// <summary>
/// While held, adds speed to the shared rudder value each frame; release sets it to zero.
/// </summary>
public class RudderRight : MonoBehaviour
{
	public bool isPressing = false;
    public float speed = 0.005f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isPressing)
        {
            JoystickManche.rudderButton += speed;
        }
	}

	public void OnPress(bool isPressed)
	{
		isPressing = isPressed;
		
        if (!isPressing)
        {
            // Release resets the rudder to centre rather than easing back.
            JoystickManche.rudderButton = 0;
        }
	}

	public void clicked()
	{
	}
}
