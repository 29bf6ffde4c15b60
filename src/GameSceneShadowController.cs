/*
 * On start, picks a light by the active quality level's name: for "MobileHigh" or "Desktop" it
 * enables shadowLight and deactivates every scene object named "Shadow", otherwise it enables
 * fastLight.
 */
using UnityEngine;

public class GameSceneShadowController : MonoBehaviour {
	public Light shadowLight;
	public Light fastLight;

	void Start () {
		if(QualitySettings.names[QualitySettings.GetQualityLevel()] == "MobileHigh" || QualitySettings.names[QualitySettings.GetQualityLevel()] == "Desktop") {
			fastLight.enabled = false;
			shadowLight.enabled = true;
			GameObject[] ObjFind = (GameObject[]) FindObjectsOfType(typeof(GameObject));
			foreach (GameObject go in ObjFind) {
				if (go.name == "Shadow") {
					go.SetActive(false);
				}
			}
		} else {
			fastLight.enabled = true;
			shadowLight.enabled = false;
		}
	}
	void Update () {
	
	}
}
