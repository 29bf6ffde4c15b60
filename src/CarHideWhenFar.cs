/*
 * Turns all child mesh renderers on or off by their horizontal distance to the Aircraft in the
 * scene. It polls every 1.2 s until an Aircraft exists, then checks the distance every 2 s. If the
 * aircraft disappears, it goes back to polling.
 */
using UnityEngine;

public class CarHideWhenFar : MonoBehaviour
{
	[HideInInspector]
	public float maxDistance = 1000;
	
	private Aircraft aircraft ;
	
	private Vector2 v0;
	private Vector2 v1;
	private MeshRenderer[] meshs;

	
	// Use this for initialization
	void Start ()
	{
		meshs = this.gameObject.GetComponentsInChildren<MeshRenderer>();
		InvokeRepeating("findHeli",1.2f,1.2f);
	}

	//Metodo buscar helicoptero
	private void findHeli(){
		aircraft = GameObject.FindObjectOfType<Aircraft>();
		if(aircraft != null){
			CancelInvoke("findHeli");
			InvokeRepeating("calculateDistance",2f,2f);
		}
	}
	//Metodo calcular distancia para ativar ou desativar renderizamento
	private void calculateDistance ()
	{

		if (aircraft)
		{
			v0 = new Vector2(aircraft.transform.position.x, aircraft.transform.position.z);
			v1 = new Vector2(this.transform.position.x, this.transform.position.z);
			// Height is ignored: 600 m east and 800 m north gives 1000 m, which is not below
			// maxDistance, so the meshes hide.
			float distance = Vector2.Distance(v0, v1);
			for (int i = 0; i < meshs.Length; i++)
			{
				meshs[i].enabled = distance < maxDistance;
			}
		}
		else
		{
			CancelInvoke("calculateDistance");
			InvokeRepeating("findHeli",1.2f,1.2f);
		}
	}
}
