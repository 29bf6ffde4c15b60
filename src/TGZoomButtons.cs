/*
 * A zoom button whose onBegan adds increment to the terrain's X scale and increment/multiplier to
 * its Y scale, keeping the X:Y ratio captured in init, then updates the waypoint's counter-scale.
 * init applies one step immediately.
 */
using UnityEngine;

public class TGZoomButtons : TG_ACT_BUTTON {

	public GameObject terrain;
	public float increment = 0;
	public TGKeepScale waypoint;
	
	private float multiplier; //x/y
	
	public override void init() {
		this.multiplier = terrain.transform.localScale.x / terrain.transform.localScale.y;
		this.onBegan();
	}
	
	public override void onBegan() {
		// A step is refused when a shrink would bring X to 1 or below, or growth would bring it to
		// 6 or above.
		if((terrain.transform.localScale.x + increment <= 1 && increment < 0) 
			|| (terrain.transform.localScale.x + increment >= 6 && increment > 0)) {
			return;
		}	
		terrain.transform.localScale = new Vector3(terrain.transform.localScale.x + increment, terrain.transform.localScale.y + increment/this.multiplier, terrain.transform.localScale.z);
		this.waypoint.updateScale();
	}
	
	public override void onMoving() {}
	
	public override void onEnded() {}
}
