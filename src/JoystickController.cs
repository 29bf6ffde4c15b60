/*
 * Base for an on-screen joystick drawn with GUITextures. Awake lets the subclass init, attaches a
 * JoystickTouchController that points back here, rescales the pad and fire button from a 480x320
 * reference screen, and starts a fade-in. The touch callbacks track which touch ID owns the pad
 * and which owns the fire button, keep the directional knob inside limits scaled by aspect ratio,
 * and call the subclass's clicked on fire-button hits. A release starts a delayed fade-out and
 * tweens the knob back to centre; a new touch cancels the fade-out and fades back in.
 */
using System;
using System.Linq;

using UnityEngine;

public abstract class JoystickController : MonoBehaviour
{
    /// <summary>
    /// Half-range of the knob along local X before the aspect factor is applied; redimesionJoypad
    /// multiplies it by 0.6 on screens that are not exactly 3:2.
    /// </summary>
    public float joypadMaxPositionX = 0.06f;
    public float joypadMaxPositionY = 0.06f;
    public bool onReleaseReturnPosition = true;

    /// <summary>
    /// Screen aspect over 1.5, multiplied into every knob limit; it is 0 until redimesionJoypad
    /// runs from Awake.
    /// </summary>
    [HideInInspector]
    public float factorScaleByResolution = 0;
    [HideInInspector]
    public JoystickTouchController joystickTouchController;
    [HideInInspector]
    public bool enableJoypadMove = true;
    /// <summary>
    /// While true, fadeOutAll returns early on each tick, so alpha holds but the repeat keeps
    /// running.
    /// </summary>
    public static bool blockFadeOut;
    public GUITexture joypadArea = null;
    public GUITexture joypadDirectional = null;
    public GUITexture joypadFireButton = null;
    private Vector2 lastMousePosition = Vector2.zero;
    /// <summary>
    /// Drag offset with its axes swapped: x holds upward movement and y holds leftward movement.
    /// </summary>
    private Vector3 inputTouch = Vector3.zero;
    /// <summary>
    /// Drag anchor, where Vector2.zero means none; onMoveTouch ignores moves until an anchor is
    /// set.
    /// </summary>
    private Vector2 startTouch = Vector2.zero;
    /// <summary>
    /// Screen height over 320; it scales the texture sizes and divides the drag distance.
    /// </summary>
    private float factorScale = 0;
    private Rect joypadActiveArea;
    private Rect joypadDirectionalPivot;
    /// <summary>
    /// Touch ID that owns the pad; a release sets it to -2, and sets the fire button's ID to -3.
    /// </summary>
    private int joypadTouchID;
    private int fireButtonTouchID;
    /// <summary>
    /// Shared by all instances: counts pad and fire-button hits since the last release on any
    /// instance; JoystickEye polls it.
    /// </summary>
    public static int hitCount = 0;
    public UIPanel panelNGui;
    /// <summary>
    /// A single alpha applied to all three textures, stepped by 0.1 between 0 and maxAlfa and
    /// starting at 0.
    /// </summary>
    private float alfa;
    private float maxAlfa = 1.0f;
    private bool fadeoutActive = false;
    private bool fadeInActive = false;

        
    /// <summary>
    /// Reference screen the textures were laid out for; 480/320 gives the 1.5 aspect below.
    /// </summary>
    static float SCREEN_REFERENCE_WIDTH = 480;
    static float SCREEN_REFERENCE_HEIGHT = 320;
    static float SCREEN_REFERENCE = 1.5f;

    public abstract void clicked();
    public abstract void init();

    /// <summary>
    /// init runs before the touch controller is attached and before resizing. redimesionJoypad must
    /// run before redimensionFireButton because it sets factorScale. Alpha starts at 0, so the
    /// fade-in takes ten 0.1 s ticks.
    /// </summary>
    void Awake()
    {
        init();

        joystickTouchController = gameObject.AddComponent(typeof(JoystickTouchController)) as JoystickTouchController;
        joystickTouchController.joystickController = this;

        redimesionJoypad();

        redimensionFireButton();

        if (!fadeInActive) {
            fadeInActive = true;
            InvokeRepeating("fadeInAll", 0.1f, 0.1f);
        }
    }

    public void redimensionFireButton()
    {
        float fromOriginalWidth = Screen.width / SCREEN_REFERENCE_WIDTH;
        float fromOriginalHeight = Screen.height / SCREEN_REFERENCE_HEIGHT;

        if (joypadFireButton != null)
        {
            // Position scales per axis but size scales by height only, which keeps the button's
            // shape; on 960x480, x doubles while y and size grow 1.5 times.
            joypadFireButton.pixelInset = new Rect(joypadFireButton.pixelInset.x*fromOriginalWidth, joypadFireButton.pixelInset.y * fromOriginalHeight,
                joypadFireButton.pixelInset.width * factorScale, joypadFireButton.pixelInset.height * factorScale);
        }
    }
    
