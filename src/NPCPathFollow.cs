using UnityEngine;

public class NPCPathFollow : MonoBehaviour {
	public enum PathType {oneWay, loop, pingPong}

	public NPCPath npcPath;
	public PathType pathType;
	public float speed;
	private int indexStep = 1;
	public bool smooth;
	public float rotationSpeed;
	public int startPoint;
	public bool reverse;
	public float wayPointArrivedDistance;
	public Vector3 offset;
	public GameObject eventTarget;
	public string eventTargetFuncstion;
	public bool autostartPath;
	public bool pathFinished;
	
	private bool pathStarted;
	private int wayPointIndex;
	private bool stopMove;
	private float timePast;
	private bool startpointOk;

    //Starts Path movement.
	public void StartPath(){
		pathStarted = true;
	}
   
	// Triggered when end of a path is reached
	private void EndPath(){
		if (eventTarget != null){
			// The NPC's own object is passed to the named function.
			eventTarget.SendMessage(eventTargetFuncstion, gameObject);
		}
	}
	
	//Determine nearest startpoint
	private void RecalcStartPoint(){
		startpointOk = true;
		float minDist = float.MaxValue;
		if (startPoint > 0){
			// Only the child named after startPoint is looked up; if it is absent, referencePoint is
			// null and the distance call below throws.
			Transform referencePoint = npcPath.transform.FindChild("WayPoint_" + startPoint + "_ref");
			// Every waypoint is a candidate; the nearest becomes the start.
			for (int i = 0; i < npcPath.arrayOfWayPoint.Count; i++){
				WayPoint wp = ((WayPoint)npcPath.arrayOfWayPoint[i]);
				float dist = Vector3.Distance(wp.transform.position,referencePoint.position);
				
				if (minDist > dist){
					startPoint = i;
					minDist = dist;
				}
			}
		}
		
		// Runs even when startPoint is 0, so the reverse setting is applied on the first pass.
		SetPath();
	}

	// Use this for initialization
	private void Start () {
		if (autostartPath){
			StartPath();
		}
	}
	
	//Called by RecalcStartPoint. Determined startpoint and whether path should be reverse
	private void SetPath(){
		if (reverse){
			// With five waypoints a reverse path begins at index 4.
			wayPointIndex = npcPath.arrayOfWayPoint.Count - 1;
		}
		// A positive startPoint overrides the reverse start index.
		if (startPoint > 0){
			wayPointIndex = startPoint;
		}
	}
	
	//Allows the NPC to keep moving after he has waited for some time
	private void moveAgain(){
		stopMove = false;
	}
	
	//Handel how end of path should be handled
	private void IfFinishPath(){
		if (pathType == PathType.pingPong){
			if (reverse){
				wayPointIndex -= indexStep;
				// Turns at either end: index -1 goes on to 1 and, with five waypoints, 5 back to 3.
				if (wayPointIndex < 0 || wayPointIndex >= npcPath.arrayOfWayPoint.Count){
					indexStep = -indexStep;
					wayPointIndex = wayPointIndex < 0 ? 1 : npcPath.arrayOfWayPoint.Count - 2;
					EndPath();
				}
			}else{
				wayPointIndex += indexStep;
				// Turns at either end: with five waypoints index 5 goes back to 3, and -1 on to 1.
				if (wayPointIndex < 0 || wayPointIndex >= npcPath.arrayOfWayPoint.Count){
					indexStep = -indexStep;
					wayPointIndex = wayPointIndex < 0 ? 1 : npcPath.arrayOfWayPoint.Count - 2;
					EndPath();
				}
			}
		}else if (pathType == PathType.oneWay){
			if (reverse){
				wayPointIndex --;
				// Leaving index 0 finishes the path.
				if (wayPointIndex < 0){
					pathFinished = true;
					pathStarted = false;
					EndPath();
				}
			}else{
				wayPointIndex ++;
				if (wayPointIndex >= npcPath.arrayOfWayPoint.Count){
					pathFinished = true;
					pathStarted = false;
					EndPath();
				}
			}
		}else if (pathType == PathType.loop){
			if (reverse){
				wayPointIndex --;
				// Leaving index 0 wraps to the last waypoint.
				if (wayPointIndex < 0){
					wayPointIndex = npcPath.arrayOfWayPoint.Count - 1;
					EndPath();
				}
			}else{
				wayPointIndex ++;
				if (wayPointIndex >= npcPath.arrayOfWayPoint.Count){
					wayPointIndex = 0;
					EndPath();
				}
			}
		}
	}
	
	//Everything handling the actual movement
	private void Move(){
		if (timePast < 0.025f){
			timePast += Time.deltaTime;
		}
		// Always resets to zero, so the accumulation above has no lasting effect.
		timePast = 0;
		// An index outside the list is corrected here, and movement waits for the next step.
		if (wayPointIndex < 0 || wayPointIndex >= npcPath.arrayOfWayPoint.Count){
			SetPath();
			return;
		}
		
		if (((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex]).isPausePoint){
			// The flag stops a waypoint from pausing again on every step while the NPC stands on
			// it.
			if (!((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex]).alreadyStopHere){
				stopMove = true;
				((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex]).alreadyStopHere = true;
				Invoke("moveAgain", ((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex]).pauseTime);
			}
		}
		
		if (!stopMove){
			Vector3 movetowards = ((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex]).transform.position + offset;
			// Height is kept so the NPC turns and moves only in the horizontal plane.
			movetowards.y = transform.position.y;

			if (smooth){
				Quaternion rotationTarget = Quaternion.LookRotation(movetowards - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotationTarget, Time.deltaTime * rotationSpeed);
			}else{
				// Turns the z axis straight toward the target, as the smooth branch does over time.
				transform.rotation = Quaternion.FromToRotation(new Vector3(0,0,1),(movetowards - transform.position).normalized);
			}

			if (Vector3.Distance(movetowards, transform.position) <= wayPointArrivedDistance){
				// Clears the previous waypoint's flag so it can pause again on a later pass; from
				// index 0 the previous one is the last.
				if (wayPointIndex > 0){
					((WayPoint)npcPath.arrayOfWayPoint[wayPointIndex - 1]).alreadyStopHere = false;
				}else{
					((WayPoint)npcPath.arrayOfWayPoint[npcPath.arrayOfWayPoint.Count - 1]).alreadyStopHere = false;
				}
				IfFinishPath();
			}
			
			// Movement follows the facing, so the rotation must be set first.
			transform.position += (transform.forward * speed * Time.deltaTime);
		}
	}

    // FixedUpdate is called once per physics step
    void FixedUpdate () {
		//Only move if started, not finished and the startpoint has been determined.
		if (pathStarted && !pathFinished && startpointOk){
			Move();
		}else{
			//If startpoint has not been checked for and the npcPath Variable is set and
			//not path is empty.
			if (npcPath != null && npcPath.arrayOfWayPoint.Count > 0 && !startpointOk){
				// The start point is resolved at most once, and only after the path has waypoints.
				RecalcStartPoint();
			} 
		}
    }
}
