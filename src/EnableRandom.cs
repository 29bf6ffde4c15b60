/*
 * Starts the renderer shown or hidden at random, then keeps flipping it; each wait is time plus
 * randomTime, and randomTime can only shrink.
 */
using UnityEngine;

public class EnableRandom : MonoBehaviour {
	public float time = 1;
	public float randomTime = 2;
	// Use this for initialization
	void Start () {
		transform.renderer.enabled = Random.Range(0,10) % 2 == 0;
		Invoke("enableGameObject", time+randomTime);
	}
	
	
	void enableGameObject(){
		transform.renderer.enabled = !transform.renderer.enabled;
		randomTime = Random.Range(0,randomTime);
		Invoke("enableGameObject", time+randomTime);
	}
}
