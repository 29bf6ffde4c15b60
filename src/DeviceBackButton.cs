using System;
using UnityEngine;
using UnityEngine.UI;

public class DeviceBackButton : MonoBehaviour
{
	public enum Action
	{
		exit,
		custom
	}

	public Action action;
	public GameObject targetObject;
	public string functionTarget;

	private bool blocked; 

	void performAcition()
	{
		switch(action)
		{
				case Action.exit:
					Application.Quit();
					break;
				case Action.custom:
					targetObject.SendMessage(functionTarget);
					break;
		}
	}

	void Update()
	{
		#if UNITY_ANDROID
		if(DevicePlatform.IsMobile())
		{

			// Check if Back was pressed this frame
			if (Input.GetKey(KeyCode.Escape) && !blocked)
			{				
				blocked = true;
				performAcition();
			}
			else if(!Input.GetKey(KeyCode.Escape))
			{
				blocked = false;
			}
		}
		#endif
	}
}
