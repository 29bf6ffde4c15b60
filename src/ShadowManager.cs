/*
 * Keeps the scene object named "ShadowObject" lying flat under this object each frame, placed just
 * above the ground found by a downward ray. On "MobileHigh" or "Desktop" quality the shadow object
 * is deactivated and this component disables itself, so LateUpdate stops running.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour {
	GameObject shadowObject;
	public Material shadowMaterial;
	Vector3 pos = new Vector3();
	Vector3 rot= new Vector3();
	Vector3 startPosition;
	RaycastHit hit;
	public LayerMask MaskForHeli;

	void Start () {
		shadowObject = GameObject.Find("ShadowObject");
		if(shadowObject != null) {
			shadowObject.transform.localScale = new Vector3(36.78188f, 36.78188f, 36.78188f);
			shadowObject.renderer.material = shadowMaterial;
			if(QualitySettings.names[QualitySettings.GetQualityLevel()] == "MobileHigh" || QualitySettings.names[QualitySettings.GetQualityLevel()] == "Desktop") {
				shadowObject.SetActive(false);
				enabled = false;
			}
		}
	}
	void LateUpdate () {
		if(shadowObject) {
			pos = gameObject.transform.position;
			rot = gameObject.transform.eulerAngles;
			rot.x = 90;
			rot.z = 0;
			rot.y = gameObject.transform.eulerAngles.y;
			shadowObject.transform.eulerAngles = rot;
			startPosition = transform.position;
			startPosition.y += 0.1f;
			// Casts from 0.1 above this object down at most 30 units against the MaskForHeli
			// layers; with no hit the renderer is hidden, though the position still follows this
			// object.
			if(Physics.Raycast(startPosition, Vector3.down, out hit, 30, MaskForHeli)) {
				pos.y = hit.point.y + 0.1f;
				shadowObject.renderer.enabled = true;
			} else {
				shadowObject.renderer.enabled = false;
			}
			shadowObject.transform.position = pos;
		}
	}
}
