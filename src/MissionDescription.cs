using UnityEngine;

/// <summary>
/// Sets fixed mission text on the UILabel on this object.
/// </summary>
public class MissionDescription : MonoBehaviour
{
	UILabel label;
	
	// Use this for initialization
	void Start ()
	{
		label = gameObject.GetComponent<UILabel>();
		
		if (label)
		{
			label.text = "Your mission is fly a helicopter like a pro";
			
			label.text = label.text.Replace("Fighter-86", "Space Bus");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
