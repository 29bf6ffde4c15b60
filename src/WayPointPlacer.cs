/*
 * Holds waypoint prefab and spacing settings, and runs in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WayPointPlacer : MonoBehaviour {
	public GameObject wayPointPrefab;
	public float zOffset;
	private Vector3 lastPosition;
	public float minimalWaypointDistance = 4f;
	
	// Use this for initialization
	void Start () {

	}
	
	//Retrieve Path holder
	private NPCPath GetNPCPath(){
        // Null when this object has no NPCPath component.
        return gameObject.GetComponent<NPCPath>();
    }
}
