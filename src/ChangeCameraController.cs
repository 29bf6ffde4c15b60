using UnityEngine;

/// <summary>
/// On the gameplay camera: keeps the flight's views (the AircraftCameras of the helicopter) and
/// shows one at a time, handing the one that is on to TouchRotateCamera. The gameplay camera rides
/// on the helicopter, so its audio listener follows it, and so does the ColisorTrigger that shows
/// the objects within objectsRadius; GameController unparents it when the flight ends.
/// </summary>
public class ChangeCameraController : MonoBehaviour {

	public AircraftCamera[] listOfCameras = new AircraftCamera[0];
	public int currentCamera;
	public float objectsRadius = 500f;

	private static ChangeCameraController instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Called when a flight begins, just before the helicopter is spawned, so the views are
	/// looked for every 0.05 s until they exist.
	/// </summary>
	public void startingCameras()
	{
		listOfCameras = new AircraftCamera[0];
		CancelInvoke("getCameras");
		InvokeRepeating("getCameras", 0.05f, 0.05f);
	}

	void getCameras()
	{
		Aircraft aircraft = FindObjectOfType<Aircraft>();
		if(aircraft == null)
		{
			return;
		}
		CancelInvoke("getCameras");

		listOfCameras = aircraft.GetComponentsInChildren<AircraftCamera>();
		for(int i = 0; i < listOfCameras.Length; i++)
		{
			OrbitCam orbitCam = listOfCameras[i] as OrbitCam;
			if(orbitCam != null)
			{
				orbitCam.cameraIndex = i;
			}
		}

		transform.parent = aircraft.transform;
		transform.localPosition = Vector3.zero;
		ColisorTrigger trigger = FindObjectOfType<ColisorTrigger>();
		if(trigger != null)
		{
			trigger.changeObjectToFollow(gameObject, objectsRadius);
		}
		setCurrentCamera(0);
	}

	public void setCurrentCamera(int index)
	{
		currentCamera = index;
		for(int i = 0; i < listOfCameras.Length; i++)
		{
			listOfCameras[i].SetCameraActive(i == index);
		}
		if(listOfCameras.Length > 0 && FindObjectOfType<TouchRotateCamera>() != null)
		{
			TouchRotateCamera.SetCamera(listOfCameras[index].camera);
		}
	}

	/// <summary>
	/// Goes to the next view, wrapping after the last one.
	/// </summary>
	public static void PerformChangeCamera()
	{
		if(instance.listOfCameras.Length > 0)
		{
			instance.setCurrentCamera((instance.currentCamera + 1) % instance.listOfCameras.Length);
		}
	}
}
