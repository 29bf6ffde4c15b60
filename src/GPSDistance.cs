using UnityEngine;

/// <summary>
/// Pins this object to the camera's top-left corner, moving it only when the ortho size changes.
/// </summary>
public class GPSDistance : MonoBehaviour
{
    public Camera camera;
    

    float ortoSize;

    // Use this for initialization
    void Start ()
    {
    
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Starts at 0, so the first frame always positions it.
        if(ortoSize != camera.orthographicSize)
        {
            ortoSize = camera.orthographicSize;
            this.gameObject.transform.localPosition = new Vector3(-ortoSize, this.gameObject.transform.localPosition.y, ortoSize);
        }
	}
}
