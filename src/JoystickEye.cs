/*
 * A joystick variant with no fire action. FixedUpdate enables pad movement and copies the
 * normalized knob position into static eyePosition once hitCount has been exactly 1 for three
 * consecutive steps; any other count disables movement.
 */
using UnityEngine;

public class JoystickEye : JoystickController {

    public static  Vector3 eyePosition;

    private int ctd = 0;

    void startEye()
    {
        JoystickController.hitCount = 0;
    }

    void FixedUpdate()
    {
        if (JoystickController.hitCount == 1)
        {
            ctd++;
            if (ctd > 2)
            {
                enableJoypadMove = true;
                eyePosition = getInputTouchNormalized();
            }
        }
        else
        {
            ctd = 0;
            enableJoypadMove = false;
        }
    }

    public override void init()
    {
        Invoke("startEye",0.5f);
    }

    public override void clicked()
    {
      // Do nothing
    }


}
