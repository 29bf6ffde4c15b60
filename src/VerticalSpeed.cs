/*
 * Shares the aircraft's climb rate in feet per minute through the static rateOfClimb and turns a
 * needle for it. Each frame it searches for the Aircraft until one is found.
 */
using UnityEngine;

public class VerticalSpeed : MonoBehaviour
{
    public Transform ponteiro1;
    Aircraft aviao;

    float speed;

    Vector3 rotationVertical = Vector3.zero;
    public static float rateOfClimb;

	float nextAngle;
	float kFilterFactor = 0.25f;
	public bool isCockpit;

    void Start()
    {
		
    }

    void LateUpdate()
    {
        if (aviao)
        {

            float newSpeedRaw = aviao.GetRateOfClimbFPM();
            // The shared value is stored before clamping, so readers get the full rate.
            rateOfClimb = newSpeedRaw;

            newSpeedRaw = (newSpeedRaw > 0) ? (newSpeedRaw > 2000) ? 2000 : newSpeedRaw : (newSpeedRaw < -2000)? -2000 : newSpeedRaw;
                
            // The rate is clamped to ±2000 fpm, which maps to 0 to ∓180 degrees; 1000 fpm targets
            // -90.
            nextAngle = -180 * newSpeedRaw / 2000;
            float ctrlAngle = 1.0f;

            // Within 2 degrees of the target the needle holds still. Otherwise it blends a quarter
            // of a 1-degree step, so it moves at most 0.25 degrees per frame.
            if (Mathf.Abs(nextAngle - rotationVertical.z) > ctrlAngle * 2)
            {
                float next = (nextAngle > rotationVertical.z) ? rotationVertical.z + ctrlAngle : rotationVertical.z - ctrlAngle;
                rotationVertical.z = next * kFilterFactor + (1 - kFilterFactor) * rotationVertical.z;
            }

            ponteiro1.transform.localEulerAngles = rotationVertical;
        }
        else
        {
            aviao = FindObjectOfType<Aircraft>();
        }
    }
}
