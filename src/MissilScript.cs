/*
 * Runs a launched missile on timers. Its collider turns on after 1 s, thrust is applied once after
 * 0.5 to 0.69 s, and it is destroyed after 10 s. On impact it spawns an explosion and is destroyed
 * 0.2 s later.
 */
using UnityEngine;

public class MissilScript : MonoBehaviour {

	private BoxCollider colider;

	public GameObject explosion;

	// Use this for initialization
	void Start () 
	{
		colider = gameObject.GetComponent<BoxCollider>();
		// The collider stays off for the first second, so the missile does not collide before this
		// delay.
		Invoke("turnColiderOn", 1);
		// Random.Range with ints excludes its upper bound, so the delay is 0.5 plus 0.00 to 0.19
		// seconds.
		Invoke("velocity", 0.5f + Random.Range(0, 20) / 100f);
		Invoke("stopMissil", 10);
		
	}

	void turnColiderOn()
	{
		colider.enabled = true;
	}

	void velocity()
	{
		audio.Play();

		float direction = (this.transform.forward.z >= 0) ? 1 : -1;

		// direction * direction is always 1, so the x component is 1E+06 whichever way the missile
		// faces.
		Vector3 forceVector = new Vector3(direction * 1E+06f * direction, Vector3.right.y * (transform.right * 1E+06f).y, Vector3.right.z * (transform.right * 1E+06f).z);
		
		
		// The force is relative, applied in the missile's local axes. Its y and z are the y and z
		// of transform.right scaled by 1E+06.
		this.rigidbody.AddRelativeForce(forceVector);
	}

	void stopForce()
	{
		CancelInvoke("velocity");
	}

	void stopMissil()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// The explosion appears at the point of first contact. The missile itself is destroyed 0.2 s
	/// later.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		Instantiate(explosion, transform.position, transform.rotation);
		Invoke("destruir", 0.2f);
	}

	void destruir()
	{
		Destroy(gameObject);
	}
}
