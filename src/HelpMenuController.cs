/*
 * Toggles the help menu on the H key; a press fewer than six frames after the last toggle is
 * ignored.
 */
using UnityEngine;

public class HelpMenuController : MonoBehaviour
{
	int ctd=0;
    public GameObject helpMenu;

	public void helpExit()
	{
		helpMenu.SetActive(false);
	}
	
	void Update()
	{
		ctd++;
		if(Input.GetKeyDown(KeyCode.H) && ctd>5)
		{
			ctd=0;
			helpMenu.SetActive(!helpMenu.activeInHierarchy);
		}
	}
}
