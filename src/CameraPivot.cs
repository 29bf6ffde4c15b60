/*
 * Describes one timed camera shot and plays it on a given camera. Activate restarts the clock and,
 * unless the shot is hidden, parents the camera to the pivot or to the rotator's first child, then
 * enables whichever look-at or linear-move helper the animation type needs. Each Update advances
 * the clock; once time is reached, the pivot undoes that setup and sends eventTargetFunction to
 * eventTarget with the owning sequence as the argument. SwitchViewOn reapplies the setup midway
 * through a shot without restarting the clock.
 */
using UnityEngine;


[System.Serializable]
public class CameraPivot
{
	/// <summary>
	/// Set to the owning Sequence before activation and passed back as the argument of the finish
	/// message.
	/// </summary>
	public object parent;
	public bool show = true;
	/// <summary>
	/// When false, Sequence skips this pivot once it has been played.
	/// </summary>
	public bool 	repeateThisPoint = true;
	public string 	pivotName;
	
	// Animation
	public enum AnimationType
	{
		rotate_look_at,
		look_at,
		look_at_no_parent,
		linear_move,
		linear_move_look_at,
		linear_move_look_at_global,
		rotate,
		fix
	}
	
	public AnimationType 	animationType;
	public bool				played;
	public RotateGameObject	pivotRotateGameObject;
	
	//Transforms
	public Transform 	pivot;
	/// <summary>
	/// A zero in pivotPosition or pivotRotation means leave that part of the pivot alone: it is
	/// neither applied on activation nor reset on finish.
	/// </summary>
	public Vector3 		pivotPosition;
	public Vector3 		pivotRotation;
	public Transform 	targetLookAt;
	
	//Events
	public GameObject eventTarget;
	public string eventTargetFunction = "OnAnimationFinish";
	
	//Linear
	public Vector3 linearSpeed;
	
	//Rotation
	public Vector3 axisRotationSpeed;
	
	//Time
	public float time;
	/// <summary>
	/// Seconds since activation. Setting it to int.MaxValue makes the next tick finish the shot.
	/// </summary>
	public float pastTime;
	public float fieldOfView = 60f;
	
	private Camera cameraToAnimate;
	
	private bool hiddingView;
	
	/// <summary>
	/// Undoes what activation switched on, using the same animation-type tests, so each helper is
	/// switched off only for the types that switched it on.
	/// </summary>
	private void ResetCamera()
	{
		if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
		{
			pivotRotateGameObject.enabled = false;
			pivotRotateGameObject.transform.localRotation = Quaternion.identity;
		}
		
		if(cameraToAnimate != null && 
			animationType != AnimationType.fix && 
			animationType != AnimationType.rotate && 
			animationType != AnimationType.linear_move)
		{
			SmoothLookAt smoothLookAt = cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
			smoothLookAt.enabled = false;
		}
		
		if(cameraToAnimate != null && 
			(animationType == AnimationType.linear_move ||
			animationType == AnimationType.linear_move_look_at ||
			animationType == AnimationType.linear_move_look_at_global))
		{
			LinearMove linearMove = cameraToAnimate.GetComponent<LinearMove>();
			linearMove.enabled = false;
		}
		
		if(pivot != null && pivotPosition != Vector3.zero)
		{
			pivot.localPosition	 = Vector3.zero;
		}
		
		if(pivot != null && pivotRotation != Vector3.zero)
		{
			pivot.localEulerAngles =  Vector3.zero;
		}
		
	}
	
	private void AnimationFinished()
	{
			// A hidden activation set nothing up, so there is nothing to undo.
			if(!hiddingView)
			{
				ResetCamera();
			}
		eventTarget.SendMessage(eventTargetFunction, parent);
	}
	
	private void AnimationClock()
	{
		pastTime = pastTime + Time.deltaTime;
		// This check runs on every tick, so the finish message repeats each frame until Activate
		// resets pastTime or the pivot is no longer ticked.
		if(pastTime >= time)
		{
			AnimationFinished();
		}
	}
	
	public void ResetPivot()
	{
		ResetCamera();
		pastTime = int.MaxValue;
	}
	
