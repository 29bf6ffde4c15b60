using UnityEngine;

/// <summary>
/// The view from inside the cockpit; CockpitEnable shows the cockpit details while it is on.
/// </summary>
public class CockpitCam : AircraftCamera {

	public static bool cockpitCamIsActive = false;

	public override void SetCameraActive(bool active)
	{
		base.SetCameraActive(active);
		cockpitCamIsActive = active;
	}
}
