/*
 * Fires missiles from this object's position. Firing works only if a FireButton with a UISprite
 * exists at start, and that sprite is then shown.
 */
using UnityEngine;

public class MisselFiring : MonoBehaviour {
	private GameObject missil;
	private bool canFire;

	void Start () 
	{
		// Resources.Load returns null if no "Missil" prefab exists under a Resources folder.
		missil = (GameObject)Resources.Load("Missil"); // loads the prefab from the resources folder

		FireButton fireButton = FindObjectOfType<FireButton>();
		if(fireButton != null)
		{
			UISprite sprite = fireButton.gameObject.GetComponent<UISprite>();
			if(sprite != null)
			{
				sprite.enabled = true;
				canFire = true;
			}
		}
	}

	public void fire()
	{
		if(canFire)
		{
			GameObject newMisseiFire = (GameObject)Instantiate(missil, gameObject.transform.position, gameObject.transform.rotation);
			// The missile keeps this object's rotation with 15 degrees added to its local z angle.
			newMisseiFire.transform.localEulerAngles = new Vector3(newMisseiFire.transform.localEulerAngles.x, newMisseiFire.transform.localEulerAngles.y, newMisseiFire.transform.localEulerAngles.z + 15);
		}
	}
}
