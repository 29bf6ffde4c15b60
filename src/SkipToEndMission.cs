using UnityEngine;

public class SkipToEndMission : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void warp()
    {
        Aircraft aircraft = FindObjectOfType<Aircraft>();
        // Moves the aircraft directly to a fixed world point.
        aircraft.transform.position = new Vector3(-1599.061f, 227, -10061.241f);
    }
}
