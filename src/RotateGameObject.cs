using UnityEngine;

//Rotate holder along given axis. Mainly used for test spheres indicating the path.
public class RotateGameObject : MonoBehaviour {
	public Vector3 axisSpeed;
	
	private void Update () {
		// Degrees per second around each axis, independent of frame rate.
		transform.Rotate(axisSpeed*Time.deltaTime);
	}
}
