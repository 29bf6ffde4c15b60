/*
 * Holds a camera reference and a size value; Start does nothing with them.
 */
using UnityEngine;


public class TGCameraResize : MonoBehaviour {
	
	public Camera cam;
	public float cameraSize = 5;
	
	void Start () {
	}
}
