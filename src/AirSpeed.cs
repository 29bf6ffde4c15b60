/*
 * Turns the airspeed of the first Aircraft found in the scene into a needle angle, refreshed at
 * most every 0.05 seconds from LateUpdate. The cockpit variant adds the angle straight to the
 * starting Y rotation, while the other variant smooths it and turns ponteiro1 about Z.
 */
using UnityEngine;

public class AirSpeed : MonoBehaviour {
	
	public float multiplier = 1f;
	public Transform ponteiro1;
	public UILabel airspeedKmh;
	public UILabel airspeedMph;
	public static float maxSpeed;
	public static float aircraftSpeed;
	int ialt;
	
	private Aircraft aviao;
	private float speed;
    private float angle;
	private Vector3 startRotation;
	private Vector3 newRotation;
	public bool isCockpit;
	private float ctrlTime;
	private float kFilterFactor = 0.20f;
	
	void Start () {
        maxSpeed = 0;
        aircraftSpeed = 0;
		startRotation = transform.localEulerAngles;
		newRotation = startRotation;
	}
	
	void LateUpdate () {
		ctrlTime += Time.deltaTime;
		if (ctrlTime < 0.05f) 
		{
			return;
		}
		ctrlTime = 0;
		
		if (!aviao) 
		{
			aviao = FindObjectOfType<Aircraft>();
			if (aviao) 
			{
				// maxSpeed is set here, and this pass returns, before any angle is divided by it.
				maxSpeed = 50;
			}
			return;
		}
		
		if (isCockpit)
		{
			speed = aviao.GetAirspeedKnots();
			// 312.5 degrees spans maxSpeed knots, so with maxSpeed 50, 20 knots gives 125 degrees.
			angle = 312.5f/maxSpeed * speed;
			newRotation.x = startRotation.x;
			newRotation.y = startRotation.y + angle;
			newRotation.z = startRotation.z;
			transform.localEulerAngles = newRotation;
			
			
		}
		else
		{
			speed = aviao.GetAirspeedKnots();
			// Takes 20% of the new angle and 80% of the previous one, so a jump from 0 to 100
			// degrees shows 20, then 36.
			angle = (312.5f/maxSpeed * speed) * kFilterFactor + (1.0f - kFilterFactor) * angle;
			
			ponteiro1.transform.localRotation = Quaternion.Euler(0f, 0f, -angle * multiplier);
		}
		
	}
}
