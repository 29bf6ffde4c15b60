/*
 * Each test boots the game, in most cases starts a flight, and then checks one engine behaviour
 * through the game objects that depend on it. The behaviours covered are timed scene changes,
 * message sends, prefab cloning, collision and raycast results, and the 0-360 range of Euler
 * angles.
 */
using UnityEngine;
using Xunit;

/// <summary>The engine's rules that the game rests on, each seen through a game class that uses it.</summary>
public class EngineTests
{
	[Fact]
	public void Invokes_and_messages_reach_methods_of_any_visibility_by_name()
	{
		Play.Start();
		// Splash is still loaded at 0.45 seconds and Loading is loaded at 0.55, so the scene
		// switch falls between the two.
		Host.Run(0.45f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Loading", Application.loadedLevelName);

		Play.Boot();
		// A message with no receiver logs its exact error. OnClick on an aircraft button saves
		// that aircraft as the last selection.
		Play.Do("send GameController NoSuchMessage", "send Bell206_button OnClick");
		Assert.Contains("Error: SendMessage NoSuchMessage has no receiver!", Host.Errors);
		Assert.Equal("Bell206", PlayerPrefs.GetString(GameController.LAST_SELECTED_AIRCRAFT));
		Play.Do("send GameController OnBackButtonPressed");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void An_instantiated_prefab_refers_to_its_own_copies_and_leaves_the_prefab_alone()
	{
		Play.Boot();
		Play.FlyNow();
		ThrottleController throttle = Play.Find<ThrottleController>();
		Assert.Same(Play.Obj("HUD(Clone)").transform, throttle.areaOneEngine.transform.root);
		Play.Do("hold 7", "wait 0.5");
		Assert.Equal(0.7f, throttle.input0To1);
		// Holding 7 sets the throttle to 0.7 and the bar alpha to Lerp(0.35, 0.75, 0.7) = 0.63 on
		// the clone's own bar. The prefab's controller and slider stay at 0.
		Assert.Equal(Mathf.Lerp(0.35f, 0.75f, 0.7f), throttle.colorBar.alpha);
		Assert.Same(throttle.transform, throttle.colorBar.transform.parent);
		ThrottleController prefab = Play.Find<GameController>().nguiHUD.GetComponentInChildren<ThrottleController>();
		Assert.Equal(0, prefab.input0To1);
		Assert.Equal(0, prefab.areaOneEngine.GetComponent<UISlider>().value);
	}

	[Fact]
	public void Collisions_tell_the_helicopter_when_it_touches_and_leaves_the_ground()
	{
		Play.Boot();
		Play.FlyNow();
		Assert.True(ChopperController.isLanded);
		Play.Do("hold 5", "wait 1.5");
		Assert.False(ChopperController.isLanded);
		Play.Do("release 5", "hold 1", "wait 8");
		Assert.True(ChopperController.isLanded);
		// After eight seconds at low throttle the helicopter is landed again, resting at a height
		// of 0.5 to one decimal place.
		Assert.Equal(0.5f, Play.Helicopter.transform.position.y, 1);
	}

	[Fact]
	public void Raycasts_find_the_ground_within_reach_but_not_the_helicopter_they_start_in()
	{
		Play.Boot();
		Play.FlyNow();
		ChopperController chopper = Play.Find<ChopperController>();
		Assert.True(chopper.Landing);
		Assert.NotNull(Play.Obj("GroundSmoke(Clone)"));
		Play.Do("hold 5", "wait 5");
		Assert.True(Play.Helicopter.transform.position.y > 25);
		Assert.False(chopper.Landing);
	}

	[Fact]
	public void Euler_angles_read_from_0_to_360_so_a_nose_up_pitch_is_negative()
	{
		Play.Boot();
		Play.FlyNow();
		Play.Do("hold 5", "wait 1.5", "axis Pitch 0.5", "wait 0.5", "axis Pitch 0.001", "wait 0.1");
		ChopperController chopper = Play.Find<ChopperController>();
		float down = Play.Helicopter.transform.localEulerAngles.x;
		Assert.InRange(down, 5, 20);
		// Nose down reads 5 to 20 degrees and pitchRate equals that reading. Nose up reads 340 to
		// 355, so pitchRate must be the reading minus 360; for example, 350 gives -10.
		Assert.Equal(down, chopper.pitchRate, 1);

		Play.Do("axis Pitch -0.5", "wait 1", "axis Pitch -0.001", "wait 0.1");
		float up = Play.Helicopter.transform.localEulerAngles.x;
		Assert.InRange(up, 340, 355);
		Assert.Equal(up - 360, chopper.pitchRate, 1);
	}
}
