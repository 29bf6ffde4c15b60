/*
 * Rescales an orthographic camera once at start so the configured size applies at 16:9 and grows
 * on narrower screens.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour
{
    Camera currentCamera;
    public float cameraSize = 1.0f;

	// Use this for initialization
	void Start ()
    {
        currentCamera = this.gameObject.GetComponent<Camera>();
        // At 4:3 the factor is 1.778 / 1.333, so a size of 1.0 becomes 1.333.
        cameraSize *= (16.0f / 9.0f) / ((float)Screen.width / (float)Screen.height);
        currentCamera.orthographicSize = cameraSize;
	}
}
