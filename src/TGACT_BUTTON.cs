using UnityEngine;

/// <summary>
/// Base for tappable 3D buttons: turns the shared TGTouchManager state into began, moving and ended
/// callbacks for whichever collider the touch ray hits.
/// </summary>
public abstract class TGACT_BUTTON : MonoBehaviour {
	
	private RaycastHit hit;
	private Ray ray;
	private bool hasBegan = false;
	
	public abstract void init();
	public abstract void onBegan();
	public abstract void onMoving();
	public abstract void onEnded();
	
	void Start () {
		TGTouchManager.state = TGTouchManager.STATE_ENDED;
		this.init();
	}
	
	void Update () {
		
		//Gives a ray from all cameras that exists in the scene
		if(TGTouchManager.state == TGTouchManager.STATE_BEGAN) {
			Camera[] cams = Camera.allCameras;
			for(int i = 0; i < cams.Length; i++) {
				if(cams[i].enabled) { 
					
					//Casts the ray and accepts all collisions in the game
					this.ray = cams[i].ScreenPointToRay(TGTouchManager.pos);
					if(Physics.Raycast(this.ray, out hit)) {
						
						//Executed if the collider is this object
						if(hit.collider.gameObject == this.gameObject) {
							// hasBegan limits onMoving to the button the press started on.
							this.hasBegan = true;
							this.onBegan();
							// One touch begins the button once, whichever camera sees it.
							break;
						}
					}
				}
			}
		}
		
		//onMoving event
		if(TGTouchManager.state == TGTouchManager.STATE_MOVING && this.hasBegan) {
			this.onMoving();
		}
		
		//onEnded event
		if(TGTouchManager.state == TGTouchManager.STATE_ENDED) {
			// Runs every frame the state stays ended, for every button, pressed or not.
			this.hasBegan = false;
			this.onEnded();
		}
	}
}
