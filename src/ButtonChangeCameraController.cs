/*
 * Button handler that forwards a click to ChangeCameraController.PerformChangeCamera.
 */
using UnityEngine;

public class ButtonChangeCameraController : MonoBehaviour {
	public void OnButtonChangeCameraClicked(){
		ChangeCameraController.PerformChangeCamera();
	}
}
