/*
 * Shows a loading screen while another scene loads in the background. The scene name comes from
 * the "TO_LOAD" PlayerPrefs key, with "MainMenu" as the default. Each frame the coroutine shows
 * the progress as a percentage and as the width of a bar.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoadingScene : MonoBehaviour {
	public static string SceneToLoad = string.Empty;
	public TextMesh completion;
	public TextMesh completionCena;
	public GameObject completionBar;
	private float percent = 0;
	/// <summary>
	/// Static and reset at each start, it keeps the shown progress from ever moving backwards.
	/// </summary>
	private static float lastPercent = 0;
	public Transform ajaxLoading;
	/// <summary>
	/// Static, so each load adds "-&gt;scene" to the debug text and it keeps growing across loads.
	/// </summary>
	public static string debugger = string.Empty;
	private AsyncOperation asyncOperation;

	public float maxXScale = 32;

    private IEnumerator Start () {
		ScreenFade.FullDark ();
		ScreenFade.SetDepth(99);
		// Audio stays paused through the load. GameController.Start unpauses it.
		AudioListener.pause = true;//isso desliga o tabalho de audio para poupar cpu

		// A garbage collection is forced half a second into the load.
		Invoke("Garbage", 0.5f);
		
		lastPercent = 0;
		SceneToLoad = PlayerPrefs.GetString("TO_LOAD");
		if (SceneToLoad == null || SceneToLoad == string.Empty) 
		{
			SceneToLoad = "MainMenu";		
		}
		
		//DEBUG
		if(completionCena != null)
		{
			debugger = debugger + "->" + SceneToLoad;
			completionCena.text = debugger;
		}
		
		// Low priority gives the background load less CPU time, so this animation keeps running
		// while the scene loads.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
        asyncOperation = Application.LoadLevelAsync(SceneToLoad);
        while (!asyncOperation.isDone)
        {
        	//prints what percent is loaded
			percent = asyncOperation.progress;
			// Progress is clamped so it never drops below the last shown value.
			percent = (this.percent < lastPercent) ? lastPercent : this.percent;

			// The percentage is cut to a whole number. For example, progress 0.5 shows " 50 %" and
			// a bar of 32 * 0.5 = 16 on the x scale.
			completion.text = " " + ((int) (percent*100f)) + " %";

			float actualScale = maxXScale * percent;
			completionBar.transform.localScale = new Vector3(actualScale, 1.5f, 1);

			lastPercent = percent;
            yield return null;
        }
        yield return asyncOperation;
    }

	void FixedUpdate ()
	{
	}
	
	void Garbage ()
	{
		GC.Collect ();
	}
}
