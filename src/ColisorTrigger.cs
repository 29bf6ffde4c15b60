using UnityEngine;

public class ColisorTrigger : MonoBehaviour {
	
	[HideInInspector]
	public GameObject toFollow;

	private SphereCollider colisor;
	private float maxRadius;

	void Start (){
		// Every ObjectHideWhenFar gets setStatus(false) before this collider follows anything.
		ObjectHideWhenFar[] allObj = FindObjectsOfType<ObjectHideWhenFar>();
		for(int i=0;i<allObj.Length;i++){
			allObj[i].setStatus(false);
		}		
		colisor = this.gameObject.GetComponent<SphereCollider>();
	}

	//Método utilizado para atualizar a posição do Collider
	private void atualizarPosicao(){
		this.transform.position = toFollow.transform.position;
		colisor.radius = maxRadius;	
	}
	//Método para redefinir objeto a seguir e o raio de ação para ativar e desativar objetos
	public void changeObjectToFollow(GameObject toFollowNow, float radius){
		// Cancelling first keeps only one repeating update running when the target changes.
		CancelInvoke("atualizarPosicao");
		this.toFollow = toFollowNow;
		this.maxRadius = radius;
		// The first update comes after 1 s, then every 0.1 s. Until then the old position and
		// radius remain.
		InvokeRepeating("atualizarPosicao",1f,0.1f);
	}
}
