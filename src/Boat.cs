/*
 * Bobs the object up and down and rocks it side to side on sine waves of game time, centred on the
 * height it had at scene start.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

	private float orgY;
	private float waveSpeed = 1.0f;
	private float moveDis = 0.2f;
	
	// Use this for initialization
	void Start () {
		this.orgY = this.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position = new Vector3(this.transform.position.x, 
		                                      orgY + this.moveDis * Mathf.Sin( Time.time * this.waveSpeed ), 
		                                      this.transform.position.z);
		
		// Roll swings up to 3 degrees, phase-shifted 1.5 radians (about a quarter cycle) from the
		// bob.
		this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x,
		                                              this.transform.localEulerAngles.y,
		                                              3 * Mathf.Sin(Time.time * this.waveSpeed + 1.5f));
	}
}
