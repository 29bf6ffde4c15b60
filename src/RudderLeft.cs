using UnityEngine;

/// <summary>
/// Same press handling as RudderRight, but it moves the rudder the other way.
/// </summary>
public class RudderLeft : RudderRight
{
	// Update is called once per frame
	void Update ()
    {
        if (isPressing)
        {
            JoystickManche.rudderButton -= speed;
        }
	}
}
