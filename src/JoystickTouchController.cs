/*
 * Forwards pointer input each frame to the assigned JoystickController as start, move and release
 * events. On mobile each touch is passed with its finger id, and fullRelease is sent on any frame
 * with no touches. Elsewhere the left mouse button acts as finger 0.
 */
using UnityEngine;

public class JoystickTouchController : MonoBehaviour {

	public Camera activeCamera;
	Transform activeTransform;

	public JoystickController joystickController;
	Vector3 lastMousePosition = Vector3.zero;
	bool isMouseDown = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		checkScreenTouch();
	}

	void checkScreenTouch() {
		if(DevicePlatform.IsMobile())
		{
			bool noTouch = true;
			foreach(Touch touch in Input.touches) {
				noTouch = false;
				// Stationary touches produce no event.
				if(touch.phase == TouchPhase.Began){
					joystickController.onStartTouch(touch.position, touch.fingerId);
				}
				else if ( touch.phase == TouchPhase.Moved ){
					joystickController.onMoveTouch(touch.position, touch.fingerId);
				}
				else if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) {
					joystickController.onReleaseTouch(touch.position, touch.fingerId);
				}
			}
                      
			if(noTouch){
				joystickController.fullRelease();
			}
		}
		else
		{   
			if ( Input.GetMouseButton(0) )
			{
				if ( Input.GetMouseButtonDown(0) )
				{
					isMouseDown = true;
					joystickController.onStartTouch(Input.mousePosition, 0);
				}
				else if ( isMouseDown && lastMousePosition != Input.mousePosition )
				{
					lastMousePosition = Input.mousePosition;
					joystickController.onMoveTouch(Input.mousePosition, 0);
				}
			}
			else if ( isMouseDown )
			{
				// Release fires once, on the first frame the button is up after a tracked press.
				isMouseDown = false;
				joystickController.onReleaseTouch(Input.mousePosition,  0);
			}
		}
	}
}
