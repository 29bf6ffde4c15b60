/*
 * Holds the named camera sequences and the camera they move, reached through the static instance
 * that Awake sets. Start gives that camera disabled SmoothLookAt and LinearMove components, which
 * pivots later fetch and switch on or off. GetSequence is the lookup the other classes use, and
 * SetRoot anchors a sequence's pivots to a scene object.
 */
using UnityEngine;
using System.Collections.Generic;
[AddComponentMenu("Game Utils/CameraAnimator")]
public class CameraAnimator : MonoBehaviour {
	public static CameraAnimator instance;
	public Camera cameraToAnimate;	
	
	public GameObject eventChangeCameraTarget;
	
	public string eventChangeCameraTargetFunction;
	
	public List<Sequence> listOfCameraPivotsController = new List<Sequence>();
	
	private Sequence currentSequence;

	/// <summary>
	/// Setting this in Awake means callers that run in Start or later find the instance; each
	/// CameraAnimator that wakes overwrites it.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		SmoothLookAt smoothLookAt = cameraToAnimate.gameObject.AddComponent<SmoothLookAt>();
		smoothLookAt.smooth = false;
		smoothLookAt.enabled = false;
		
		LinearMove linearMove = cameraToAnimate.gameObject.AddComponent<LinearMove>();
		linearMove.enabled = false;
	}
	
	public void AddSequence()
	{
		listOfCameraPivotsController.Add(new Sequence());
	}
	
	public void DeleteSequence(Sequence sequence)
	{
		listOfCameraPivotsController.Remove(sequence);
	}
	
	
	/// <summary>
	/// Hidden sequences still run their pivot clocks, but a pivot activated while hidden does not
	/// move the camera.
	/// </summary>
	public static void HideAllCameraFromView()
	{
		foreach(Sequence sequence in instance.listOfCameraPivotsController)
		{
			sequence.hideFromView = true;
		}
	}
	
	public Sequence GetSequence(string sequenceName)
	{
		foreach(Sequence sequence in listOfCameraPivotsController)
		{
			// Names are compared after trimming, so "intro " finds "intro". The first match wins,
			// and a miss logs an error and returns null.
			if(sequence.sequenceName.Trim() == sequenceName.Trim())
			{
				return sequence;
			}
		}
		Debug.LogError("Dependence sequence not found");
		return null;
	}
	
	/// <summary>
	/// Hangs the sequence's pivots on animationRoot, keeping their offsets, and points them and the
	/// camera at it, so the sequence plays around that object.
	/// </summary>
	public void SetRoot(GameObject animationRoot, string sequenceName)
	{
		Sequence sequence = GetSequence(sequenceName);
		if(sequence == null || animationRoot == null)
		{
			return;
		}
		sequence.root = animationRoot;
		foreach(CameraPivot cameraPivot in sequence.listOfCameraPivots)
		{
			// Rotating pivots turn their own object; the others hang under their pivot's parent.
			Transform holder = cameraPivot.pivotRotateGameObject != null ? cameraPivot.pivotRotateGameObject.transform : cameraPivot.pivot.parent;
			// The saved local position is reapplied after reparenting, so the old offset now
			// counts from the new root.
			Vector3 localPosition = holder.localPosition;
			holder.parent = animationRoot.transform;
			holder.localPosition = localPosition;
			holder.localRotation = Quaternion.identity;
			cameraPivot.targetLookAt = animationRoot.transform;
		}
		SmoothLookAt smoothLookAt = cameraToAnimate.GetComponent<SmoothLookAt>();
		if(smoothLookAt != null && smoothLookAt.enabled)
		{
			smoothLookAt.target = animationRoot.transform;
		}
	}
}
