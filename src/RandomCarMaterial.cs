using UnityEngine;

public class RandomCarMaterial : MonoBehaviour {

	public Material[] materials;
	public GameObject mainCar;
	
	public int matIndex;

	// Use this for initialization
	void Start () {
	
		// Only the first material slot is replaced, and the other slots keep their own materials.
		int index = Random.Range(0,materials.Length);
		Material[] carMaterials = mainCar.renderer.materials;
		carMaterials[0] = materials[index];
		mainCar.renderer.materials = carMaterials;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
