/*
 * A joystick whose fire button toggles a zoom. Each press flips smallSize, passes 1 or 2 to the
 * scene's CameraSquareSize, and swaps the button between its recorded rect and a double-size one.
 * It also halves or doubles the camera's orthographic size, so two presses restore the start.
 */
using UnityEngine;

public class FullScreenController : JoystickController
{

    float manual = 0;

    //defines the button size, so we can make it bigger
    Rect originalButtonSize;
    //to make the button bigger
    Rect doubleButtonSize;
    //defines the current button size
    bool smallSize = true;

    void Start()
    {
        // Start runs after the base Awake, so the recorded rect has already been resized to the
        // screen.
        originalButtonSize = joypadFireButton.pixelInset;

        float doubleWidth = originalButtonSize.width * 2;
        float doubleHeight = originalButtonSize.height * 2;

        // E.g. a rect of (100,50,40,20) gives (60,30,80,40).
        doubleButtonSize = new Rect(originalButtonSize.x - doubleWidth / 2, originalButtonSize.y - doubleHeight / 2
            , doubleWidth, doubleHeight);
    }

    public override void clicked()
    {
        smallSize = !smallSize; 

        CameraSquareSize csc = (CameraSquareSize)GameObject.FindObjectOfType(typeof(CameraSquareSize));
        csc.reScaleCamera(smallSize ? 1: 2);
        if (smallSize)
        {
            joypadFireButton.pixelInset = originalButtonSize;
            csc.camera.orthographicSize = csc.camera.orthographicSize / 2;
        }
        else
        {
            joypadFireButton.pixelInset = doubleButtonSize;
            csc.camera.orthographicSize = csc.camera.orthographicSize  * 2;
        }
    }

    public override void init()
    {
        
    }
   
}