	/// <summary>
	/// Unlike Activate, keeps the clock running and skips the parent's x and z reset and the offset
	/// scaling. It also leaves LinearMove.isLocal unchanged.
	/// </summary>
	public bool SwitchViewOn()
	{	
		hiddingView = false;
		
		cameraToAnimate.fieldOfView = fieldOfView;
				
		if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
		{
			pivotRotateGameObject.axisSpeed = axisRotationSpeed;
			pivotRotateGameObject.enabled = true;
		}
		
		if(animationType != AnimationType.rotate_look_at && animationType != AnimationType.rotate)
		{
			cameraToAnimate.transform.parent = pivot;
		}else{
			// Rotating types carry the camera on the rotator's first child, which also becomes the
			// pivot.
			pivot = pivotRotateGameObject.transform.GetChild(0);
			cameraToAnimate.transform.parent = pivot;
		}
		
		cameraToAnimate.transform.localPosition = Vector3.zero;
		cameraToAnimate.transform.localRotation = Quaternion.identity;
		
		
		if(animationType != AnimationType.fix && 
			animationType != AnimationType.rotate && 
			animationType != AnimationType.linear_move)
		{
			SmoothLookAt smoothLookAt = cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
			smoothLookAt.target = targetLookAt;
			smoothLookAt.enabled = true;


		}
		
		if(animationType == AnimationType.linear_move ||
			animationType == AnimationType.linear_move_look_at ||
			animationType == AnimationType.linear_move_look_at_global)
		{
			LinearMove linearMove = cameraToAnimate.GetComponent<LinearMove>();
			linearMove.linearSpeed = linearSpeed;
			linearMove.enabled = true;
		}
		
		if(animationType == AnimationType.look_at_no_parent)
		{
			// Detaching after zeroing leaves the camera at the pivot's world position, no longer
			// following the pivot.
			cameraToAnimate.transform.parent = null;
		}
		
		if(pivotPosition != Vector3.zero)
		{
			pivot.localPosition = pivotPosition;
		}
		
		if(pivotRotation != Vector3.zero)
		{
			pivot.localEulerAngles = pivotRotation;
		}
		
		return true;
	}
	
	public void Activate(Camera cameraToAnimate, float offset, bool hideThisView)
	{
		this.cameraToAnimate = cameraToAnimate;
		hiddingView = hideThisView;
		
		played = true;
		pastTime = 0;
		
		if(!hideThisView)
		{
			cameraToAnimate.fieldOfView = fieldOfView;
					
			if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
			{
				pivotRotateGameObject.axisSpeed = axisRotationSpeed;
				pivotRotateGameObject.enabled = true;
			}
			
			if(animationType != AnimationType.rotate_look_at && animationType != AnimationType.rotate)
			{
				// Only the parent's height is kept; x and z go back to the parent's origin.
				Vector3 pos = pivot.parent.localPosition;
				pos.x = 0f;
				pos.z = 0f;
				pivot.parent.localPosition = pos;
				cameraToAnimate.transform.parent = pivot;
			}else{
				pivot = pivotRotateGameObject.transform.GetChild(0);
				cameraToAnimate.transform.parent = pivot;
			}
			
			cameraToAnimate.transform.localPosition = Vector3.zero;
			cameraToAnimate.transform.localRotation = Quaternion.identity;
			
			
			if(animationType != AnimationType.fix && 
				animationType != AnimationType.rotate && 
				animationType != AnimationType.linear_move)
			{
				SmoothLookAt smoothLookAt = cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
				smoothLookAt.target = targetLookAt;
				smoothLookAt.enabled = true;
			}
			
			if(animationType == AnimationType.linear_move ||
				animationType == AnimationType.linear_move_look_at ||
				animationType == AnimationType.linear_move_look_at_global)
			{
				LinearMove linearMove = cameraToAnimate.GetComponent<LinearMove>();
				// Only linear_move_look_at moves along the camera's local axes; the other linear
				// types move along world axes.
				linearMove.isLocal = animationType == AnimationType.linear_move_look_at;
				
				linearMove.linearSpeed = linearSpeed;
				linearMove.enabled = true;
			}
			
			if(animationType == AnimationType.look_at_no_parent)
			{
				cameraToAnimate.transform.parent = null;
			}
			
			if(pivotPosition != Vector3.zero)
			{
				// The offset scales the stored position, so (0, 5, -10) with an offset of 2 gives
				// (0, 10, -20).
				pivot.localPosition = pivotPosition*offset;
			}
			
			if(pivotRotation != Vector3.zero)
			{
				pivot.localEulerAngles = pivotRotation;
			}
		}
	}
	
	public void Update()
	{
		AnimationClock();
	}
}
