using UnityEngine;

/// <summary>
/// Base for buttons hit by a raycast from the shared touch position; subclasses provide init and
/// the three touch phases.
/// </summary>
public abstract class TG_ACT_BUTTON : MonoBehaviour 
{
    RaycastHit hit;
    Ray ray;
    bool hasBegan = false;

	// Use this for initialization
	void Start () 
    {
        // Resets the shared touch state to ended, so each new button clears any touch in progress.
        TGTouchManager.state = TGTouchManager.STATE_ENDED;
        init();
    }
    public abstract void init();
    public abstract void onBegan();
    public abstract void onMoving();
    public abstract void onEnded();	
	// Update is called once per frame
	void Update ()
    {	
        if (TGTouchManager.state == TGTouchManager.STATE_BEGAN)
        {
            // Raycasts from every enabled camera until one of them hits this button, so one touch
            // calls onBegan once.
            foreach (Camera c in Camera.allCameras)
            {
                if (c.enabled)
                {
                    ray = c.ScreenPointToRay(TGTouchManager.pos);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == this.gameObject)
                        {
                            hasBegan = true;
                            onBegan();
                            break;
                        }
                    }
                }
            }
        }
        if (TGTouchManager.state == TGTouchManager.STATE_MOVING && hasBegan == true)
        {
            onMoving();
        }
        if (TGTouchManager.state == TGTouchManager.STATE_ENDED)
        {
            hasBegan = false;
            // Every button gets onEnded whenever the touch ends, even if it was never touched.
            onEnded();
        }
	}
}
