using UnityEngine;

/// <summary>
/// Pour suivre l'helico: the outside view that circles the helicopter while it is on.
/// ChangeCameraController numbers it with its place among the flight's views.
/// </summary>
public class OrbitCam : AircraftCamera {

	public int cameraIndex;
	public Transform target;
	public float distance = 20f;
	public float height = 6f;
	public float degreesPerSecond = 20f;

	private float angle;

	void Start()
	{
		if(target == null)
		{
			target = transform.root;
		}
	}

	void LateUpdate()
	{
		if(target != null && camera.enabled)
		{
			angle += degreesPerSecond * Time.deltaTime;
			transform.position = target.position + Quaternion.Euler(0, angle, 0) * (Vector3.back * distance) + Vector3.up * height;
			transform.LookAt(target);
		}
	}
}
