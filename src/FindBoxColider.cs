using UnityEngine;

[ExecuteInEditMode]
public class FindBoxColider : MonoBehaviour {
	public bool executar;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The inspector checkbox works as a one-shot button: it is reset at once so the pass runs
		// only once.
		if(executar){
			executar = false;
			int added = 0;
			int noAdded = 0;

			MeshRenderer[] objs = GameObject.FindObjectsOfType<MeshRenderer>();
			for(int i=0; i<objs.Length; i++){
				// Drops the "-mc" marker when it appears after the first character.
				// Example: "Car-mc" becomes "Car", and "Car-mc 1" becomes "Car 1".
				if(objs[i].gameObject.name.IndexOf("-mc") > 0){
				objs[i].gameObject.name = objs[i].gameObject.name.Remove(objs[i].gameObject.name.IndexOf("-mc"), 3);	
				}
			}
			
			Debug.Log ("Added: " + added + " No Added: " + noAdded);
		}
	}
}
