/*
 * Starts and steps camera sequences owned by the CameraAnimator singleton, fetched by name.
 * StartCameraAnimation anchors a sequence that has no root to the scene object with the same name,
 * routes its camera-change messages to this object and runs its first pivot. Update ticks the
 * sequence fetched last, and an OnAnimationFinish message from a pivot, when sent here, runs the
 * next pivot.
 */
using UnityEngine;


public class CameraAnimationPlayer : MonoBehaviour {

	public GameObject spawnPoint01;
	private Sequence currentSequence;
	
	private Sequence GetSequence(string sequenceName)
	{
		return CameraAnimator.instance.GetSequence(sequenceName);
	}
	
	public void StartCameraAnimation(string prefabName)
	{
		currentSequence = GetSequence(prefabName);
		if(currentSequence == null)
		{
			return;
		}
		if(currentSequence.root == null)
		{
			CameraAnimator.instance.SetRoot(GameObject.Find(prefabName), prefabName);	
		}
		
		currentSequence.eventChangeCameraTarget = this.gameObject;
		currentSequence.eventChangeCameraTargetFunction = "OnChangeCamera";
		
	
		
		// The started flag keeps a second call from restarting a sequence midway, and an offset of
		// 1 applies pivot positions unscaled.
		if(currentSequence != null && !currentSequence.sequenceStarted)
		{
			currentSequence.sequenceStarted = true;
			currentSequence.RunNextAnimationWithCamera(CameraAnimator.instance.cameraToAnimate, 1);
		}
	}

	public void StopCameraAnimation(string sequenceName)
	{
		Debug.LogWarning("Not implemented yet.");
	}

	public bool ChangeTarget(string sequenceName)
	{
		currentSequence = GetSequence(sequenceName);
		if(currentSequence != null)
		{
			return currentSequence.SwitchViewOn(CameraAnimator.instance.cameraToAnimate);
		}else
		{
			return false;
		}
	}	

	public void ForceFinishAnimation(string sequenceName)
	{
		Sequence sequence = GetSequence(sequenceName);
		if(sequence != null)
		{
			sequence.ForceFinishAnimation();
		}
	}
	
	private void JumpLadingCamera(Sequence sequence)
	{
		bool result = true;
		// Within 1000 units of the spawn point, indexes above 2 drop to 0, so 4 becomes 0; farther
		// away, indexes 0 to 2 jump to 3, so 1 becomes 3.
		if(Vector3.Distance(spawnPoint01.transform.position, sequence.root.transform.position)	< 1000f)
		{
			if(	result && sequence.animationIndex > 2)
			{
				sequence.animationIndex = 0;
			}
			result = false;
		}
		
		if(result && sequence.animationIndex <= 2)
		{
			sequence.animationIndex = 3;
		}
	}
	
	
	private void OnAnimationFinish(object sender)
	{
		Sequence sequence = (Sequence) sender;
		
		if(sequence.sequenceStarted)
		{
			sequence.RunNextAnimationWithCamera(CameraAnimator.instance.cameraToAnimate, 1f);
		}
	}
	
	void Update()
	{
		if(currentSequence != null)
		{
			currentSequence.Update();
		}
	}
}
