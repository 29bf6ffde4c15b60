/*
 * updateScale sets local X and Y to 1/(parent scale × size); a parent X of 2 with size 10 gives
 * 0.05.
 */
using UnityEngine;

public class TGKeepScale : MonoBehaviour {
	
	public float size = 10.0f;
	
	public void updateScale() {
		this.transform.localScale = new Vector3(1.0f / transform.parent.localScale.x / this.size, 1.0f / transform.parent.localScale.y / this.size, transform.localScale.z);
	}
}
