/*
 * Flies the object with the keyboard: WASD moves it in its own frame at speed units per second,
 * and the arrow keys turn it at rotateSpeed degrees per second.
 */
using UnityEngine;

public class TempCameraMove : MonoBehaviour {
	public float speed = 200.0f;
	public float rotateSpeed = 40.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.W)){
			this.transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.S)){
			this.transform.Translate(Vector3.back * speed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.A)){
			this.transform.Translate(Vector3.left * speed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.D)){
			this.transform.Translate(Vector3.right * speed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.UpArrow)){
			// A negative rotation about the local X axis pitches the nose up.
			this.transform.Rotate(Vector3.left * this.rotateSpeed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.DownArrow)){
			this.transform.Rotate(Vector3.right * this.rotateSpeed * Time.deltaTime, Space.Self);
		}
		if(Input.GetKey(KeyCode.LeftArrow)){
			// Yaw turns about world up, so turning stays level even after pitching, unlike the
			// local-space pitch.
			this.transform.Rotate(Vector3.down * this.rotateSpeed * Time.deltaTime, Space.World);
		}
		if(Input.GetKey(KeyCode.RightArrow)){
			this.transform.Rotate(Vector3.up * this.rotateSpeed * Time.deltaTime, Space.World);
		}	
	}
}
