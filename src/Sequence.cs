/*
 * An ordered list of camera pivots played one at a time on a shared camera.
 * RunNextAnimationWithCamera picks the next playable pivot, notifies eventChangeCameraTarget and
 * activates the pivot. Update ticks only that pivot.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Sequence
{
	public bool 							show = true;
	public List<CameraPivot>				listOfCameraPivots = new List<CameraPivot>();
	public string							sequenceName;
	public string							prefabName;
	public bool								sequenceStarted;
	public bool								sequenceFinished;
	public int 								animationIndex;
	public bool								running;
	public GameObject						root;
	public GameObject 						eventChangeCameraTarget;
	public string 							eventChangeCameraTargetFunction;
	public bool 							hideFromView;
	
	private CameraPivot cameraPivot;
	
	/// <summary>
	/// Walks forward from animationIndex, wrapping to 0, past pivots that are played and not set to
	/// repeat; a second wrap ends the search with null. With two played, non-repeating pivots
	/// starting at index 0, it visits 0, 1 (first wrap), 0, 1 (second wrap) and returns null. An
	/// empty list fails at the indexer.
	/// </summary>
	private CameraPivot GetCameraPoints()
	{
		CameraPivot cameraPivot = null;
		int count = 0;
		do{
			cameraPivot = listOfCameraPivots[animationIndex];
			animationIndex++;
			
			if(animationIndex == listOfCameraPivots.Count)
			{
				animationIndex = 0;
				count ++;
			}
			
		}while(!cameraPivot.repeateThisPoint && cameraPivot.played && count < 2);
		
		// If all pivots were played and none repeat, the index wraps twice and null ends the
		// sequence.
		if(count ==2)
		{return null;}
		
		return cameraPivot;
	}
	
	public void AddCameraPivot()
	{
		CameraPivot cameraPivot = new CameraPivot();
		listOfCameraPivots.Add(cameraPivot);
	}
	
	public void DeleteCameraPivot(CameraPivot cameraPivot)
	{
		listOfCameraPivots.Remove(cameraPivot);
	}
	
	public void MoveUp(CameraPivot cameraPivot)
	{
		int index = listOfCameraPivots.IndexOf(cameraPivot);
		// A pivot that is already first, or not in the list, stays where it is.
		if(index > 0)
		{
			CameraPivot previousCamPivot = listOfCameraPivots[index-1];
			listOfCameraPivots[index-1] = cameraPivot;
			listOfCameraPivots[index] = previousCamPivot;
		}
	}
	
	public void MoveDown(CameraPivot cameraPivot)
	{
		int index = listOfCameraPivots.IndexOf(cameraPivot);
		if(index < listOfCameraPivots.Count-1)
		{
			CameraPivot nextCamPivot = listOfCameraPivots[index+1];
			listOfCameraPivots[index+1] = cameraPivot;
			listOfCameraPivots[index] = nextCamPivot;
		}
	}

	public bool SwitchViewOn(Camera cameraToAnimate)
	{
		hideFromView = false;
		if(cameraPivot != null)
		{
			// Sent without an argument, unlike the pivot's finish message.
			eventChangeCameraTarget.SendMessage(eventChangeCameraTargetFunction);
			return cameraPivot.SwitchViewOn();
		}else
		{return false;}
	}

	public void ForceFinishAnimation()
	{
		if(cameraPivot != null)
		{
			// On its next tick the pivot finds pastTime past its time and finishes.
			cameraPivot.pastTime = int.MaxValue;
		}
	}
	
	public void RunNextAnimationWithCamera(Camera cameraToAnimate, float cameraOffset)
	{
		cameraPivot = GetCameraPoints();
		
		// A null result leaves no pivot to tick, so the sequence stops.
		if(cameraPivot != null)
		{
			// Lets the finish message carry this sequence back to its receiver.
			cameraPivot.parent = this;
			eventChangeCameraTarget.SendMessage(eventChangeCameraTargetFunction);
			cameraPivot.Activate(cameraToAnimate, cameraOffset, hideFromView);
		}
	}
	
	public void Update()
	{
		if(cameraPivot != null)
		{
			cameraPivot.Update();
		}
	}
}
