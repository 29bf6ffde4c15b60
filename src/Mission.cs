/*
 * Holds one mission's data: text, type, hour, aircraft, start and end helipads, event variable,
 * reward, angle and waypoints. imprimir builds these into one text block and writes it to the
 * debug log.
 */
using UnityEngine;
using System.Collections;
using System;


public class Mission {

	public String textMission;
	public String missionType;
	public String hour;
	public String aircraft;
	public String aeroportoInicial;
	public String aeroportoFinal;
	public String variavelEvento;
	public ArrayList waypoints;
	public String reward;
	public String angle;

	
	/// <summary>
	/// Reads waypoints.Count, so waypoints must be set before this is called. An empty list adds
	/// the line "NO WAYPOINTS".
	/// </summary>
	public void imprimir(){
		String messege = "--------------";
		messege += "\n" + textMission;
		messege += "\n" + missionType;
		messege += "\n" + hour;
		messege += "\n" + aircraft;
		messege += "\n" + reward;
		messege += "\n" + angle;
		messege += "\nFROM: " + aeroportoInicial;
		messege += "\nTO: " + aeroportoFinal;
		messege += "\nDistanciaEvento: " + variavelEvento;
		
		if(waypoints.Count > 0){
			for(int i = 0; i < waypoints.Count; i++){
			}
		}
		else
			messege += "\nNO WAYPOINTS";

		Debug.Log(messege);
	}
}
