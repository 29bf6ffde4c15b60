using UnityEngine;

/// <summary>
/// Adds no behaviour; Unity creates components itself, and this constructor runs when it does.
/// </summary>
public class AccelerometerController : MonoBehaviour {

    public AccelerometerController() 
    {

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
