using UnityEngine;

public class CameraSwitcerForDemoScene : MonoBehaviour {
	public GameObject[] Cameras;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Needs at least two entries with Camera components; else-if keeps one press of C from
		// switching twice.
		if (Input.GetKeyDown(KeyCode.C) && Cameras[0].camera.enabled == false) {
			Cameras[1].camera.enabled = false;
			Cameras[0].camera.enabled = true;
		}
		else if (Input.GetKeyDown(KeyCode.C) && Cameras[1].camera.enabled == false) {
			Cameras[0].camera.enabled = false;
			Cameras[1].camera.enabled = true;
		}
	}
}
