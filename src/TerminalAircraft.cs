/*
 * Serializable record of an aircraft prefab name, object, index and selected flag.
 */
using UnityEngine;

[System.Serializable]
public class TerminalAircraft {
	public int index;
	public string prefabName;
	public GameObject aircraft;
	public bool selected;
}
