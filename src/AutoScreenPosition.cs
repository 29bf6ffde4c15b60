/*
 * Moves this object once at Start to the world point of the assigned camera's viewport position,
 * in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoScreenPosition : MonoBehaviour {

	public Vector3 position;
	public Vector3 offset;
	public Camera currentCamera;
	public string cameraReference = "MenuCamera";

	// Use this for initialization
	void Start () {
		initCamera();
	}

	private void initCamera (){
		transform.position = currentCamera.ViewportToWorldPoint(position);
	}

}
