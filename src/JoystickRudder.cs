/*
 * Each click of its button toggles between normal and doubled size, resizing both the button
 * graphic and the CameraSquareSize camera.
 */
using UnityEngine;

public class JoystickRudder : JoystickController {
	float manual;
	Rect originalButtonSize;
	Rect doubleButtonSize;
	bool smallSize = true;

	void Start () {
		originalButtonSize = this.joypadFireButton.pixelInset;
		float width = originalButtonSize.width * 2;
		float height = originalButtonSize.height * 2;
		// The doubled rect shifts left and down by half the original size so it grows around the
		// same centre; e.g. 100×50 at (20,30) becomes 200×100 at (−30,5).
		doubleButtonSize = new Rect(
			originalButtonSize.x - originalButtonSize.width/2f,
			originalButtonSize.y - originalButtonSize.height/2f,
			width,
			height
		);
	}
	
	public override void clicked() {
		smallSize = !smallSize;
        CameraSquareSize camSquare = FindObjectOfType<CameraSquareSize>();
        camSquare.reScaleCamera(smallSize ? 1f: 2f);
        if(smallSize) {
            this.joypadFireButton.pixelInset = originalButtonSize;
            // The orthographic size is halved or doubled in step with each toggle.
            camSquare.camera.orthographicSize = camSquare.camera.orthographicSize / 2f;
        } else {
            this.joypadFireButton.pixelInset = doubleButtonSize;
            camSquare.camera.orthographicSize = camSquare.camera.orthographicSize * 2f;
        }
	}
	
	public override void init() {
	}
}
