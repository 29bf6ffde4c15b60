/*
 * Drives qtde objects around a closed loop made of the PathPoint children. Start drops every child
 * onto the ground below it and spreads the movers evenly along the points. Each frame, every mover
 * steps forward, turns toward its next point and advances to the following point once it is close
 * enough. Movement goes through a kinematic Rigidbody or directly through the transform.
 */
using UnityEngine;

public class PathMoveController : MonoBehaviour {

	public int qtde = 1;
	public GameObject[] objsToMove;
	public GameObject onlyThisToMove;
	PathToMove[] toMove;
	PathPoint[] lstPoints;
	int[] iAtual;
	int[] iNext;
	Vector2[] d0;
	Vector2[] d1;
	float[] maxDistance;
	
	public bool moveRigidyBody;
	Rigidbody[] toMoveRigidiBody;
	
	
	public float groundOffset;
	public float speed = 1;
	public float turningSpeed = 0.01f;

	// Use this for initialization
	void Start () {
		
		// Each child is placed at the hit point plus groundOffset; a child with nothing below it
		// keeps its position.
		foreach(Transform t in transform)
		{
			RaycastHit ray;
			if(Physics.Raycast(t.position, Vector3.down, out ray))
			{
				Vector3 pos = ray.point;
				pos.y += groundOffset;
				t.position = pos;
			}
		}
		
		
		lstPoints = gameObject.GetComponentsInChildren<PathPoint>();
		toMove = new PathToMove[qtde];
		
		iAtual = new int[qtde];
		iNext = new int[qtde];
		d0 = new Vector2[qtde];
		d1 = new Vector2[qtde];
		maxDistance = new float[qtde];		
		
		toMoveRigidiBody = new Rigidbody[qtde];
	
		// Spacing between start points. With 12 points and qtde 3 it is 4, so the movers start at
		// points 0, 4 and 8. With more movers than points, the spacing is clamped to 1.
		int distanciaEntreObjs = lstPoints.Length / toMove.Length;
		distanciaEntreObjs = distanciaEntreObjs == 0 ? 1 : distanciaEntreObjs;
		
		for(int i = 0; i < toMove.Length; i++)
		{
			iAtual[i] = distanciaEntreObjs * i;
			
			iNext[i] = iAtual[i];
			// Wrapping to 0 after the last point makes the path a loop.
			iNext[i] = iNext[i] + 1 >= lstPoints.Length ? 0 : iNext[i]+1;
		
			
			GameObject toInstantiate = null;
			if(objsToMove != null && objsToMove.Length > 0)
			{
				// Prefabs are used in turn (i % count), so with 2 prefabs the movers alternate
				// between them.
				int iResource = i % objsToMove.Length;
				toInstantiate = (GameObject)Instantiate(objsToMove[iResource], lstPoints[iAtual[i]].transform.position, Quaternion.identity);
			}
			else
			{
				// Without prefabs, the single existing onlyThisToMove object fills every slot.
				toInstantiate = onlyThisToMove;
			}
				
			toInstantiate.transform.parent = gameObject.transform;
			toMove[i] = toInstantiate.GetComponent<PathToMove>();
			toMove[i].transform.LookAt(lstPoints[iNext[i]].transform.position);
			
			
			// The arrival radius is 4 times the average scale, e.g. scale (1,2,3) → 2 → 8 units.
			float distance = toMove[i].transform.localScale.x + toMove[i].transform.localScale.y + toMove[i].transform.localScale.z;
			distance /= 3;
			distance *= 4f;
			maxDistance[i] = distance;
			
			if(moveRigidyBody)
			{
				if(toMove[i].gameObject.rigidbody == null)
				{
					// Kinematic and without gravity, so only MovePosition and MoveRotation move
					// it.
					Rigidbody rigdBody = toMove[i].gameObject.AddComponent<Rigidbody>();
					rigdBody.useGravity = false;
					rigdBody.isKinematic = true;
				}
				toMoveRigidiBody[i] = toMove[i].gameObject.rigidbody;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i = 0; i < toMove.Length; i++)
		{	
			if(moveRigidyBody)
			{
				// This mode scales by Time.deltaTime; the transform mode below moves speed and
				// turns turningSpeed per frame.
				toMoveRigidiBody[i].MovePosition(toMove[i].transform.position + toMove[i].transform.forward * speed * Time.deltaTime);
				toMoveRigidiBody[i].MoveRotation(Quaternion.Slerp(toMove[i].transform.rotation, Quaternion.LookRotation(lstPoints[iNext[i]].transform.position - toMove[i].transform.position), turningSpeed * Time.deltaTime));
			}
			else
			{
				toMove[i].transform.Translate(Vector3.forward * speed);
				toMove[i].transform.rotation = Quaternion.Slerp(toMove[i].transform.rotation, Quaternion.LookRotation(lstPoints[iNext[i]].transform.position - toMove[i].transform.position), turningSpeed);
			}
			
			
			d0[i].x = toMove[i].transform.position.x;
			d0[i].y = toMove[i].transform.position.z;
			d1[i].x = lstPoints[iNext[i]].transform.position.x;
			d1[i].y = lstPoints[iNext[i]].transform.position.z;
			
			// Distance is measured on the XZ plane, so height differences are ignored.
			float distance = Vector2.Distance(d0[i], d1[i]);
			if(distance < maxDistance[i])
			{
				iAtual[i] = iNext[i];
				iNext[i] = iNext[i] + 1 >= lstPoints.Length ? 0 : iNext[i]+1;
			}
		}
	}
}
