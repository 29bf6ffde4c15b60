using UnityEngine;

/// <summary>
/// Hides the point's own mesh at start, so path markers are not drawn during play.
/// </summary>
public class PathPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		MeshRenderer mesh = gameObject.GetComponent<MeshRenderer>();
		if(mesh != null)
		{
			mesh.enabled = false;
		}
	}
}
