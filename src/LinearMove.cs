/*
 * Moves its object at a constant speed on each physics step, one axis at a time, skipping zero
 * components. For example, linearSpeed.z of 10 with a fixed step of 0.02 adds 0.2 units per step.
 */
using UnityEngine;

public class LinearMove : MonoBehaviour {
	
	public Vector3 linearSpeed;
	public bool isLocal;
	private void FixedUpdate()
	{
		// Local mode turns each axis by localRotation and moves localPosition, so the path follows
		// the object's own facing; otherwise the object moves along world axes.
		if(isLocal)
		{
			if(linearSpeed.z != 0)
			{
				transform.localPosition = transform.localPosition + (transform.localRotation * Vector3.forward * linearSpeed.z * Time.fixedDeltaTime);
			}
			
			if(linearSpeed.y != 0)
			{
				transform.localPosition = transform.localPosition + (transform.localRotation * Vector3.up * linearSpeed.y * Time.fixedDeltaTime);
			}
			
			if(linearSpeed.x != 0)
			{
				transform.localPosition = transform.localPosition + (transform.localRotation * Vector3.right * linearSpeed.x * Time.fixedDeltaTime);
			}
		}else{
			if(linearSpeed.z != 0)
			{
				transform.position = transform.position + (Vector3.forward * linearSpeed.z * Time.fixedDeltaTime);
			}
			
			if(linearSpeed.y != 0)
			{
				transform.position = transform.position + (Vector3.up * linearSpeed.y * Time.fixedDeltaTime);
			}
			
			if(linearSpeed.x != 0)
			{
				transform.position = transform.position + (Vector3.right * linearSpeed.x * Time.fixedDeltaTime);
			}
		}
	}
}
