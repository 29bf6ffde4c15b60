/*
 * Flies whole missions from the menu: starting, climbing and steering, landing on or short of the
 * end pad, crashing, pausing and quitting. Each test boots, usually starts a flight, feeds timed
 * input commands, and then checks helicopter state, HUD labels, saved progress and the return to
 * the menu. The Complete helper reads the mission-complete label so tests can tell success from
 * failure.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
	/// <summary>
	/// True only while the mission-complete label exists and its UILabel is enabled. A missing
	/// label counts as not complete.
	/// </summary>
	static bool Complete { get { GameObject label = Play.Obj("LabelMissionComplete"); return label != null && label.GetComponent<UILabel>().enabled; } }

	[Fact]
	public void Fly_now_spawns_the_helicopter_on_the_start_pad_with_the_hud_and_the_throttle_and_axes_fly_it()
	{
		Play.Boot();
		Play.Do("send ButtonFlyNow OnClick");
		// The spotlight clone is at (0, 0, 60) right after the click, before the one-second wait
		// that precedes the helicopter checks.
		Assert.Equal(new Vector3(0, 0, 60), Play.Obj("Spotlight(Clone)").transform.position);
		Play.Do("wait 1");
		GameObject heli = Play.Helicopter;
		Assert.Equal("Bell47(Clone)", heli.name);
		Assert.Equal(Scenes.HelipadPositions[0], heli.transform.position);
		Assert.NotNull(Play.Obj("HUD(Clone)"));
		Assert.Null(Play.Obj("MainMenu"));
		// One second after the click the engine is off and the exhaust is not emitting. 1.5
		// seconds later both are on.
		Assert.False(heli.GetComponent<ChopperController>().engineRunning);
		ParticleEmitter exhaust = Play.Obj("ExhaustNormal").GetComponent<ParticleEmitter>();
		Assert.False(exhaust.emit);

		Play.Do("wait 1.5");
		Assert.True(heli.GetComponent<ChopperController>().engineRunning);
		Assert.True(exhaust.emit);
		Play.Do("hold 5", "wait 3");
		Assert.True(heli.transform.position.y > 10);
		Assert.True(int.Parse(Play.Obj("LabelAltitude").GetComponent<UILabel>().text) > 10);
		Assert.NotEqual(0, Play.Obj("AltimeterNeedle1").transform.localEulerAngles.z);
		// Holding 5 leaves the throttle slider at 0.5, the same tenths mapping by which holding 7
		// gives 0.7 in EngineTests.
		Assert.Equal(0.5f, Play.Find<ThrottleController>().slider.value);

		// Half a second of positive pitch and yaw input must leave pitch between 5 and 40 degrees
		// and heading between 5 and 90, with the helicopter moved past z = 1.
		Play.Do("axis Pitch 0.5", "axis yaw 0.5", "wait 0.5", "axis Pitch 0.001", "axis yaw 0.001", "wait 1");
		Vector3 angles = heli.transform.eulerAngles;
		Assert.InRange(angles.x, 5, 40);
		Assert.InRange(angles.y, 5, 90);
		Assert.True(heli.transform.position.z > 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Landing_on_the_end_pad_completes_the_mission_unlocks_the_next_gives_fuel_and_returns_to_the_menu()
	{
		Play.Boot();
		Play.FlyNow();
		Play.FlyToEndPadAndLand();
		Assert.True(Complete);
		// Landing sets the fuel to 9 at once. Five seconds later the fuel is 10, the next
		// mission's key is saved as 1, the flight objects are gone, and that mission's lock sprite
		// is off in the menu.
		Assert.Equal(9, Play.Fuel);

		Play.Do("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("Bell47_1"));
		Assert.Equal(10, Play.Fuel);
		Assert.Null(Play.Helicopter);
		Assert.Null(Play.Obj("HUD(Clone)"));
		Assert.False(Play.Obj("Bell47_1").transform.FindChild("Locker").GetComponent<UISprite>().enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Landing_short_of_the_end_pad_shows_the_hint_and_completes_nothing()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 3", "wait 1.5", "axis Pitch 0.5", "wait 0.3", "axis Pitch 0.001", "wait 3",
			"axis Pitch -0.5", "wait 0.3", "axis Pitch -0.001", "release 3", "hold 1", "wait 6");
		// This landing ends 5 to 30 units along z, so the hint text shows and the mission key
		// stays 0.
		Assert.InRange(Play.Helicopter.transform.position.z, 5, 30);
		Assert.Equal("Land your helicopter closer to the helipad to finish this mission!", Play.Obj("LabelInfoDescription").GetComponent<UILabel>().text);
		Assert.False(Complete);
		Assert.Equal(0, PlayerPrefs.GetInt("Bell47_1"));
	}

	[Fact]
	public void A_hard_impact_wrecks_the_helicopter_shows_the_orbit_camera_and_returns_to_the_menu()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 5", "wait 3", "axis Pitch 1", "wait 2.5", "axis Pitch 0.001", "release 5", "hold 0", "wait 2");
		GameObject wreck = Play.Obj("Crashed");
		Assert.NotNull(wreck);
		// The wreck is detached from the helicopter, the Model child is gone, the helicopter has
		// no Rigidbody, and the orbit camera has replaced the chase camera.
		Assert.Null(wreck.transform.parent);
		Assert.Null(Play.Obj("Model"));
		Assert.Null(Play.Helicopter.GetComponent<Rigidbody>());
		Assert.True(Play.Obj("OrbitCamera").GetComponent<Camera>().enabled);
		Assert.False(Play.Obj("ChaseCamera").GetComponent<Camera>().enabled);

		Play.Do("wait 5");
		Assert.Null(Play.Obj("Crashed"));
		Assert.Null(Play.Helicopter);
		Assert.NotNull(Play.Obj("MainMenu"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bell47_1"));
		// Five seconds later the game is back in the menu without saving progress or logging the
		// completion line.
		Assert.DoesNotContain("Mission Creator - missionCompleted  ", Play.Log);
	}

	[Fact]
	public void Touching_the_water_wrecks_the_helicopter_however_gently()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 3", "wait 1.5", "release 3", "hold 2", "axis Roll -0.5", "wait 0.5", "axis Roll -0.001", "wait 6", "release 2", "hold 1", "wait 2");
		// A slow climb and descent at low throttle still leaves a wreck and a disabled
		// ChopperController. The menu returns five seconds later.
		Assert.NotNull(Play.Obj("Crashed"));
		Assert.False(Play.Find<ChopperController>().enabled);
		Play.Do("wait 5");
		Assert.NotNull(Play.Obj("MainMenu"));
	}

	[Fact]
	public void P_pauses_and_resumes_H_toggles_help_and_the_pause_menu_goes_back_to_the_menu()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("press p");
		Assert.True(PauseController.isPaused);
		// Pausing sets timeScale to 0 and pauses audio, so a second of holding 5 leaves the height
		// exactly unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		float y = Play.Helicopter.transform.position.y;
		Play.Do("hold 5", "wait 1");
		Assert.Equal(y, Play.Helicopter.transform.position.y);
		Play.Do("press p");
		Assert.False(PauseController.isPaused);
		Assert.Equal(1, Time.timeScale);

		Play.Do("wait 0.2", "press h");
		// Each press of h adds or removes the help menu object.
		Assert.NotNull(Play.Obj("HelpMenu"));
		Play.Do("wait 0.2", "press h");
		Assert.Null(Play.Obj("HelpMenu"));

		Play.Do("send ButtonPause OnClick");
		Assert.NotNull(Play.Obj("PauseMenu"));
		// The pause button opens the pause menu, removes the direction arrow and stops time. Going
		// back to the menu after the control switch restores timeScale to 1.
		Assert.Null(Play.Obj("Arrow"));
		Assert.Equal(0, Time.timeScale);
		// Switching to the accelerometer asks for a calibration, which going back to the menu drops.
		Play.Do("send ButtonChangeControl OnClick", "send ButtonBackToMenu OnClick", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Helicopter);
		Assert.NotNull(Play.Obj("MainMenu"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_phone_back_button_pauses_a_flight_and_quits_from_the_menu_and_the_quit_button_quits()
	{
		Play.Boot(android: true);
		// With the Android flag there is no quit button. Escape in flight opens the pause menu
		// without quitting, and escape in the menu requests a quit. A default boot then shows the
		// quit button, which also quits.
		Assert.Null(Play.Obj("ButtonQuit"));
		Play.FlyNow();
		Play.Do("press escape");
		Assert.NotNull(Play.Obj("PauseMenu"));
		Assert.False(Host.QuitRequested);
		Play.Do("send ButtonBackToMenu OnClick", "wait 1", "press escape");
		Assert.True(Host.QuitRequested);

		Play.Boot();
		Play.Do("send ButtonQuit OnClick");
		Assert.True(Host.QuitRequested);
	}
}
