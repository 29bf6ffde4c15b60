// A small working replacement of NGUI's UIButton, written for this project from the calls the game
// makes. The engine sends OnClick when the player taps the object; the onClick delegates then run
// only while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A button with a collider is switched by its collider (taps then miss it), otherwise by enabled.
	public bool isEnabled
	{
		get { Collider c = collider; return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = collider;
			if (c != null)
				c.enabled = value;
			else
				enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
