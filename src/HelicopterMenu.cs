using UnityEngine;

/// <summary>
/// indiceMenu is only stored here and is not read in this class.
/// </summary>
public class HelicopterMenu : MonoBehaviour 
{
	public int indiceMenu;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
