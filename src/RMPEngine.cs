/*
 * Scales the object with the aircraft's propeller RPM. FixedUpdate accumulates time and acts once
 * 0.05 s has built up, looking up an Aircraft while none is held. It then sets each axis to the
 * start scale plus axisScale times maxScale times RPM over maxRPM; with maxRPM 0, the scale is
 * left as it is.
 */
using UnityEngine;

public class RMPEngine : MonoBehaviour {

	private Vector3 startScale;
	private Aircraft aviao;
    private float maxRPM;

	public float maxScale;

    public Vector3 axisScale;

    float ctrlTime = 0;

	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	void FixedUpdate () {
        ctrlTime += Time.deltaTime;
        if(ctrlTime < 0.05f) {
            return;
        }
        ctrlTime = 0;

        if (!aviao)
            aviao = (Aircraft)GameObject.FindObjectOfType(typeof(Aircraft));

		if( aviao != null){

           maxRPM = aviao.chopper.maxRPM;
            float currentRPM = aviao.chopper.PropellerRPM;

            if (maxRPM != 0){
                transform.localScale = new Vector3(startScale.x+(axisScale.x * ((currentRPM/ maxRPM) * maxScale)),
                                               startScale.y + (axisScale.y * ((currentRPM / maxRPM) * maxScale)), 
                                               startScale.z + (axisScale.z * ((currentRPM / maxRPM) * maxScale)));
            }
            else
                maxRPM = aviao.chopper.maxRPM;
        }
    }
}
