using UnityEngine;

/// <summary>
/// Static single-pointer input state shared by every button; on Android only the first touch is
/// read.
/// </summary>
public class TGTouchManager : MonoBehaviour {
	
	public static int STATE_BEGAN = 1;
	public static int STATE_MOVING = 2;
	public static int STATE_ENDED = 3;
	
	public static float posX;
	public static float posY;
	public static Vector3 pos;
	public static int state = STATE_ENDED;
	public static Vector3 posDelta;
	private bool mouseMoving = false;
	
	void Start () {
		pos = new Vector3(0.0f, 0.0f, 0.0f);
		state = STATE_ENDED;
	}
	
	void Update () {
		
		/*
		 * If the system is Android and there are touches
		 * Events: onTouchBegin (state = STATE_BEGAN) --> onTouchMoving (state = STATE_MOVING) --> onTouchEnded (state = STATE_ENDED)
		 */
		if(Application.platform == RuntimePlatform.Android && Input.touches.Length > 0) {
			
			Touch currentTouch = Input.touches[0];
			
			// onTouchBegan event
			if(currentTouch.phase == TouchPhase.Began) {
				// A stationary touch matches no branch, so the previous state is kept.
				state = STATE_BEGAN;
			}
			//onTouchMoving event
			else if(currentTouch.phase == TouchPhase.Moved) {
				state = STATE_MOVING;
			}
			//onTouchEnded event
			else if(currentTouch.phase == TouchPhase.Ended || currentTouch.phase == TouchPhase.Canceled) {
				state = STATE_ENDED;
			}
			
			posX = currentTouch.position.x;
			posY = currentTouch.position.y;
			
			pos.x = currentTouch.position.x;
			pos.y = currentTouch.position.y;
			pos.z = 0f;
		}
		
		/*
		 * Otherwise the mouse is used
		 * Events: onMouseDown (state = STATE_BEGAN) --> onMouseDrag (state = STATE_MOVING) --> onMouseUp (state = STATE_ENDED)
		 */
		else {
			if(Input.GetMouseButtonDown(0)) {
				state = STATE_BEGAN;
				mouseMoving = true;
			}
			else if(Input.GetMouseButtonUp(0)) {
				state = STATE_ENDED;
				mouseMoving = false;
			}
			else if(mouseMoving) {
				// Between mouse down and up the state stays moving every frame, even when the
				// mouse is still.
				state = STATE_MOVING;
			}
			
			// On this path posX and posY hold mouse axis movement, not screen coordinates as on
			// the touch path.
			posX = Input.GetAxis("Mouse X");
			posY = Input.GetAxis("Mouse Y");
			
			// pos is in screen pixels on both paths, which the buttons' ScreenPointToRay expects.
			pos = Input.mousePosition;
		}
	}
}
