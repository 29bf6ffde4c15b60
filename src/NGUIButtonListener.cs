/*
 * Forwards a click to target by SendMessage to functionTarget, passing its own GameObject.
 */
using UnityEngine;

public class NGUIButtonListener : MonoBehaviour {

	public GameObject target;	
	public string functionTarget;
	public GameController.ButtonType buttonType;
	public void OnButtonClicked()
	{
		target.SendMessage(functionTarget, gameObject);
	}
}
