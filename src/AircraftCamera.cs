using UnityEngine;

/// <summary>
/// One of the flight's views, carried by the helicopter. Only the view that is on renders.
/// </summary>
public class AircraftCamera : MonoBehaviour {

	public virtual void SetCameraActive(bool active)
	{
		camera.enabled = active;
	}
}
