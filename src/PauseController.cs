/*
 * Coordinates pausing: setPause sets the shared isPaused flag, mutes audio and stops or restores
 * time. Opening the pause menu hides the minimap, joystick graphics and mission arrow, and
 * resuming restores them. After a switch to the accelerometer, though, the game stays paused
 * behind a calibrate-and-resume button until recalibrate runs. The control type is read from and
 * saved to PlayerPrefs. Static methods reach the scene's component through the instance set in
 * Awake.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
    private enum ControlType
    {
        accelerometer, virtual_joystick
    }

    public GameObject pauseMenu;
    public UISprite labelAccelerometer;
    public UISprite labelVirtualJoystick;
    public GameObject buttonCalibrateAccelerometerAndResume;
    public GameObject minimap;
    public GUITexture mancheBkg;
    public GUITexture mancheLever;

    public GameObject changeControlButton; 

	int ctd=0;
	private bool pendingCalibration = false;
    public static bool isPaused =false;
    private static PauseController instance;
    SetaPointToMission seta;

    void Awake()
    {
        instance = this;
    }
	
	void Start ()
    {
        bool canChangeControlType = true;     
		
		// An unsaved preference reads as 0, which is accelerometer, the first enum member.
		ControlType controlType = (ControlType)PlayerPrefs.GetInt("CONTROLLER_TYPE");
        if(controlType == ControlType.accelerometer)
        {
            JoystickManche.usingAccelerometer = true;

            mancheBkg.enabled = false;
            mancheLever.enabled = false;
        }
        else
        {
            JoystickManche.usingAccelerometer = false;

            mancheBkg.enabled = true;
            mancheLever.enabled = true;
        }

        labelAccelerometer.enabled = JoystickManche.usingAccelerometer;
        labelVirtualJoystick.enabled = !JoystickManche.usingAccelerometer;

        if (!canChangeControlType)
        {
            this.changeControlButton.SetActive(false);
        }

        // seta is used without a null check in EnablePause and resumeGame, so a SetaPointToMission
        // must exist when Start runs.
        seta = FindObjectOfType<SetaPointToMission>();
	}
	
	void Update()
	{
		// ctd counts frames since the last P pause. Pausing needs more than five of them, but
		// unpausing with P is immediate.
		ctd++;
        if(Input.GetKeyDown(KeyCode.P))
        {
			if(!isPaused && ctd>5)
			{
				ctd=0;
				setPause(!isPaused);
			}
			else if(isPaused)
			    setPause(!isPaused);
        }
	}
	
	public static void setPause(bool pause)
	{
		isPaused = pause;
        AudioListener.pause = pause;
        // A time scale of 0 stops physics and scaled time, but Update still runs, so the P key can
        // still unpause.
        Time.timeScale = (pause) ? 0 : 1;
	}
	
	public void PauseGame()
	{
		EnablePause();
	}
	
	public static void EnablePause()
	{
		// Acts as a toggle: if the menu is already open, this resumes instead of pausing.
		if (instance.pauseMenu.activeSelf)
		{
			instance.resumeGame();
		}
		else
		{
			PelroVex.HideBanner();
            instance.pauseMenu.SetActive(true);
            setPause(true);

            if (instance.minimap != null)
                instance.minimap.SetActive(false);

            instance.mancheBkg.enabled = false;
            instance.mancheLever.enabled = false;
            instance.seta.gameObject.SetActive(false);
		}
	}
	
	public void resumeGame()
	{
        PelroVex.ShowBanner();
        pauseMenu.SetActive(false);

        if (minimap != null)
            minimap.SetActive(true);

        // The joystick graphics come back only in virtual-joystick mode.
        if (!JoystickManche.usingAccelerometer)
        {
            mancheBkg.enabled = true;
            mancheLever.enabled = true;
        }  

        // With a calibration pending, time stays stopped and the button is shown; recalibrate
        // later clears the flag, hides the button and unpauses.
        if (!pendingCalibration)
        {
            setPause(false);
        }
        else
        {
            buttonCalibrateAccelerometerAndResume.SetActive(true);
        }
        seta.gameObject.SetActive(true);
	}

	public void changeControl()
	{
        if (!JoystickManche.usingAccelerometer)
        {
            JoystickManche.usingAccelerometer = true;
        }
        else
        {
            JoystickManche.usingAccelerometer = false;
        }

        // Switching to the accelerometer marks a calibration as pending, so the next resume stays
        // paused; switching back clears it.
        pendingCalibration = JoystickManche.usingAccelerometer;

        labelAccelerometer.enabled = JoystickManche.usingAccelerometer;
        labelVirtualJoystick.enabled = !JoystickManche.usingAccelerometer;

        // Saves the same enum values that Start reads, so the choice holds on the next start.
        PlayerPrefs.SetInt("CONTROLLER_TYPE", ((JoystickManche.usingAccelerometer) ? (int)ControlType.accelerometer : (int)ControlType.virtual_joystick));
        PlayerPrefs.Save();
	}
    public void recalibrate()
    {
        pendingCalibration = false;
        buttonCalibrateAccelerometerAndResume.SetActive(false);
        setPause(false);
    }

	public static void ShowCalibrationPanel()
	{
		// Does nothing unless the accelerometer is in use.
		if (JoystickManche.usingAccelerometer)
		{
			// Stops time and audio directly without changing isPaused. resumeGame then sees the
			// pending flag, so it leaves time stopped and shows the calibration button.
			instance.pendingCalibration = true;
			AudioListener.pause = true;
	        Time.timeScale = 0;
	        
	        instance.resumeGame();
		}
	}

    public void backToMenu()
    {
        // Resumes first so time scale and audio are back to normal before going to the menu; a
        // pending calibration would keep the game paused.
        pendingCalibration = false;
        this.resumeGame();
        MissionCreator missionCreator = FindObjectOfType<MissionCreator>();
        missionCreator.backToMenu();
        pauseMenu.SetActive(false);
    }
}
