using UnityEngine;

/// <summary>
/// Turns this object about Y so it points from the helicopter toward the mission's destination pad.
/// Every 0.1 s it polls MissionCreator until the helicopter exists. It then attaches a helper
/// object to the helicopter and switches to updating every 0.01 s.
/// </summary>
public class SetaPointToMission : MonoBehaviour {

	GameObject helicopter;
	GameObject helipad;
	GameObject toLook;
	MissionCreator creator;
	
	// Use this for initialization
	void Start () {
	
		creator = FindObjectOfType<MissionCreator>();
		
		toLook = new GameObject("_tolook");
		toLook.transform.parent = null;
		
		Transform t = gameObject.transform.parent;
		while(true)
		{
			if(t == null || t.parent == null)
			{
				break;
			}
			t = t.parent;
		}
		
		InvokeRepeating("getHelicopterAndPad", 0.1f, 0.1f);
	}
	
	void getHelicopterAndPad()
	{
		this.helicopter = creator.getHelicopter();
		this.helipad = creator.getFinalHelipad();
		
		if(helicopter != null && helipad != null)
		{
			toLook.transform.parent = helicopter.transform;
			toLook.transform.localPosition = Vector3.zero;
			toLook.transform.localEulerAngles = Vector3.zero;
			
			CancelInvoke("getHelicopterAndPad");
			InvokeRepeating("updateSeta", 0.01f, 0.01f);
		}
	}
	
	void updateSeta()
	{
		toLook.transform.LookAt(helipad.transform);
		// The arrow's yaw is the helper's yaw toward the pad minus the helicopter's yaw, e.g. 90 −
		// 30 = 60.
		this.transform.eulerAngles = new Vector3(0, toLook.transform.eulerAngles.y - helicopter.transform.eulerAngles.y, 0);
	}
}
