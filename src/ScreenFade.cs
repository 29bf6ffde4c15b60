using UnityEngine;

//Used for fading of a GUITexture. 
public class ScreenFade : MonoBehaviour 
{
	public GUITexture currentGUITexture; //GUITexture to be faded
	public GameObject eventTarget; //Target triggered after fade completed
	public float alphaVariation; //Speed of fade
	public Camera currentCamera;
	public string eventTargetFunction; //Target function to me triggered when fade completed
	
	private enum Status {idle, fade_in, fade_max, fade_out} //Current status of fading. used for switchcase to trigger individual actions
	
	/// <summary>
	/// The last object to wake owns every static call; the calls do nothing while none exists.
	/// </summary>
	private static ScreenFade instance; //Just this instance present
	private Status status;
	private float variation;
	private Color color;
	/// <summary>
	/// Multiplies every requested step, so the default 0.05 becomes 0.15 alpha per GUI event.
	/// </summary>
	private float speed = 3f;
	
	private void Awake ()
	{
		// Keeps the overlay across scene loads.
		DontDestroyOnLoad(gameObject); //Don't destroy even if a new scene is loaded
		instance = this;
		currentGUITexture.color = Color.white;
	}

	private void Start () 
	{
		SetSize();
	}
	
	public static void SetDepth(int depth){
		if (instance != null){
			if (instance.currentCamera.depth != depth){
				instance.currentCamera.depth = depth;
			}
		}
	}

	public static void FullDark ()
	{
		if (instance != null) 
		{
			instance.color = Color.white;
			instance.currentGUITexture.color = instance.color;
		}
	}
	
	//Called to initiate a fade out. Instant with black overlay and than visible.
	public static void FadeOut(GameObject eventTarget, string eventTargetFunction, float alphaVariation = 0.05f)
	{
		if (instance != null) 
		{
			alphaVariation *= instance.speed;
			FullDark();
			instance.alphaVariation = alphaVariation;
			instance.eventTargetFunction = eventTargetFunction;
			instance.color = Color.white;					
			// Fades from opaque to clear, and the callback fires at once instead of after the
			// fade.
			instance.variation = -instance.alphaVariation;
			instance.status = Status.fade_out;
			if (eventTarget != null) //Trigger function if provided
			{
				eventTarget.SendMessage(eventTargetFunction);
			}
		}
	}
	
	//Called to initiate a fade in. Become visible over time.
	public static void Fade(GameObject eventTarget, string eventTargetFunction, float alphaVariation = 0.05f)
	{
		if (instance != null) 
		{
			alphaVariation *= instance.speed;
			instance.eventTarget = eventTarget;
			instance.alphaVariation = alphaVariation;
			instance.eventTargetFunction = eventTargetFunction;
			instance.color = Color.white;
			// Starts clear and rises to opaque; the callback waits for full opacity.
			instance.color.a = 0;					
			instance.variation = instance.alphaVariation;
			instance.status = Status.fade_in;			
		}
	}
	
	//Sets the GUITextures size to cover the screen.
	private void SetSize ()
	{
		Rect GUISize = currentGUITexture.pixelInset;
		// Ten extra pixels, centred, keep the edges covered; at 1920 wide the inset x is -965.
		int x = Screen.width + 10;
		int y = Screen.height + 10;
		GUISize.x = -(x / 2);
		GUISize.y = -(y / 2);
		GUISize.width = x;
		GUISize.height = y;
		currentGUITexture.pixelInset = GUISize;
	}

	//Handles actual alpha fading of the GUITexture.
	private void OnGUI ()
	{
		// OnGUI can run several times per frame, so the fade speed follows GUI events rather than
		// time.
		if (status != Status.idle) //Start one status is reached (dependant on fadein, fadeout) initiate fading
		{
			color.a += variation;
			if (status == Status.fade_in) { // FadeIn -> switch Status
				if (color.a >= 1) {
					color.a = 1;
					status = Status.fade_max;
				}
			} else if (status == Status.fade_max) { //Trigger target function, if given and switch to fadeout.
				if (eventTarget != null)
					eventTarget.SendMessage(eventTargetFunction);
				variation = -variation;
				status = Status.fade_out;
			} else if (status == Status.fade_out && color.a <= 0) { //FadeOut
				color.a = 0;
				status = Status.idle;
			}
			currentGUITexture.color = color;
			// Redone every event so the overlay follows changes in screen size.
			SetSize();
		}
	}
}
