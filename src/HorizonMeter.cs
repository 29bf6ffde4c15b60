/*
 * Drives an attitude indicator from the aircraft's pitch and bank. It updates at most once per
 * 0.05 s of accumulated step time and searches for the Aircraft until one is found. Cockpit
 * instances rotate the inclinometer by both bank and pitch. With isNotRotation, they rotate it by
 * bank only and slide it by pitch. Other instances set pitch on the inclinometer and bank on its
 * parent.
 */
using UnityEngine;

public class HorizonMeter : MonoBehaviour
{
    Aircraft aviao;
    public GameObject inclinometer;
    public bool isCockpit;
    Vector3 startRotation;
    Vector3 startPosition;
    Vector3 newRotation;
    Vector3 newPosition;
    public bool isNotRotation;
    public float maxDeslocY;
    float ctrlTime;


    void Start()
    {
        startRotation = inclinometer.transform.localEulerAngles;
        startPosition = inclinometer.transform.localPosition;

        newRotation = startRotation;
        newPosition = startPosition;
    }
	void FixedUpdate () 
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step, the work
        // runs on every third call.
        ctrlTime += Time.deltaTime;

        if (ctrlTime < 0.05f)
            return;

        ctrlTime = 0;


        if (aviao)
        {
            if (isCockpit)
            {
                newRotation.x = startRotation.x;
                newRotation.y = startRotation.y- aviao.transform.localEulerAngles.z;
                if (!isNotRotation)
                {
                    newRotation.z = startRotation.z + aviao.transform.localEulerAngles.x;
                }
                else
                {
                    newRotation.z = startRotation.z;
                    float ctrlX = aviao.transform.localEulerAngles.x;
                    // Maps 0 to 360 onto -180 to 180 so the two pitch directions get opposite
                    // signs, then divides by 180. For example, 350 becomes -10 and then -0.056,
                    // which moves z by 0.056 × maxDeslocY.
                    ctrlX = (ctrlX > 180) ? ctrlX - 360 : ctrlX;
                    ctrlX /= 180;

                    newPosition.z = startPosition.z + maxDeslocY* ctrlX * -1;

                    inclinometer.transform.localPosition = newPosition;
                }
                inclinometer.transform.localEulerAngles = newRotation;
            }
            else
            {
                inclinometer.transform.localRotation = Quaternion.Euler(270f- aviao.transform.localEulerAngles.x,180f,0f);
                inclinometer.transform.parent.transform.localRotation = Quaternion.Euler(0, 0, aviao.transform.localEulerAngles.z);
            }

        }
        else
        {
            aviao = FindObjectOfType<Aircraft>();
        }
	}
}
