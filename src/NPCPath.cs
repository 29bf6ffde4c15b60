/*
 * Collects WayPoint components from children named WayPoint_1, WayPoint_2 and onward at start.
 * While selected in the editor, it drops destroyed entries, or rebuilds the list when it is empty.
 */
using UnityEngine;
using System.Collections;


[ExecuteInEditMode]
public class NPCPath : MonoBehaviour {

    public bool loopPath = false;
    public Color color = Color.blue;
    public	ArrayList arrayOfWayPoint = new ArrayList();


    void SetPath()
    {
        this.arrayOfWayPoint.Clear();

        for (int j = 0; j < this.transform.childCount; j++)
        {
            // Numbering starts at 1, and a missing number is skipped rather than ending the scan.
            // A child without a WayPoint adds null.
            Transform t_wayPoint = this.transform.FindChild( "WayPoint_"+(j+1));
            if(t_wayPoint!=null)
            arrayOfWayPoint.Add(t_wayPoint.GetComponent<WayPoint>());
        }
    }

	// Use this for initialization
	void Start () 
    {
        SetPath();
	}
	
    void OnDrawGizmosSelected()
    {
        if (arrayOfWayPoint.Count > 0)
        {
            for (int j = 0; j < arrayOfWayPoint.Count; j++)
                if ((WayPoint)arrayOfWayPoint[j] == null)
                {
                    arrayOfWayPoint.RemoveAt(j);
                    j--;
                }
        }
        else
            SetPath();

    }
}
