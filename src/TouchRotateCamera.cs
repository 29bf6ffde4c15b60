/*
 * Rotates a camera by dragging a pointer that started on activeArea. It tracks one pointer id; on
 * non-mobile platforms the mouse is fed in with id -100. In external mode the pivot is yawed, the
 * camera moves vertically within minY..maxY and keeps looking at the pivot. In cockpit mode the
 * pivot is yawed and pitched.
 */
using UnityEngine;

/**
 * Rotaciona a camera de acordo com os movimentos do usuario no dispostivo móvel por meio da touch screen
 * */
public class TouchRotateCamera : MonoBehaviour {
	
	#region Variables and Properties
	private RaycastHit raycastHit;
	
	
	private Vector2 startPosition;
	private Vector2 positionVariation;
	private int fingerId;
	/// <summary>
	/// Static and shared, so it tells all instances whether a drag is in progress.
	/// </summary>
	public static bool rotatingCamera;
	
	public float rotationSpeed = 1.0f;
	public float verticalSpeed = 1.0f;
	public GameObject cameraPivot;
	/// <summary>
	/// Set by Awake, so SetCamera affects whichever instance woke last.
	/// </summary>
	private static TouchRotateCamera instance;
	
	public GameObject activeArea;
	public Camera currentCamera;
	public LayerMask layerActiveArea;
	
	public bool coockpitCamera;
	public float maxX, maxY, minX, minY;
	#endregion
	
	#region Constructor
	void Awake()
	{
		instance = this;
	}

	public static void SetCamera(Camera currentCamera)
	{
		instance.currentCamera = currentCamera;
	}
	#endregion
	
	#region Methods
	public bool processTouch(Vector2 point, int fingerId)
	{
		if(currentCamera != null)
		{
			// The ray goes from the camera through the touch point, so only a touch on the active
			// area, unobstructed within 100 units, starts rotation.
			if(Physics.Raycast (currentCamera.transform.position, currentCamera.ScreenPointToRay(point).direction, out raycastHit, 100))
			{
				if(activeArea.transform == raycastHit.transform)
				{
					Debug.Log("Starting...");
					this.fingerId = fingerId;
					// The touch's screen position, the space of the later moves.
					startPosition = point;
					rotatingCamera = true;
					return true;
				}
			}
		}	
		return false;
	}
	
	public bool processTouchEnd(Vector2 point, int fingerId)
	{
		if(this.fingerId == fingerId)
		{
			Debug.Log("Ending...");
			// int.MinValue is used so that no later pointer id matches.
			this.fingerId = int.MinValue;
			rotatingCamera = false;
			return true;
		}
		return false;
	}
	
	public void moveExternalCamera(Vector2 positionVariation)
	{
		// Only the drag direction matters: a move of (30,40) normalizes to (0.6,0.8) whatever its
		// length.
		cameraPivot.transform.Rotate(Vector3.up *  positionVariation.normalized.x  * rotationSpeed * Time.deltaTime);
		

		Vector3 previous = currentCamera.transform.localPosition;
		
		
		currentCamera.transform.Translate(Vector3.up * positionVariation.normalized.y * verticalSpeed * Time.deltaTime);
		
		
		Vector3 current = currentCamera.transform.localPosition;
		// When the move crosses a limit, the previous position is restored with y set to that
		// limit.
		if(current.y > maxY)
		{
			current = previous;
			current.y = maxY;
		}
		else if(current.y < minY)
		{
			current = previous;
			current.y = minY;
		}
		currentCamera.transform.localPosition = current;
		Debug.Log(current);
	}
	
	public void moveCockpitCamera(Vector2 positionVariation)
	{
		cameraPivot.transform.Rotate(Vector3.up *  positionVariation.normalized.x  * rotationSpeed * Time.deltaTime);
		cameraPivot.transform.Rotate(Vector3.left *  positionVariation.normalized.y  * rotationSpeed * Time.deltaTime);

		Vector3 rot = cameraPivot.transform.localEulerAngles;
		// Combining the yaw and pitch rotations can leave a roll, which is zeroed here.
		rot.z = 0;
		
		cameraPivot.transform.localEulerAngles = rot;
	}
	
	public bool processTouchMove(Vector2 point, int fingerId)
	{
		if(this.fingerId == fingerId)
		{
			Debug.Log("Moving...");
			// Each variation is measured from the previous move, not from the start of the drag.
			positionVariation = point - startPosition;
			startPosition = point;
			
			if(coockpitCamera)
			{
				moveCockpitCamera(positionVariation);
			}
			else
			{
				moveExternalCamera(positionVariation);
			}
			return true;
		}
		return false;
	}
	
	private void touchMonitorDefault()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(!rotatingCamera)
			{
				processTouch(Input.mousePosition, -100);
			}
		}
		// While rotating, the mouse position is fed in as a move every frame, even when it has not
		// changed.
		if(rotatingCamera)
		{
			processTouchMove(Input.mousePosition, -100);
		}
		if(Input.GetMouseButtonUp(0))
		{
			processTouchEnd(Input.mousePosition, -100);
		}
	}
	
	
	
	public void Update()
	{
		Debug.DrawLine(currentCamera.transform.position, (activeArea.transform.position - currentCamera.transform.position) * 10000);
		
		if(!DevicePlatform.IsMobile())
		{
			touchMonitorDefault();
		}
		
		if(!coockpitCamera)
		{
			if(currentCamera != null)
			{				
				// The external camera looks at the pivot each frame, so rotating the pivot swings
				// the view around it.
				currentCamera.transform.LookAt(cameraPivot.transform);
			}			
		}		
	}
	#endregion
}
