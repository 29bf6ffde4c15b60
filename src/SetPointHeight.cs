using UnityEngine;

//Snaps script holders to the ground shorty after level start. Mainly used for path creation.
public class SetPointHeight : MonoBehaviour {
	public float groundOffset;

	// Use this for initialization
	private void Start () {
		foreach (Transform child in transform){
			RaycastHit hit;
			// Children with no collider below them keep their position.
			if (Physics.Raycast(child.position, -Vector3.up, out hit)){
				Vector3 newPos = hit.point;
				newPos.y += groundOffset;
				child.position = newPos;
			}
		}
	}
}