    public void redimesionJoypad()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float screenReference =  screenWidth / screenHeight;

        float fromOriginalWidth = Screen.width / SCREEN_REFERENCE_WIDTH;
        float fromOriginalHeight = Screen.height / SCREEN_REFERENCE_HEIGHT;
       // Exact float compare: 480x320 matches, while 1920x1080 (about 1.78) shrinks the limits
       // from 0.06 to 0.036 and 0.054. Each call shrinks them again.
       if (screenReference != SCREEN_REFERENCE)
        { 
            //performs the ajust only if the resolution differs from the original (aprox  320x480) resolution
            joypadMaxPositionX = joypadMaxPositionX * 0.6f;
            joypadMaxPositionY = joypadMaxPositionY * 0.9f;
        }
            
        // E.g. 1920x1080 gives about 1.185, which widens the clamped range on a wider screen.
        factorScaleByResolution = screenReference / SCREEN_REFERENCE;

        factorScale = Screen.height / SCREEN_REFERENCE_HEIGHT;

        if (joypadArea != null)
        {
            joypadArea.pixelInset = new Rect(joypadArea.pixelInset.x*fromOriginalWidth, joypadArea.pixelInset.y * fromOriginalHeight,
                joypadArea.pixelInset.width * factorScale, joypadArea.pixelInset.height * factorScale);

            joypadDirectional.pixelInset = new Rect(joypadDirectional.pixelInset.x * fromOriginalWidth, joypadDirectional.pixelInset.y * fromOriginalHeight, 
                joypadDirectional.pixelInset.width * factorScale, joypadDirectional.pixelInset.height * factorScale);
        }
    }


    void FixedUpdate()
    {


    }

    public void onStartTouch(Vector2 position, int touchID)
    {
        if (joypadArea != null) { 
            // A touch inside the pad takes ownership. A second start inside it while an anchor is
            // set clears the anchor, so that drag moves nothing until the next start.
            if (joypadArea.pixelInset.Contains(position)) { 
                joypadTouchID = touchID;
                hitCount++;

                if (startTouch == Vector2.zero)
                { 
                    startTouch = position;
                }
                else
                {
                    startTouch = Vector2.zero;
                }
            }
        }


        if (joypadFireButton != null) { 
            // This is not an else-if, so a point inside both rects counts twice in hitCount;
            // clicked fires on touch start, not on release.
            if (joypadFireButton.pixelInset.Contains(position))
            { 
                fireButtonTouchID = touchID;
                hitCount++;
                clicked();
            }
        }

        // Any new touch cancels a pending fade-out and brings the controls back to full alpha.
        if (fadeoutActive)
        {
            fadeoutActive = false;
            CancelInvoke("fadeOutAll");
        }


        if (!fadeInActive)
        {
            fadeInActive = true;
            InvokeRepeating("fadeInAll", 0.1f, 0.1f);
        }
        
    }

    public void onMoveTouch(Vector2 position, int touchID)
    {
        if (joypadArea == null || !enableJoypadMove) 
            return;

        // A move counts only for the owning touch, at a changed position, with an anchor set.
        if (joypadTouchID == touchID && position != lastMousePosition	&& startTouch != Vector2.zero)
        {
            lastMousePosition = position;

            float startX = startTouch.x;
            float startY = startTouch.y;
            float currentX = position.x;
            float currentY = position.y;
            inputTouch = new Vector3(currentY - startY, startX - currentX, 0);

            // define o intervalo de sensibilidade
            float newCalX = ((-inputTouch.y) / (500 * factorScale));
            float newCalY = ((inputTouch.x) / (500 * factorScale));

            // Rightward and upward drag are divided by 500*factorScale; on a 320-high screen, a 30
            // px drag right gives 0.06, the default limit on a 3:2 screen.
            joypadDirectional.transform.localPosition = new Vector3(newCalX, newCalY, joypadDirectional.transform.localPosition.z);

            //do verification to avoid the pad from being moved to far away from where it should by the multitouching

            float checkerX = joypadMaxPositionX;
            float checkerY = joypadMaxPositionY;
            // Each axis is clamped to plus or minus its limit times factorScaleByResolution, so
            // the knob stays inside a box wherever the touch goes.
            if (joypadDirectional.transform.localPosition.y < -checkerY * factorScaleByResolution)
            {
                joypadDirectional.transform.localPosition = new Vector3(joypadDirectional.transform.localPosition.x, -checkerY * factorScaleByResolution, joypadDirectional.transform.localPosition.z);
            }
            else if (joypadDirectional.transform.localPosition.y > checkerY * factorScaleByResolution)
            {
                joypadDirectional.transform.localPosition = new Vector3(joypadDirectional.transform.localPosition.x, checkerY * factorScaleByResolution, joypadDirectional.transform.localPosition.z);
            }

            if (joypadDirectional.transform.localPosition.x < -checkerX * factorScaleByResolution)
            {
                joypadDirectional.transform.localPosition = new Vector3(-checkerX * factorScaleByResolution, joypadDirectional.transform.localPosition.y, joypadDirectional.transform.localPosition.z);
            }
            else if (joypadDirectional.transform.localPosition.x > checkerX * factorScaleByResolution)
            {
                joypadDirectional.transform.localPosition = new Vector3(checkerX * factorScaleByResolution, joypadDirectional.transform.localPosition.y, joypadDirectional.transform.localPosition.z);
            }
        }
    }

    public Vector3 getInputTouchNormalized()
    {
        // The *100 factors cancel out: a knob world x of 0.03 with limit 0.06 and aspect factor 1
        // gives 0.5; z is divided by the X limit.
        float posY = joypadMaxPositionY * factorScaleByResolution * 100;
        float posX = joypadMaxPositionX * factorScaleByResolution * 100;
        return new Vector3(joypadDirectional.transform.position.x * 100 / posX, joypadDirectional.transform.position.y * 100 / posY, joypadDirectional.transform.position.z * 100 / posX);
    }

    public void onReleaseTouch(Vector2 position, int touchID)
    {

        if (joypadArea != null)
        {
            // Only the owning touch clears the anchor and tweens the knob back to the local origin
            // over 0.05 s.
            if (joypadTouchID == touchID)
            {
                joypadTouchID = -2;

                startTouch = Vector2.zero;
                inputTouch = Vector3.zero;
                lastMousePosition = Vector2.zero;

                if (onReleaseReturnPosition)
                {
                    iTween.MoveTo(joypadDirectional.transform.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.05f, "islocal", true));
                }
            }
        }

        if (fireButtonTouchID == touchID)
        {
            fireButtonTouchID = -3;
        }

        // hitCount resets on any release, including touches that owned neither control.
        hitCount = 0;

        if (!fadeoutActive)
        {
            fadeoutActive = true;
            // The fade-out waits 1 s, then steps down every 0.1 s; a touch before it ends cancels
            // it.
            InvokeRepeating("fadeOutAll", 1f, 0.1f);
        }
        
    }

    public void setPositionZeroAUm(float xPercent, float yPercent)
    {
        // Maps a 0..1 fraction to -limit..+limit: 0.5 gives 0, and 0.75 with limit 0.06 gives
        // 0.03, which is then scaled by the aspect factor; touch state is left as it is.
        float x = (joypadMaxPositionX * 2 * xPercent) - joypadMaxPositionX;
        float y = (joypadMaxPositionY * 2 * yPercent) - joypadMaxPositionY;

        joypadDirectional.transform.localPosition = new Vector3(x * factorScaleByResolution, y * factorScaleByResolution, joypadDirectional.transform.localPosition.z);
    }

    /// <summary>
    /// Releases the pad and the fire button together like onReleaseTouch, but leaves hitCount and
    /// fading alone.
    /// </summary>
    public void fullRelease()
    {
        joypadTouchID = -2;
        fireButtonTouchID = -3;
        startTouch = Vector2.zero;
        inputTouch = Vector3.zero;
        lastMousePosition = Vector2.zero;

        if (onReleaseReturnPosition)
        {
            iTween.MoveTo(joypadDirectional.transform.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.05f, "islocal", true));
        }
    }

    void fadeOutAll()
    {
        if (blockFadeOut)
            return;
        // From full alpha, this takes ten ticks to reach 0; there the repeat cancels itself and
        // clears the flag so a later release can start it again.
        alfa = Mathf.Max(alfa - 0.1f, 0);
        fadeTexture(joypadArea);
        fadeTexture(joypadDirectional);
        fadeTexture(joypadFireButton);
        if (alfa <= 0)
        {
            fadeoutActive = false;
            CancelInvoke("fadeOutAll");
        }
    }

    void fadeInAll()
    {
        // Mirrors fadeOutAll upward, stopping at maxAlfa and clearing fadeInActive so a later
        // touch can restart it.
        alfa = Mathf.Min(alfa + 0.1f, maxAlfa);
        fadeTexture(joypadArea);
        fadeTexture(joypadDirectional);
        fadeTexture(joypadFireButton);
        if (alfa >= maxAlfa)
        {
            fadeInActive = false;
            CancelInvoke("fadeInAll");
        }
    }


    void fadeTexture(GUITexture texture)
    {
        // Unassigned textures are skipped, so a joystick without a fire button still fades.
        if(texture != null)
        {
            Color auxColor = texture.color;
            auxColor.a = alfa;
            texture.color = auxColor;
        }

    }
}
