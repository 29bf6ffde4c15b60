/*
 * Flies on an Android boot and drives touch input with typed mouse commands, second fingers, tilt
 * and button messages. The tests check the stick pad's knob and fades, tilt steering from
 * calibration, rudder buttons, both kinds of raycast button, the help menu and the flaps and
 * throttle sliders. Flight boots and flies, and when stick is true switches to the stick control;
 * Finger formats one mouse command.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
	/// <summary>Records each change of phase that a raycast button of either kind gets.</summary>
	public class Recorder : TGACT_BUTTON { public string phases = ""; void Add(char c) { if (!phases.EndsWith(c)) phases += c; } public override void init() { Add('i'); } public override void onBegan() { Add('b'); } public override void onMoving() { Add('m'); } public override void onEnded() { Add('e'); } }
	/// <summary>
	/// Records a letter per phase but skips a repeat of the last one, so a phase sent each frame
	/// counts once; it mirrors Recorder for the other base class so both kinds share one
	/// expectation.
	/// </summary>
	public class OldRecorder : TG_ACT_BUTTON { public string phases = ""; void Add(char c) { if (!phases.EndsWith(c)) phases += c; } public override void init() { Add('i'); } public override void onBegan() { Add('b'); } public override void onMoving() { Add('m'); } public override void onEnded() { Add('e'); } }

	static Aircraft Flight(bool stick)
	{
		Play.Boot(android: true);
		Play.FlyNow();
		// The control is switched from the pause menu, then the flight resumes.
		if (stick)
			Play.Do("send ButtonPause OnClick", "send ButtonChangeControl OnClick", "send ButtonResume OnClick");
		return Play.Find<Aircraft>();
	}

	static string Finger(Vector2 p, string phase) { return "mouse " + p.x + " " + p.y + " " + phase; }

	[Fact]
	public void Stick_pad_moves_its_knob_within_range_steers_returns_to_centre_and_fades()
	{
		Aircraft aircraft = Flight(true);
		JoystickManche manche = Play.Find<JoystickManche>();
		GUITexture area = manche.joypadArea;
		Transform knob = manche.joypadDirectional.transform;
		// Knob limits in local units are the configured maxima times factorScaleByResolution.
		float maxX = manche.joypadMaxPositionX * manche.factorScaleByResolution, maxY = manche.joypadMaxPositionY * manche.factorScaleByResolution;
		Vector2 c = area.pixelInset.center;
		Assert.Equal(1, area.color.a);

		// A 400-pixel drag right and down passes both limits, so the knob clamps to (maxX, -maxY)
		// and the inputs saturate at 0.6 and -0.6.
		Play.Do(Finger(c, "down"), "wait 0.1", Finger(c + new Vector2(400, -400), "move"), "wait 0.1");
		Assert.Equal(new Vector3(maxX, -maxY, 0), knob.localPosition);
		Assert.Equal(0.6f, aircraft.inputAileron, 4);
		Assert.Equal(-0.6f, aircraft.inputNose, 4);
		Play.Do(Finger(c + new Vector2(45, 0), "move"), "wait 0.1");
		// 45 pixels stays in range: 45 / (500 * 720 / 320) = 45 / 1125 = 0.04 local units, and
		// aileron follows as 0.6 * x / maxX.
		Assert.Equal(45 / (500 * 720 / 320f), knob.localPosition.x, 5);
		Assert.Equal(0.6f * knob.localPosition.x / maxX, aircraft.inputAileron, 4);
		Assert.Equal(0, aircraft.inputNose, 4);

		// Release recentres the knob and zeroes aileron within 0.5 seconds; the knob is still
		// opaque at 0.9 seconds and everything has faded to 0 by 2.4.
		Play.Do(Finger(c, "up"), "wait 0.5");
		Assert.Equal(0, knob.localPosition.magnitude, 4);
		Assert.Equal(0, aircraft.inputAileron);
		Play.Do("wait 0.4");
		Assert.Equal(1, manche.joypadDirectional.color.a);
		Play.Do("wait 1.5");
		Assert.Equal(0, area.color.a);
		Assert.Equal(0, manche.joypadDirectional.color.a);
		Assert.False(manche.IsInvoking("fadeOutAll"));

		// Touching again fades the area back in, partway at 0.5 seconds and full by 1.5, with no
		// fade left scheduled.
		Play.Do(Finger(c, "down"), "wait 0.5");
		Assert.InRange(area.color.a, 0.3f, 0.7f);
		Play.Do("wait 1");
		Assert.Equal(1, area.color.a);
		Assert.False(manche.IsInvoking("fadeInAll"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void A_second_touch_in_the_stick_pad_drops_the_anchor_until_the_next_start()
	{
		Flight(true);
		JoystickManche manche = Play.Find<JoystickManche>();
		Transform knob = manche.joypadDirectional.transform;
		Vector2 c = manche.joypadArea.pixelInset.center;
		Play.Do(Finger(c, "down"), "wait 0.1", Finger(c + new Vector2(45, 0), "move"));
		Vector3 held = knob.localPosition;
		Assert.True(held.x > 0);

		// A second finger in the pad freezes the knob even while the first finger moves; only
		// lifting and touching again lets it follow, mirroring the earlier offset.
		Host.SetFinger(1, c + new Vector2(10, 10), true);
		Play.Do("wait 0.02", Finger(c + new Vector2(-45, 20), "move"));
		Host.SetFinger(1, c + new Vector2(-30, -30), true);
		Play.Do("wait 0.2");
		Assert.Equal(held, knob.localPosition);

		Host.SetFinger(1, c, false);
		Play.Do(Finger(c, "up"), "wait 0.2", Finger(c, "down"), "wait 0.1", Finger(c + new Vector2(-45, 0), "move"));
		Assert.Equal(-held.x, knob.localPosition.x, 5);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Tilt_steers_through_the_filter_from_the_calibrated_zero_and_the_rudder_buttons_add_rudder()
	{
		Play.Boot(android: true);
		// Tilting before the flight sets the calibration zero to -0.5, so level flight reads no
		// nose input.
		Play.Do("tilt 0 -0.5 -0.866");
		Play.FlyNow();
		Aircraft aircraft = Play.Find<Aircraft>();
		Assert.Equal(-0.5f, CalibrationManager.calibrationValue, 3);
		Assert.Equal(0, aircraft.inputNose, 3);

		// The tilt is filtered: after one frame aileron is only partway, between -0.3 and -0.1,
		// and after a second both axes settle at -0.4.
		Play.Do("tilt 0.5 -0.75 -0.433", "wait 0.02");
		Assert.InRange(aircraft.inputAileron, -0.3f, -0.1f);
		Play.Do("wait 1");
		Assert.Equal(-0.4f, aircraft.inputAileron, 3);
		Assert.Equal(-0.4f, aircraft.inputNose, 3);

		Play.Do("send RudderRight OnPress true", "wait 0.5");
		// Holding right rudder 0.5 seconds builds 0.005 * 31 = 0.155, which the aircraft follows;
		// release returns it to 0 and left rudder goes negative.
		Assert.Equal(0.005f * 31, JoystickManche.rudderButton, 4);
		Assert.Equal(JoystickManche.rudderButton, aircraft.inputRudder, 2);
		Play.Do("send RudderRight OnPress false", "wait 0.1");
		Assert.Equal(0, aircraft.inputRudder);
		Play.Do("send RudderLeft OnPress true", "wait 0.5");
		Assert.True(aircraft.inputRudder < -0.1f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Raycast_buttons_get_began_moving_and_ended_from_the_touch_manager_and_a_button_shows_the_help()
	{
		Flight(false);
		Camera chase = Play.Obj("ChaseCamera").GetComponent<Camera>();
		Recorder button = Scenes.Obj("ActButton", null, chase.transform.TransformPoint(new Vector3(-2, 0, 10))).AddComponent<Recorder>();
		OldRecorder old = Scenes.Obj("OldActButton", null, chase.transform.TransformPoint(new Vector3(2, 0, 10))).AddComponent<OldRecorder>();
		button.gameObject.AddComponent<BoxCollider>();
		old.gameObject.AddComponent<BoxCollider>();
		Vector2 a = chase.WorldToScreenPoint(button.transform.position), b = chase.WorldToScreenPoint(old.transform.position);
		Play.Do("wait 0.1", Finger(a, "down"), "wait 0.1");
		Assert.Equal(TGTouchManager.STATE_BEGAN, TGTouchManager.state);
		Play.Do(Finger(a + Vector2.one, "move"));
		Assert.Equal(TGTouchManager.STATE_MOVING, TGTouchManager.state);
		Assert.Equal(a + Vector2.one, (Vector2)TGTouchManager.pos);
		Play.Do(Finger(a, "up"), "wait 0.1", Finger(b, "down"), Finger(b + Vector2.one, "move"), Finger(b, "up"), "wait 0.1");
		Assert.Equal(TGTouchManager.STATE_ENDED, TGTouchManager.state);
		// Both kinds record init, then ended, then their own began, moving and ended.
		Assert.Equal("iebme", button.phases);
		Assert.Equal("iebme", old.phases);

		Assert.Null(Play.Obj("HelpMenu"));
		Play.Do("send ButtonHelp OnClick");
		Assert.NotNull(Play.Obj("HelpMenu"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Flaps_slider_steps_and_the_throttle_slider_takes_a_forced_input()
	{
		Aircraft aircraft = Flight(false);
		UISlider flaps = Play.Obj("Flaps").GetComponent<UISlider>();
		// 0.6 snaps to the 0.5 step, flap position 2, which also sets hitCount to 2.
		Play.Do("send Flaps set_value 0.6");
		Assert.Equal(0.5f, flaps.value);
		Assert.Equal(2, FlapsController.GetFlapPosition());
		Assert.Equal(2, JoystickController.hitCount);
		FlapsController.SetFlapPosition(4);
		Assert.Equal(4, FlapsController.GetFlapPosition());
		FlapsController.SetFlapPosition(0);
		Assert.Equal(0, FlapsController.GetFlapPosition());

		UISlider throttle = Play.Obj("ThrottleSlider").GetComponent<UISlider>();
		// The forced input is applied to slider and throttle and then cleared to 0; the bar's
		// alpha is lerped from 0.35 to 0.75 by the throttle.
		ThrottleController.forcedInput0to1 = 0.7f;
		Play.Do("wait 0.05");
		Assert.Equal(0.7f, throttle.value);
		Assert.Equal(0.7f, ThrottleController.actualThrottle);
		Assert.Equal(0, ThrottleController.forcedInput0to1);
		Assert.Equal(Mathf.Lerp(0.35f, 0.75f, 0.7f), Play.Obj("ThrottleBar").GetComponent<UISprite>().alpha, 4);
		// The hold leaves the throttle at 0.7; setting updateForcedInput applies the cleared
		// value, taking slider and throttle to 0.
		Play.Do("hold 2", "wait 0.05");
		Assert.Equal(0.7f, ThrottleController.actualThrottle);
		ThrottleController.updateForcedInput = true;
		Play.Do("wait 0.05");
		Assert.Equal(0, throttle.value);
		Assert.Equal(0, ThrottleController.actualThrottle);
		Assert.Empty(Host.Errors);
	}
}
