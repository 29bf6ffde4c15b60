/*
 * Drives the flight and menu cameras with scripted input, then checks which camera is enabled,
 * where each one sits and what it faces. Every test boots first, and most then start a flight.
 * Each test ends by requiring an empty error list. The small helpers turn object names into
 * cameras, enabled-flag triples or screen taps, so the assertions compare plain values.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	static Camera Cam(string name) { return Play.Obj(name).GetComponent<Camera>(); }
	/// <summary>
	/// Reads the enabled flags in the fixed order chase, cockpit, orbit, so {true, false, false}
	/// means only the chase view is on.
	/// </summary>
	static bool[] Views() { return new[] { Cam("ChaseCamera").enabled, Cam("CockpitCamera").enabled, Cam("OrbitCamera").enabled }; }
	/// <summary>
	/// Taps the centre of the pad's pixel inset with a mouse down and up at the same point. For
	/// example, an inset at (100, 50) sized 40 by 20 is tapped at (120, 60).
	/// </summary>
	static void Tap(string pad) { Vector2 p = Play.Obj(pad).GetComponent<GUITexture>().pixelInset.center; Play.Do("mouse " + p.x + " " + p.y + " down", "mouse " + p.x + " " + p.y + " up"); }
	/// <summary>
	/// Passes when the camera's forward vector is within one degree of the direction from the
	/// camera to the target.
	/// </summary>
	static void LooksAt(Transform camera, Vector3 target) { Assert.InRange(Vector3.Angle(camera.forward, target - camera.position), 0, 1); }

	[Fact]
	public void Change_camera_button_cycles_the_views_and_wraps_the_cockpit_view_shows_its_details_and_the_throttle_pad_cycles_too()
	{
		Play.Boot();
		Play.FlyNow();
		Transform model = Play.Helicopter.transform.Find("Model");
		GameObject details = model.Find("CockpitDetails").gameObject, canopy = model.Find("ExteriorCanopy").gameObject;
		Assert.Equal(new[] { true, false, false }, Views());
		Assert.False(details.activeSelf);

		Play.Do("send ButtonChangeCamera OnClick");
		Assert.Equal(new[] { false, true, false }, Views());
		Assert.True(details.activeSelf);
		Assert.False(canopy.activeSelf);
		// Holding Mouse X at 2 for half a second must tilt the cockpit joystick to between -8 and
		// -10 degrees about z. DeltaAngle turns a 0-360 reading such as 351 into -9.
		Play.Do("axis Mouse X 2", "wait 0.5", "axis Mouse X 0");
		Assert.InRange(Mathf.DeltaAngle(0, details.transform.Find("JoystickPaddle").localEulerAngles.z), -10, -8);
		// From the cockpit view, the next click gives the orbit view, which hides the details
		// again and shows the exterior canopy. One more click wraps back to chase.
		Play.Do("send ButtonChangeCamera OnClick", "wait 0.5");
		Assert.Equal(new[] { false, false, true }, Views());
		Assert.False(details.activeSelf);
		Assert.True(canopy.activeSelf);
		Play.Do("send ButtonChangeCamera OnClick");
		Assert.Equal(new[] { true, false, false }, Views());

		// The on-screen pad cycles the same way: one tap gives the cockpit view, and two more go
		// through orbit back to chase.
		Tap("CameraCycleButton");
		Assert.Equal(new[] { false, true, false }, Views());
		Tap("CameraCycleButton");
		Tap("CameraCycleButton");
		Assert.Equal(new[] { true, false, false }, Views());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Minimap_buttons_toggle_the_minimap_camera_between_its_two_sizes()
	{
		Play.Boot();
		Play.FlyNow();
		Camera map = Cam("MinimapCamera");
		Transform corner = Play.Obj("GPSLabel").transform;
		Rect button = Play.Obj("MinimapSizeButton").GetComponent<GUITexture>().pixelInset;
		Play.Do("wait 0.1");
		// At the small size the viewport is 0.3 of the height and 0.3 * 720 / 1280 = 0.16875 of
		// the width, so on a 1280 by 720 screen both sides are 216 pixels. The GPS label's
		// 200-unit offset equals the orthographic size of 200 asserted below.
		Assert.Equal(new Rect(0, 0, 0.3f * 720 / 1280, 0.3f), map.rect);
		Assert.Equal(new Vector3(-200, 0, 200), corner.localPosition);

		// Both pads toggle the same state. The first tap doubles the viewport to 0.3375 by 0.6,
		// the orthographic size to 400 and the label offset to 400. The second tap restores the
		// small size.
		foreach (string pad in new[] { "MinimapSizeButton", "MinimapZoomButton" })
		{
			Tap(pad);
			Assert.Equal(0.6f, map.rect.height, 5);
			Assert.Equal(0.6f * 720 / 1280, map.rect.width, 5);
			Assert.Equal(400, map.orthographicSize);
			Assert.Equal(new Vector3(-400, 0, 400), corner.localPosition);
			Tap(pad);
			Assert.Equal(0.3f, map.rect.height, 5);
			Assert.Equal(200, map.orthographicSize);
		}
		Tap("MinimapSizeButton");
		Rect doubled = Play.Obj("MinimapSizeButton").GetComponent<GUITexture>().pixelInset;
		// Left in the large state, the size button's inset doubles both sides while its corner at
		// (x + width, y + height) stays put. An inset at (100, 50) sized 40 by 20 becomes (60, 30)
		// sized 80 by 40.
		Assert.Equal(new Rect(button.x - button.width, button.y - button.height, button.width * 2, button.height * 2), doubled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void After_a_crash_the_orbit_camera_circles_the_wreck()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 3", "wait 1.5", "axis Roll -0.5", "wait 0.3", "axis Roll -0.001", "wait 9", "release 3", "hold 1");
		// RunUntil must see the wreck object within 15 seconds of simulated time. The view flags
		// are then read half a second later.
		Assert.True(Host.RunUntil(() => Play.Obj("Crashed") != null, 15));
		Play.Do("wait 0.5");
		Assert.Equal(new[] { false, false, true }, Views());
		Transform orbit = Play.Obj("OrbitCamera").transform, heli = Play.Helicopter.transform;
		Vector3 before = orbit.position - heli.position;
		Play.Do("wait 1");
		Vector3 after = orbit.position - heli.position;
		// The orbit camera stays 6 units above the helicopter and 20 units out horizontally, and
		// it turns 20 degrees around it in one second. The angle is measured between the flattened
		// offsets, so height plays no part.
		Assert.Equal(6, after.y, 2);
		Assert.Equal(20, new Vector2(after.x, after.z).magnitude, 2);
		Assert.Equal(20, Vector3.Angle(new Vector3(before.x, 0, before.z), new Vector3(after.x, 0, after.z)), 0);
		LooksAt(orbit, heli.position);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Menu_camera_sequence_runs_its_pivots_in_turn_around_the_selected_aircraft()
	{
		Play.Boot();
		Transform camera = Play.Obj("MenuCamera").transform, bell47 = Play.Obj("BELL47").transform;
		SmoothLookAt look = camera.GetComponent<SmoothLookAt>();
		LinearMove move = camera.GetComponent<LinearMove>();
		Transform orbit = Play.Obj("OrbitPivot").transform;
		Assert.Equal("OrbitMount", camera.parent.name);
		Assert.Same(bell47, orbit.parent);
		Assert.Same(bell47, look.target);
		float turn = orbit.localEulerAngles.y;
		Play.Do("wait 0.5");
		// The orbit pivot must turn 10 degrees in half a second. DeltaAngle keeps the check
		// correct when the angle wraps past 360.
		Assert.Equal(10, Mathf.DeltaAngle(turn, orbit.localEulerAngles.y), 0);
		LooksAt(camera, bell47.position);

		// The mounts follow in a fixed cycle: orbit, then front within 6 seconds, then side and
		// back to orbit within 4.1 seconds each. At the front mount the linear move is off and the
		// mount sits at local (0, 1, 10).
		Assert.True(Host.RunUntil(() => camera.parent.name == "FrontMount", 6));
		Assert.False(move.enabled);
		Assert.Equal(new Vector3(0, 1, 10), camera.parent.localPosition);
		Play.Do("wait 0.1");
		LooksAt(camera, bell47.position);
		Assert.True(Host.RunUntil(() => camera.parent.name == "SideMount", 4.1f));
		Assert.True(move.enabled && look.enabled);
		Vector3 side = camera.position;
		Play.Do("wait 1");
		// At the side mount the camera moves about one unit per second. The distance to the
		// aircraft shrinks by about the same amount, so the motion brings it closer.
		Assert.Equal(1, Vector3.Distance(side, camera.position), 1);
		Assert.Equal(1, Vector3.Distance(side, bell47.position) - Vector3.Distance(camera.position, bell47.position), 1);
		Assert.True(Host.RunUntil(() => camera.parent.name == "OrbitMount", 4.1f));

		// A bar button's tap goes through NGUIButtonListener; SetRoot hangs the pivots on the new aircraft.
		Play.Do("send Bell206_button OnClick", "wait 0.1");
		Transform bell206 = Play.Obj("BELL206").transform;
		Assert.Equal("Bell 206", Play.Obj("LabelAircraftName").GetComponent<UILabel>().text);
		// After the switch, the orbit pivot, the front holder and the look target all follow the
		// newly chosen aircraft, and the name label shows its display name.
		Assert.Same(bell206, orbit.parent);
		Assert.Same(bell206, Play.Obj("FrontHolder").transform.parent);
		Assert.Same(bell206, look.target);
		LooksAt(camera, bell206.position);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void A_drag_turns_the_view_that_is_on_around_the_helicopter_within_its_height_limits()
	{
		Play.Boot();
		Play.FlyNow();
		TouchRotateCamera touch = Play.Helicopter.GetComponent<TouchRotateCamera>();
		Transform pivot = touch.cameraPivot.transform, chase = Cam("ChaseCamera").transform;
		Assert.Same(chase.camera, touch.currentCamera);
		// A press at (50, 700) must not start rotation. The drag below starts from (600, 300)
		// instead.
		Play.Do("mouse 50 700 down");
		Assert.False(TouchRotateCamera.rotatingCamera);
		Play.Do("mouse 50 700 up", "mouse 600 300 down", "mouse 600 400 move");
		// A purely vertical move from (600, 300) to (600, 400) leaves the pivot's yaw at 0. The
		// next three 100-pixel moves to the right then yaw it by 15 to 20 degrees.
		Assert.Equal(0, Mathf.DeltaAngle(0, pivot.localEulerAngles.y), 3);
		Play.Do("mouse 700 400 move", "mouse 800 400 move", "mouse 900 400 move");
		Assert.InRange(Mathf.DeltaAngle(0, pivot.localEulerAngles.y), 15, 20);
		// Dragging down in 100-pixel steps to y = 2400 goes past the height limit. The chase
		// camera must end clamped at a local height of 10 while still facing the pivot.
		for (int y = 400; y <= 2400; y += 100)
			Play.Do("mouse 900 " + y + " move");
		Play.Do("mouse 900 2400 up");
		Assert.False(TouchRotateCamera.rotatingCamera);
		Assert.Equal(10, chase.localPosition.y, 3);
		LooksAt(chase, pivot.position);

		Play.Do("send ButtonChangeCamera OnClick");
		// currentCamera follows the view changes, moving to the cockpit camera and then the orbit
		// camera.
		Assert.Same(Cam("CockpitCamera"), touch.currentCamera);
		Play.Do("send ButtonChangeCamera OnClick");
		Assert.Same(Cam("OrbitCamera"), touch.currentCamera);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_demo_scene_switches_its_cameras_with_c_and_flies_the_free_one_with_the_keys_and_the_mouse()
	{
		Play.Boot();
		Play.Do("load Demo", "axis Mouse X 0", "axis Mouse Y 0");
		Transform free = Play.Obj("FreeCamera").transform;
		Vector3 start = free.position;
		Play.Do("axis Mouse X 0.1", "axis Mouse X 0", "axis Mouse Y 1", "wait 0.2", "axis Mouse Y 0");
		// One step of Mouse X at 0.1 yaws the free camera to 1.5 degrees. Then 0.2 seconds of
		// Mouse Y at 1 pitches it to 300, which is -60 in the 0-360 reading.
		Assert.Equal(1.5f, free.localEulerAngles.y, 3);
		Assert.Equal(300, free.localEulerAngles.x, 3);

		Play.Do("hold w", "wait 0.5", "release w", "hold right", "wait 0.5", "release right");
		// Half a second of w moves it 200 * 31 / 60 ≈ 103.33 units. Half a second of the right key
		// turns it by 40 * 31 / 60 ≈ 20.67 degrees, so the yaw ends near 22.17.
		Assert.Equal(200 * 31 / 60f, Vector3.Distance(start, free.position), 2);
		Assert.Equal(1.5f + 40 * 31 / 60f, free.eulerAngles.y, 2);

		Camera overview = Cam("OverviewCamera");
		// Each press of c swaps which of the free and overview cameras is enabled.
		Play.Do("press c");
		Assert.False(free.camera.enabled);
		Assert.True(overview.enabled);
		Play.Do("wait 0.1", "press c");
		Assert.True(free.camera.enabled);
		Assert.False(overview.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Far_plane_screen_fitting_and_lens_flare_brightness()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("wait 5");
		// Every active camera that FindObjectsOfType returns must have a far clip plane of 2100.
		foreach (Camera c in Object.FindObjectsOfType<Camera>())
			Assert.Equal(2100, c.farClipPlane);
		Assert.Same(MirrorReflection.m_ReflectionTexture, Cam("ReflectionCamera").targetTexture);
		Assert.Equal(1000, RenderSettings.fogStartDistance);

		Camera chase = Cam("ChaseCamera");
		// Each component from here on is added at run time and checked after a 0.1-second wait.
		AutoScreenPosition placed = Scenes.Obj("Placed").AddComponent<AutoScreenPosition>();
		placed.currentCamera = chase;
		placed.position = new Vector3(0.5f, 0.5f, 10);
		Screen.width = 960;
		Camera ortho = Scenes.Obj("OrthoCamera").AddComponent<Camera>();
		ortho.orthographic = true;
		ortho.gameObject.AddComponent<CameraResize>().cameraSize = 3;
		GameObject light = Scenes.Obj("RunwayLight", null, chase.transform.position + chase.transform.forward * 36);
		CorrectLens lens = light.AddComponent<CorrectLens>();
		GameObject glow = Scenes.Obj("Glow", light);
		LensFlare flare = glow.AddComponent<LensFlare>();
		CorrectLensOnAircraft onAircraft = glow.AddComponent<CorrectLensOnAircraft>();
		onAircraft.flareBig = new Flare();
		onAircraft.flareSmall = new Flare();
		onAircraft.changeFlare = true;
		Play.Do("wait 0.1");
		// Viewport point (0.5, 0.5) at depth 10 places the object on the chase camera's axis, 10
		// units ahead. With the screen 960 wide, an orthographic camera set to size 3 must end at
		// size 4.
		Assert.Equal(0, Vector3.Distance(chase.transform.position + chase.transform.forward * 10, placed.transform.position), 3);
		Assert.Equal(4, ortho.orthographicSize, 3);

		Play.Do("wait 1");
		// A light 36 units ahead gives brightness 0.5 with the big flare. A light 360 units
		// straight up gives 0.1 with the small flare. With the field of view narrowed to 7.5, a
		// light 18 units up returns to 0.5 and has no flare asset.
		Assert.Equal(0.5f, flare.brightness, 2);
		Assert.Same(onAircraft.flareBig, flare.flare);
		light.transform.position = chase.transform.position + Vector3.up * 360;
		Play.Do("wait 1");
		Assert.Equal(0.1f, flare.brightness, 2);
		Assert.Same(onAircraft.flareSmall, flare.flare);
		chase.fieldOfView = 7.5f;
		light.transform.position = chase.transform.position + Vector3.up * 18;
		Play.Do("wait 1");
		Assert.Equal(0.5f, flare.brightness, 2);
		Assert.Null(flare.flare);
		Assert.Empty(Host.Errors);
	}
}
