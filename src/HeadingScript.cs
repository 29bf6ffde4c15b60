/*
 * Turns a heading indicator to follow the aircraft's yaw and looks up the Aircraft each Update
 * until one is found. Cockpit instances rotate their own transform about y from the start
 * rotation, scaled by multiplier. Other instances copy the yaw into the z angle of the separate
 * pointer.
 */
using UnityEngine;

public class HeadingScript : MonoBehaviour
{
    public Transform ponteiro;
    Aircraft aviao;
    public bool isCockpit;
	public float multiplier = 1.0f;
    Vector3 startRotation;
    Vector3 newRotation;

    Vector3 rotationHeading = Vector3.zero;

    void Start()
    {
        startRotation = transform.localEulerAngles;
    }
	void Update()
    {
        if (aviao)
        {
            if (isCockpit)
            {
                newRotation.x = startRotation.x;
                newRotation.y = startRotation.y + (aviao.transform.localEulerAngles.y )* multiplier;
                newRotation.z = startRotation.z;

                transform.localEulerAngles = newRotation;
            }
            else
            {
                rotationHeading.z = aviao.transform.localEulerAngles.y;
                ponteiro.transform.localEulerAngles = rotationHeading;
            }
        }
        else
        {
            aviao = FindObjectOfType<Aircraft>();
        }
	}

    
}
