/*
 * Keeps a set of mission-complete labels hidden at start, and turns them all on or off through
 * setEnable.
 */
using UnityEngine;

public class MissionCompleteLabel : MonoBehaviour {
	
	public UILabel[] textos; 
	
	// Use this for initialization
	void Start () {
		setEnable(false);
	}
	
	/// <summary>
	/// Sets each label's enabled flag to status. A null array leaves everything unchanged.
	/// </summary>
	public void setEnable(bool status){
		if(textos != null){
			for(int i =0; i < textos.Length; i++)
			textos[i].enabled = status;
		}
	}
}
