/*
 * Logs the shader and name of each listed material whose shader string contains "Cutout" or
 * "Leaves".
 */
using UnityEngine;

public class ListMaterialType : MonoBehaviour {

	public Material[] materialList;

	// Use this for initialization
	void Start () {
		foreach (Material item in materialList) 
		{
			if(item.shader.ToString().Contains("Cutout") || item.shader.ToString().Contains("Leaves"))
			{
				Debug.Log("material " + item.shader.ToString() + " --> " + item.name);
			}
		}
	}
}
