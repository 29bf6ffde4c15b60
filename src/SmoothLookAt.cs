using UnityEngine;

//Lets game object constantly look at given target btw. at a gradual speed (damping)
public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	public float minDistance = 10.0f; //For editor, distance to target below which the game objects fades out
	private Color color;
	private Transform _myTransform;
	private float alpha = 1.0f;
	
	private void Awake () {
		_myTransform = transform;
	}
	
	private void Start () {
	}
	
	private void LateUpdate () {
		if (target) {
			if (smooth) {
				Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
				// Damping 6 at 60 frames per second moves about a tenth of the way each frame.
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
			} else {
				transform.LookAt(target);
				
				// Alpha only changes in the instant branch and is never applied to anything.
				float dist = Vector3.Distance(target.position, _myTransform.position);
				if (dist < minDistance){
					alpha = Mathf.Lerp(alpha, 0, Time.deltaTime*2);
				} else {
					alpha = Mathf.Lerp(alpha, 1, Time.deltaTime*2);
				}
			}
		}
	}
}
