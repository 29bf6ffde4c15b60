using UnityEngine;

//Metodo utilizado dentro do helicoptero
//Esse script eh utilizado para mostrar ou esconder os detalhes
//Utilizado somente dentro do cockpit
public class CockpitEnable : MonoBehaviour {

	public GameObject[] listEnable;
	public GameObject[] listDisable;
	
	private bool isCockpitActive;

	void Start () {
		// Caching the current state means nothing is toggled until the cockpit camera state
		// changes.
		isCockpitActive = CockpitCam.cockpitCamIsActive;
	}
	void Update () {
		// Acts only on a change, so SetActive is not called every frame.
		if(CockpitCam.cockpitCamIsActive != this.isCockpitActive){
			for(int ele=0; ele<listEnable.Length; ele++){
				listEnable[ele].SetActive(CockpitCam.cockpitCamIsActive);			
			}
			
			for(int ele=0; ele<listDisable.Length; ele++){
				listDisable[ele].SetActive(!CockpitCam.cockpitCamIsActive);
			}
			
			isCockpitActive = CockpitCam.cockpitCamIsActive;
		}
	}	
}
