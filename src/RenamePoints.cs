using UnityEngine;

/// <summary>
/// Runs in the editor. Ticking executar renames child points once to "&lt;parent&gt;-w-&lt;i&gt;"
/// in child order, then clears itself.
/// </summary>
[ExecuteInEditMode]
public class RenamePoints : MonoBehaviour {

	public bool executar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(executar)
		{
			executar = false;
			
			PathPoint[] points = gameObject.GetComponentsInChildren<PathPoint>();
			
			for(int i = 0; i < points.Length; i++)
			{
				points[i].name = gameObject.name+"-w-"+i;
			}
			
		}
	}
}
