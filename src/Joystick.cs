using UnityEngine;

public class Joystick : MonoBehaviour {
	public GameObject JoystickPaddle;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Mouse delta clamped to ±2 then scaled by 5 tilts the paddle up to 10 degrees; it eases
		// back to centre when the mouse stops.
		Quaternion rotationQuaternion = Quaternion.Euler(Mathf.Clamp(Input.GetAxis("Mouse Y"), -2, 2) * 5, 0, Mathf.Clamp(-Input.GetAxis("Mouse X"), -2, 2) * 5);
		JoystickPaddle.transform.localRotation = Quaternion.Slerp(JoystickPaddle.transform.localRotation, rotationQuaternion, Time.deltaTime * 5);
	}
}
