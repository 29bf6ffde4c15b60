/*
 * Each frame advances c by 0.01 until it reaches 1, evaluates a cubic Bézier through start,
 * handle1, handle2 and end at c, and draws a cyan segment from the previous point q0 to the new
 * one.
 */
using UnityEngine;

public class CalculateBezier : MonoBehaviour
{ 
	
	public float c;
	public Vector3 q0;
	public Vector3 q1;
	
	public Transform start;
	public Transform end;
	
	public Transform handle1;
	public Transform handle2;
	// Use this for initialization	
	void Start ()
	{
		
	}
	// Update is called once per frame	
	void Update ()
	{
		
		if(c<1)
		{
			c=Mathf.Min(c+0.01F,1);
			q1=CalculateBezierPoint(c,start.position,handle1.position,handle2.position,end.position);
			Debug.DrawLine(q0,q1,Color.cyan,1000);
			q0=q1;
		}
	}
	public static Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		
		// Bernstein form: at t = 0.5, u = 0.5, so the four weights are 0.125, 0.375, 0.375, 0.125.
		float u = 1 - t;		
		float tt = t * t, uu = u * u;		
		float uuu = uu * u, ttt = tt * t;
		Vector3 p = uuu * p0; 
		p += 3 * uu * t * p1; 
		p += 3 * u * tt * p2; 
		p += ttt * p3;
		
		return p;
	}
}
