/*
 * Shows or hides every mesh renderer of this object when a collider carrying ColisorTrigger enters
 * or leaves its trigger, so distant objects are not drawn. The renderer list is collected lazily,
 * either in Start or on the first setStatus call.
 */
using UnityEngine;

public class ObjectHideWhenFar : MonoBehaviour {

	MeshRenderer[] renders;

	// Use this for initialization
	void Start () {
		if(renders == null)
		{
			findRenders();
		}
	}
	
	void findRenders()
	{
		MeshRenderer mainRenderer = gameObject.GetComponent<MeshRenderer>();

		if(mainRenderer != null)
		{
			MeshRenderer[] childsRenders = gameObject.GetComponentsInChildren<MeshRenderer>();
			// One extra slot holds the root's own renderer, which is written last.
			renders = new MeshRenderer[childsRenders.Length+1];

			for(int i = 0; i < childsRenders.Length; i++)
			{
				renders[i] = childsRenders[i];
			}
			renders[childsRenders.Length] = mainRenderer;
		}
		else
		{
			renders = gameObject.GetComponentsInChildren<MeshRenderer>();
		}
	}
	
	public void setStatus(bool enable)
	{
		// An empty list is rescanned so that renderers present by then are included.
		if(renders == null || renders.Length == 0)
		{
			findRenders();
		}
		
		for(int i = 0; i < renders.Length; i++)
		{
			renders[i].enabled = enable;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<ColisorTrigger>() != null)
		{
			setStatus(true);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.GetComponent<ColisorTrigger>() != null)
		{
			setStatus(false);
		}
	}
}
