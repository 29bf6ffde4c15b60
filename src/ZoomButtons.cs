/*
 * Zooms the minimap terrain by changing its scale by increment on each press, within fixed limits,
 * and has the waypoint pin rescale to cancel the change. init records the x:y scale ratio, so y
 * grows in proportion, and then applies one step. onBegan relies on init having set that ratio.
 */
using UnityEngine;

public class ZoomButtons : MonoBehaviour {

    public GameObject terrain;
    public float increment;
    public KeepScale waypoint;
    private float multiplier;

    public void init()
    {
        multiplier = terrain.transform.localScale.x / terrain.transform.localScale.y;
        onBegan();
    }
	
	public void onBegan()
    {
        // Negative steps stop once they would reach x = 1, positive ones once they would reach 6.
        if (terrain.transform.localScale.x + increment <= 1.0f && increment < 0.0f)
        {
            return;
        }

        if (terrain.transform.localScale.x + increment >= 6.0f && increment > 0.0f)
        {
            return;
        }

        // With x at 2 and y at 1, the ratio is 2, so an increment of 0.5 adds 0.5 to x and 0.25 to
        // y.
        terrain.transform.localScale = new Vector3(terrain.transform.localScale.x + increment, terrain.transform.localScale.y + increment / multiplier, terrain.transform.localScale.z);
        waypoint.updateScale();
    }
}
