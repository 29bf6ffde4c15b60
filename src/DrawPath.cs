/*
 * While showPath is set, each gizmo pass rebuilds path from children named pathName-w-0,
 * pathName-w-1 and onward whenever the child count changes. It then draws a line between each pair
 * of consecutive points, plus one from the last point back to the first when loop is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawPath : MonoBehaviour
{
	public string pathName;
	public bool showPath;
	
	public int steps = 5;
	public bool loop = true;
	public Color color = Color.white;
	[HideInInspector]
	public List<Transform> path = new List<Transform>();
	
	Vector3[] pathPositions;
	[HideInInspector]
	int lastCount;
	
	protected virtual void Awake ()
	{

		
	}
	
	protected virtual void OnDrawGizmos ()
	{
		if(showPath)
		{
			FillSequence();
			DrawGizmos();
		}
	}
	
	protected void DrawGizmos ()
	{
		if (Application.isEditor && !Application.isPlaying)
		{
			// FillSequence has already run for this pass, so clearing lastCount forces a rebuild
			// on the next pass and picks up renamed or reordered children in edit mode.
			lastCount = 0;
		}
		if (path != null)
		{
			for(int i=0, count=path.Count; i<count;i++)
			{
				if (i<count-1) 
				{
					Debug.DrawLine(path[i].position, path[i+1].position, color);
				} else if (loop) 
				{
					Debug.DrawLine(path[count-1].position, path[0].position, color);
				}
			}			
		}
	}
	
	protected void FillSequence () 
	{
		
		if (lastCount!= transform.childCount){
		
			lastCount =  transform.childCount;
			path.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				// An index with no child of that name adds nothing; the movers a PathMoveController
				// hangs here count as children too.
				Transform point = transform.FindChild(pathName+"-w-"+i);
				if (point != null)
					path.Add(point);
			}	
		}
	}
}
