/*
 * Every 0.5 s, computes a flare brightness from the distance to the camera marked with
 * CameraForLens. It exposes the brightness, the distance and the field of view for
 * CorrectLensOnAircraft to read.
 */
using UnityEngine;

public class CorrectLens : MonoBehaviour {

	//Scripts auxiliar para permitir que cameras externas ao cenario possa interagir.
	
	[HideInInspector]
	public float flareBrightness;
	
	[HideInInspector]
	public float distance;
	
	[HideInInspector]
	public float cameraFieldofView;
	
	public float flareDivisor = 18f;
	public float minimumSize = 0.1f;
	public float divisorField = 15f;
	
	private GameObject objCamera;
	private Camera cam;
	
	void Start () {		
		CameraForLens camLens = GameObject.FindObjectOfType<CameraForLens>();
		if(camLens != null){
			objCamera = camLens.gameObject;
			cam = objCamera.GetComponent<Camera>();
			flareBrightness = 0;		
			InvokeRepeating("correctLens",0.5f,0.5f);
		}
	}

	public void correctLens(){
		if(objCamera != null){
			distance = Vector3.Distance(objCamera.transform.position, this.transform.position);
			// Brightness falls with distance: with the divisor 18, a distance of 36 m gives 0.5.
			flareBrightness = flareDivisor / distance;
			
			cameraFieldofView = cam.fieldOfView;
			
			float tempMinimumSize = minimumSize;
			if(cameraFieldofView != 60){
				//Reduzir a força do brilho pois a camera esta com Zoom aplicado
				
				float aumento = cameraFieldofView / divisorField;
				// Example: a field of view of 30 over 15 gives 2, capped to 1, so only fields
				// below 15 dim the flare.
				aumento = aumento>1?1:aumento;
				
				flareBrightness = flareBrightness * aumento;
				
				tempMinimumSize = minimumSize / 2;
			}
			
			// Clamped between the minimum size and 1; the minimum is halved when the field of view
			// is not 60.
			flareBrightness = flareBrightness>1?1:flareBrightness<tempMinimumSize?tempMinimumSize:flareBrightness;
		}
	}
}
