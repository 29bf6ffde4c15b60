/*
 * Every five seconds, starting at once, sets the fog range and the far clip plane of every camera
 * found then, so cameras created later are covered too. With the default 2000 this gives fog from
 * 1000 to 2000 and a far clip of 2100. Update counts frames per second into lastFPS.
 */
using UnityEngine;

public class CameraFarController : MonoBehaviour {
	public static int MAX_CAMERA_FAR = 2000;
	
	private float timeA;
	public int fps;
	public int lastFPS;
	
	public GUISkin guiSkin;
	
	// Use this for initialization
	void Start () {
		timeA = Time.time;
		DontDestroyOnLoad(this);
		
		InvokeRepeating("SetAllCamerasAndFogFar", 0, 5);
	}
	
	
	public void SetAllCamerasAndFogFar()
	{
		RenderSettings.fogStartDistance = MAX_CAMERA_FAR/2;
		RenderSettings.fogEndDistance = MAX_CAMERA_FAR;
		
		Camera[] cameras = FindObjectsOfType<Camera>();
		
		foreach(Camera cam in cameras)
		{
			cam.farClipPlane = MAX_CAMERA_FAR + 100;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Time.time - timeA <= 1) {
			fps++;
		} else {
			// The +1 counts the frame that closes the second.
			lastFPS = fps+1;
			timeA = Time.time;
			fps = 0;
		}
	}
}
