/*
 * Holds per-aircraft settings edited in the inspector, plus six shared name strings. Start does
 * nothing, and the private aircraft field is never assigned here.
 */
using UnityEngine;
using System;

public class AircraftInfo : MonoBehaviour {

    public static String BELL47 = "Bell47";
    public static String BELL206 = "Bell206";
    public static String APACHE = "Apache";
    public static String DOLPHIN = "Dolphin";
    public static String TG916 = "TG916";
    public static String BELL407 = "Bell407";

    private Aircraft aircraft;
	public string aircraftName;
	public bool hasCockpit;
    public float throttleOnEngineExplosion;

	public float rollwiseDamping = 5.0f;
	public float forcedVelocity = 50.0f;
	
    // Use this for initialization
    void Start (){
    }
}
