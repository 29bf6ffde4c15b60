/*
 * Copies the brightness from the nearest ancestor CorrectLens onto this object's LensFlare every
 * 0.4 s. It can also swap the flare asset by distance and zoom.
 */
using UnityEngine;

public class CorrectLensOnAircraft : MonoBehaviour {

	private LensFlare lens;
	public Flare flareBig;
	public Flare flareSmall;
	public bool changeFlare;
	private CorrectLens correctLens;
	// Use this for initialization
	void Start () {
		lens = this.gameObject.GetComponent<LensFlare>();
		if(lens != null){
			InvokeRepeating("changeBrightness",0.4f,0.4f);
			
			bool found = false;
			// The search starts at the parent, not at this object, and climbs until a CorrectLens
			// is found.
			Transform ancestor = this.gameObject.transform.parent;
			while(found == false){
				CorrectLens cl = ancestor.gameObject.GetComponent<CorrectLens>();
				if(cl != null){
					found = true;
					this.correctLens = cl;
					if(lens != null)
						lens.brightness = this.correctLens.flareBrightness;

				}
				else{ancestor = ancestor.parent;}
			}
		}		
	}
	//Método para corrigir a forca do brilho
	public void changeBrightness()
	{
		if(this.lens != null && this.correctLens != null){
			this.lens.brightness = this.correctLens.flareBrightness;

			if(changeFlare){
				if(this.correctLens.distance < 100){
					lens.flare = flareBig;
				}
				else{
					lens.flare = flareSmall;
				}
				// Any field of view other than 60 removes the flare, overriding the distance
				// choice above.
				if(this.correctLens.cameraFieldofView != 60){
					lens.flare = null;
				}
			}
		}
	}
}
