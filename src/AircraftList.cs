/*
 * Builds selectable entries from the CustomAircraftController list and marks one entry as current
 * by its prefab name.
 */
using UnityEngine;
using System.Collections;

public class AircraftList : MonoBehaviour {

	public TerminalAircraft[] listOfTerminalAircraft;
	public TerminalAircraft currentTerminalAircraft;

	/// <summary>
	/// The array is rebuilt on each call and keeps the controller's order, so each entry's index
	/// equals its position.
	/// </summary>
	public void LoadAircrafts(){
		System.Collections.ArrayList listOfCustomAircrafts = CustomAircraftController.GetListOfCustomAircrafts();
		listOfTerminalAircraft = new TerminalAircraft[listOfCustomAircrafts.Count];
		
		int index = 0;
		foreach(CustomAircraft customAircraft in listOfCustomAircrafts){
			listOfTerminalAircraft[index] = new TerminalAircraft();
			
			listOfTerminalAircraft[index].index = index;
			listOfTerminalAircraft[index].prefabName = customAircraft.prefabName;
			
			index++;
		}		
	}
	/// <summary>
	/// The match ignores case and surrounding spaces, and every other entry is deselected. The
	/// scene object is looked up by its upper-cased name only once, then cached. If nothing
	/// matches, the previous current entry, possibly null, is returned.
	/// </summary>
	public TerminalAircraft GetAircraft(string prefabName){
		foreach(TerminalAircraft terAir in listOfTerminalAircraft){
			if(terAir != null){
				if(prefabName.Trim().ToLower() == terAir.prefabName.Trim().ToLower()){
					if(terAir.aircraft == null){
						terAir.aircraft = GameObject.Find(terAir.prefabName.ToUpper());
					}
					currentTerminalAircraft = terAir;
					currentTerminalAircraft.selected = true;
				}
				else{
					terAir.selected = false;
				}
			}
		}
		return currentTerminalAircraft;
	}
		
	private void DisableLights(){
	}
	
	private void EnableLights(){
	}

	private void OnChangeCamera(){
		DisableLights();
	}		
}
