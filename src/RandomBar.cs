/*
 * After a one-second delay, and every second after that, rescales the object to its starting scale
 * plus a random share of scaleAxis.
 */
using UnityEngine;

public class RandomBar : MonoBehaviour {
	
	private Vector3 scaleInicial;
	private Vector3 newScale;
	public Vector3 scaleAxis;
	public float time = 1;
	
	public float maxScale = 1f;
	
	// Use this for initialization
	void Start () {
		scaleInicial = transform.localScale;
		newScale = scaleInicial;
		InvokeRepeating("scaleRandomico",1,1);
	}
	
	private void scaleRandomico(){
		// newScalef/10 lies between 0 and maxScale; with maxScale 1 and a roll of 5, a scaleAxis
		// of (0,2,0) adds 1 to y.
		float newScalef = Random.Range(0f,10f)*maxScale;
		newScale.x = scaleInicial.x + scaleAxis.x * (newScalef / 10);
		newScale.y = scaleInicial.y + scaleAxis.y * (newScalef / 10);
		newScale.z = scaleInicial.z + scaleAxis.z * (newScalef / 10);
		transform.localScale = newScale;
	}
}
