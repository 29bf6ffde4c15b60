/*
 * Checks the cockpit and HUD instruments, the minimap, the GPS map and the hint texts against the
 * helicopter's live position, rotation and velocity. Each test boots, starts a flight and drives
 * it with timed inputs. It then recomputes from the transform or rigidbody what each gauge should
 * show and compares within a tolerance. The helpers shorten object lookups, compare wrapped angles
 * and count lit arrows.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class InstrumentTests
{
	static Transform T(string name) { return Play.Obj(name).transform; }
	/// <summary>
	/// Compares angles with DeltaAngle, so a reading of 359 matches an expected -1 within the
	/// tolerance.
	/// </summary>
	static void Angle(float expected, float actual, float tolerance) { Assert.InRange(Mathf.DeltaAngle(expected, actual), -tolerance, tolerance); }
	/// <summary>
	/// Counts how many of the objects named arrow0 to arrow4 exist, so 5 means the whole column is
	/// shown and 0 means none of it.
	/// </summary>
	static int Lit(string arrow) { int n = 0; for (int i = 0; i < 5; i++) if (Play.Obj(arrow + i) != null) n++; return n; }

	[Fact]
	public void Instruments_cockpit_labels_arrows_and_traffic_sound_follow_the_helicopter()
	{
		Play.Boot();
		Play.FlyNow();
		AudioSource traffic = Play.Find<AudioCity>().traffic;
		Assert.Equal(0, Lit("ArrowUp") + Lit("ArrowDown"));
		Assert.Equal(0.8f, traffic.volume, 3);

		Play.Do("hold 0", "wait 5", "axis Roll 0.3", "axis Pitch 0.3", "axis yaw 0.5", "wait 1");
		Transform heli = Play.Helicopter.transform;
		ChopperController chopper = heli.GetComponent<ChopperController>();
		float y = AltimeterScript.y, roll = Mathf.DeltaAngle(0, heli.eulerAngles.z);
		// Altitude is in feet, at 3.28 per unit of height. The main needle turns -180 degrees per
		// 50 feet and the second needle a hundredth of that, so 200 feet puts them at -720 (two
		// full turns) and -7.2.
		Assert.Equal(heli.position.y * 3.28f, y, 3f);
		Angle(-y * 180 / 50, T("AltimeterNeedle1").localEulerAngles.z, 0.01f);
		Angle(-y * 180 / 50 / 100, T("AltimeterNeedle2").localEulerAngles.z, 0.01f);
		Assert.InRange(int.Parse(Play.Obj("LabelAltitude").GetComponent<UILabel>().text), y - 7, y);
		Assert.InRange(Mathf.DeltaAngle(0, T("AirSpeedNeedle").localEulerAngles.z), -90, -1);
		Angle(heli.eulerAngles.y, T("HeadingNeedle").localEulerAngles.z, 0.01f);
		Angle(roll, T("HorizonRing").localEulerAngles.z, 2);
		// The inclinometer's rotation must be within 2 degrees of Euler(270 - pitch, 180, 0), so
		// level flight gives (270, 180, 0).
		Assert.InRange(Quaternion.Angle(Quaternion.Euler(270 - heli.eulerAngles.x, 180, 0), T("Inclinometer").localRotation), 0, 2);
		Assert.InRange(Mathf.DeltaAngle(0, T("VerticalSpeedNeedle").localEulerAngles.z), -180, -30);
		// The turn aircraft yaws by minus half the roll, and the turn ball slides 10 units per 45
		// degrees of roll. A 9-degree roll gives -4.5 degrees and x = 2.
		Angle(-roll / 2, T("TurnAircraft").localEulerAngles.y, 1);
		Assert.Equal(roll / 45 * 10, T("TurnBall").localPosition.x, 0.3);
		// The RPM needle turns 360 / 1.8 = 200 degrees at maxRPM, and the RPM bar's x scale runs
		// from 1 at zero RPM to 21 at maxRPM.
		Angle(chopper.PropellerRPM * 360 / chopper.maxRPM / 1.8f, T("RPM").localEulerAngles.y, 0.01f);
		Assert.Equal(1 + chopper.PropellerRPM / chopper.maxRPM * 20, T("RPMBar").localScale.x, 1);

		Match speed = Regex.Match(Play.Obj("LabelSpeed").GetComponent<UILabel>().text, @"^(\d+)mph/ (\d+)kmh$");
		Vector3 v = heli.GetComponent<Rigidbody>().velocity;
		// Only horizontal velocity counts: times 1.94 and then 1.852 gives km/h, and 0.621 of that
		// gives mph. 10 units per second is about 35.9 km/h and 22.3 mph. Each label may read up
		// to 3 below or 1 above.
		float kmh = new Vector2(v.x, v.z).magnitude * 1.94f * 1.852f;
		Assert.InRange(int.Parse(speed.Groups[2].Value), kmh - 3, kmh + 1);
		Assert.InRange(int.Parse(speed.Groups[1].Value), kmh * 0.621f - 3, kmh * 0.621f + 1);
		Assert.Equal("Alt: " + Play.Obj("LabelAltitude").GetComponent<UILabel>().text + " ft ", Play.Obj("LabelAlt").GetComponent<UILabel>().text);
		Assert.InRange(y, 100, 300);
		// Traffic volume falls linearly from 0.8 on the ground to 0 at 300 feet; for example, it
		// is 0.4 at 150 feet.
		Assert.Equal((1 - y / 300) * 0.8f, traffic.volume, 0.04);
		Assert.Equal(5, Lit("ArrowUp"));
		Assert.Equal(0, Lit("ArrowDown"));

		Play.Do("axis Roll 0", "axis Pitch 0", "axis yaw 0", "release 0", "hold 1", "wait 6");
		// The descent must push rateOfClimb below -1600 and swap all five lit up arrows for five
		// down arrows.
		Assert.True(VerticalSpeed.rateOfClimb < -1600);
		Assert.Equal(5, Lit("ArrowDown"));
		Assert.Equal(0, Lit("ArrowUp"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Minimap_scrolls_with_the_helicopter_and_the_arrow_points_at_the_end_pad()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 3", "wait 1.5", "axis Roll -0.5", "wait 0.3", "axis Roll -0.001", "wait 3");
		Transform heli = Play.Helicopter.transform;
		Vector3 pad = Play.Obj("Helipad_Hospital").transform.position, to = pad - heli.position;
		Assert.True(heli.position.x > 3);
		TGMinimap2 map = Play.Find<TGMinimap2>();
		// The map texture offset is the position divided by 8750, and the pause pins use the same
		// fraction times 700. At x = 87.5 the offset is 0.01 and the pin sits at 7.
		Assert.Equal(heli.position.x / 8750, map.map.mainTextureOffset.x, 0.0003);
		Assert.Equal(heli.position.z / 8750, map.map.mainTextureOffset.y, 0.0003);
		Angle(-heli.eulerAngles.y, map.playerPin.eulerAngles.z, 1);
		Assert.Equal(heli.position.x / 8750 * 700, map.heroPause.transform.localPosition.x, 0.3);
		Assert.Equal(pad.z / 8750 * 700, map.targetPause.transform.localPosition.y, 0.001);
		// The arrow's yaw is the bearing to the Helipad_Hospital object, atan2(dx, dz) in degrees,
		// minus the helicopter's heading. A pad due east with heading 90 gives 0.
		Angle(Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - heli.eulerAngles.y, T("Arrow").eulerAngles.y, 0.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Zoom_buttons_step_the_map_scale_within_bounds_and_the_pins_keep_their_size()
	{
		Play.Boot();
		Play.FlyNow();
		UITexture marker = Play.Obj("TargetMarker").GetComponent<UITexture>();
		Assert.True(marker.enabled);
		Play.Do("wait 0.3");
		// The target marker blinks: it is on at the start, off by 0.3 seconds and on again by 0.8.
		Assert.False(marker.enabled);
		Play.Do("wait 0.5");
		Assert.True(marker.enabled);
		Transform terrain = T("MapTerrain"), pin = T("TargetPin");
		for (int i = 0; i < 12; i++)
			Play.Do("send ButtonZoomIn OnClick");
		// Twelve zoom-ins stop at a scale of 5.5 and twelve zoom-outs stop at 1.5. Each pin's
		// scale is 1 / (scale * 10), so the product stays 0.1: about 0.018 at 5.5 and 0.067 at
		// 1.5.
		Assert.Equal(5.5f, terrain.localScale.x);
		Assert.Equal(terrain.localScale.x, terrain.localScale.y);
		Assert.Equal(1 / terrain.localScale.x / 10, pin.localScale.x, 5);
		for (int i = 0; i < 12; i++)
			Play.Do("send ButtonZoomOut OnClick");
		Assert.Equal(1.5f, terrain.localScale.x);
		Assert.Equal(1 / 1.5f / 10, pin.localScale.y, 5);

		// The GPS map's buttons are 3D objects touched through the minimap camera.
		Transform gps = T("GPSMap"), gpsPin = T("GPSPin");
		Camera camera = Play.Obj("MinimapCamera").GetComponent<Camera>();
		Assert.Equal(2, gps.localScale.x);
		// Each button is tapped at its screen projection through the minimap camera. Two zoom-ins
		// and one zoom-out move the GPS map from 2 to 2.5, and its pin keeps the same inverse
		// scale.
		foreach (string button in new[] { "GPSZoomIn", "GPSZoomIn", "GPSZoomOut" })
		{
			Vector3 p = camera.WorldToScreenPoint(T(button).position);
			Play.Do("mouse " + p.x + " " + p.y + " down", "mouse " + p.x + " " + p.y + " up");
		}
		Assert.Equal(2.5f, gps.localScale.x);
		Assert.Equal(1 / 2.5f / 10, gpsPin.localScale.x, 5);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Near_pad_hint_shows_for_ten_seconds_ignoring_another_meanwhile_and_the_tip_ticker_scrolls_then_hides()
	{
		Play.Boot();
		Play.FlyNow();
		UILabel hint = Play.Obj("LabelInfoDescription").GetComponent<UILabel>();
		Assert.True(hint.enabled);
		Assert.Contains("closer to the helipad", hint.text);
		// The hint shown at the start is still on after the first hop and landing, and it is off
		// 3.5 seconds later with no tip ticker.
		Play.Do("hold 3", "wait 1.5", "release 3", "hold 1", "wait 3");
		Assert.InRange(Play.Helicopter.transform.position.y, 0, 1);
		Assert.True(hint.enabled);
		Play.Do("wait 3.5");
		Assert.False(hint.enabled);
		Assert.Null(Play.Obj("TipText"));

		// A second hop brings the tip ticker in, which moves left between two reads half a second
		// apart. The hint returns, and six seconds later the ticker and its bar are gone while the
		// hint stays on.
		Play.Do("release 1", "hold 3", "wait 1.5", "release 3", "hold 1", "wait 1");
		float x = T("TipText").localPosition.x;
		Play.Do("wait 0.5");
		Assert.True(T("TipText").localPosition.x < x);
		Play.Do("wait 1.5");
		Assert.True(hint.enabled);
		Play.Do("wait 6");
		Assert.Null(Play.Obj("TipText"));
		Assert.Null(Play.Obj("TipBar"));
		Assert.True(hint.enabled);
		Assert.Empty(Host.Errors);
	}
}
