using UnityEngine;

/// <summary>
/// Sets texture quality from device memory, keeps the screen awake, then after 0.5 s stores the
/// target scene name and opens the Loading scene.
/// </summary>
public class SplashController : MonoBehaviour {

	public bool resetPlayerPrefs = false;
	
	void Awake()
	{
		// Memory is in MB: 256 or less drops two mip levels, 512 or less drops one, and more keeps
		// full resolution.
		if(SystemInfo.systemMemorySize <= 256)
		{
			QualitySettings.masterTextureLimit = 2;
		}
		else if(SystemInfo.systemMemorySize <= 512)
		{
			QualitySettings.masterTextureLimit = 1;
		}
		else
		{
			QualitySettings.masterTextureLimit = 0;
		}
	}

	// Use this for initialization
	void Start () {
		
		// Recomecar a primeira missao
		PlayerPrefs.SetInt("JA_VOOU_UMA_MISSAO", 0);
		PlayerPrefs.Save();
		
		// -1 is Unity's SleepTimeout.NeverSleep.
		Screen.sleepTimeout = -1;
		
		Application.targetFrameRate = 120;

		Invoke("loadGame", 0.5f);
	}

	void loadGame() 
	{
		PlayerPrefs.SetString("TO_LOAD", "GameScene");
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}
}
