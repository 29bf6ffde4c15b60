/*
 * Destroys the chopper after a hard crash or when it leaves the play area. A collision at relative
 * speed above 20, or with an object whose name contains "Water", calls DestroyChopper. Any other
 * collision asks MissionCreator to check whether the mission is complete. Starting 200 s after
 * Start, the position is checked once a second. DestroyChopper hands control to the orbit camera,
 * shuts down the controller, sounds and exhaust, and swaps the model for the crashed copy. It then
 * spawns the explosion and returns to the menu after 4.5 s.
 */
using System.Collections;
using UnityEngine;

public class ChopperHealth : MonoBehaviour 
{
	private Vector3 chopperSpawnLocation;
	public GameObject model;
	public GameObject crashed;
	
	public GameObject detonationPrefab;
	
	bool restartingNow;
	bool isDestroying = false;
	GameObject shadowObject;
	bool chopperDestroied = false;
	/// <summary>
	/// Holds the speed of the latest collision, or 0 if there has been none; DestroyChopper uses it
	/// to set the wreck's mass.
	/// </summary>
	private float relativeMagnitude = 0;
	
	void Start () {
		chopperSpawnLocation = transform.position;
		InvokeRepeating("CheckLimitCity", 200f, 1f);
		shadowObject = GameObject.Find("ShadowObject");
	}
	
	void OnCollisionEnter(Collision col) {
		relativeMagnitude = col.relativeVelocity.magnitude;
		// Set before destroying, so later gentle collisions of the wreck no longer trigger mission
		// checks.
		if (col.relativeVelocity.magnitude > 20f || col.gameObject.name.IndexOf("Water") >= 0) {
			isDestroying = true;
			DestroyChopper();
		}
		// verifie si la mission est terminé ou non
		else if (!isDestroying) {
			MissionCreator m = FindObjectOfType(typeof(MissionCreator)) as MissionCreator;
			m.checkMissionComplete();
		}
	}
	
	void DestroyChopper(){
		if(!chopperDestroied){
			// Guards against a second run, since both collisions and CheckLimitCity can call this.
			chopperDestroied = true;
			// Pour suivre l'helico
			ChangeCameraController c = (ChangeCameraController)FindObjectOfType(typeof(ChangeCameraController));
			OrbitCam o = (OrbitCam)FindObjectOfType(typeof(OrbitCam));
			c.setCurrentCamera(o.cameraIndex);
			
			restartingNow = true;
			GetComponent<ChopperController>().engineRunning = false;
			GetComponent<ChopperController>().destroySounds();
			GetComponent<ChopperController>().enabled = false;
			GetComponent<ExhaustGasses>().enabled = false;
			Destroy(GetComponent<Rigidbody>());
			
			Transform oldObject = model.transform.parent;
			
			// set the crashed chopper in the scene
			crashed.transform.parent = null;
			
			// disable all colliders on old one
			Collider[] allcolliders = oldObject.gameObject.GetComponentsInChildren<Collider>();
			// Colliders on the old hierarchy are turned off before the crashed copy is enabled.
			for(int i = 0; i < allcolliders.Length;i++){
				allcolliders[i].enabled = false;
			}
			Destroy(model);
			crashed.SetActive(true);
			
			// mass changes depending on the strength of the crash
			// the smallest mass possible is 10
			float mass = 100 - relativeMagnitude * 2 + 20;
			mass = mass < 10 ? 10 : mass;
			Rigidbody[] allrigid = crashed.GetComponentsInChildren<Rigidbody>();
			for (int i = 0; i < allrigid.Length; i ++) {
				allrigid[i].mass = mass;
			}
			Rigidbody rigid = crashed.GetComponent<Rigidbody>();
			if(rigid != null){
				rigid.mass = mass;
			}
			
			// add the explosion
			GameObject.Instantiate(detonationPrefab, transform.position, transform.rotation);
			if (shadowObject != null) {
				shadowObject.transform.localScale = Vector3.zero;
			}
			Invoke ("backToMenu", 4.5f);
		}
	}
	
	void backToMenu() {
		Destroy(crashed);
		MissionCreator m = (MissionCreator) FindObjectOfType(typeof(MissionCreator));
		m.backToMenu();
	}
	
	IEnumerator RestartChopper(float timer) {
		if(restartingNow){
			yield return new WaitForSeconds(timer);
			GetComponent<Rigidbody>().isKinematic = true;
			transform.position = chopperSpawnLocation;
			transform.rotation = Quaternion.identity;
			GetComponent<ChopperController>().enabled = true;
			yield return new WaitForSeconds(2.0f);
			GetComponent<Rigidbody>().isKinematic = false;
			restartingNow = false;
		}
	}

	void CheckLimitCity () {
		// There is no lower limit on y, only the upper bound of 10000.
		if (transform.position.x >= 12000 || transform.position.x <= -12000 ||
		   transform.position.y >= 10000 ||
		   transform.position.z >= 12000 || transform.position.z <= -12000) {
			DestroyChopper();
		}
	}
}
