using UnityEngine;

/// <summary>
/// Empty marker component that PathMoveController looks up on each spawned object.
/// </summary>
public class PathToMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
