/*
 * Marks one path point with pause settings, and hides its renderer once play starts.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	public bool isPausePoint;
	public float pauseTime;
	[HideInInspector]
	public bool alreadyStopHere;
	public float speedAmount = 1;
	
	private void Start () {
		GetComponent<Renderer>().enabled = false;
	}
}
