using UnityEngine;

/// <summary>
/// Turns the gauge by an angle from propeller RPM relative to the start rotation.
/// </summary>
public class RPMScript : MonoBehaviour 
{
    Vector3 startRotation;
    Vector3 newRotation;

    Aircraft aviao;
    float maxRPM;
   


    // Use this for initialization
    void Start () 
    {
        startRotation = transform.localEulerAngles;
        newRotation = startRotation;

       // The Aircraft lookup waits one second; until then FixedUpdate does nothing.
       Invoke("Init", 1);
    }

    void Init()
    {
        if(aviao == null)
        {
            aviao = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));
        }


    }


    void FixedUpdate () 
    {
       if( aviao != null) {
            // To get "MaxRPM", just check the Chopper Controller 
            maxRPM = aviao.chopper.maxRPM;
        }

    
        if (aviao != null)
        {
            // At full RPM this is 360, and dividing by 1.8 gives 200 degrees past the start angle.
            float rpmAngle = (360 / maxRPM) * aviao.chopper.PropellerRPM;
            newRotation.x = startRotation.x;
            newRotation.y = startRotation.y + (rpmAngle / 1.8f);
            newRotation.z = startRotation.z;
            transform.localEulerAngles = newRotation;
        }

    }
}
