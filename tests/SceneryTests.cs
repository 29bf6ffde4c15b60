/*
 * Builds small scenes on top of the booted game and plays frames to check the scenery scripts: NPC
 * path followers, ground-snapping points and looped movers, a building and a car shown by
 * distance, shadows and lights by quality level, boats, random materials and the editor helpers.
 * Add, Path and Npc create configured objects through Scenes.Obj, and Passes steps Host.Frame
 * sixty times a second while recording which points each mover comes near, in order. Tests that
 * change the quality level or memory size put them back in finally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Receives the NPCs' end-of-path events.</summary>
public class PathEvents : MonoBehaviour
{
	/// <summary>
	/// One entry per report, so an NPC that ends several times appears several times.
	/// </summary>
	public readonly List<string> ended = new List<string>();
	/// <summary>
	/// Called by name through eventTargetFuncstion, which Npc sets to "PathEnded".
	/// </summary>
	void PathEnded(GameObject npc) { ended.Add(npc.name); }
}

public class SceneryTests
{
	/// <summary>
	/// Creates a named object under the parent at the position and returns a new component of type
	/// T on it.
	/// </summary>
	static T Add<T>(string name, Vector3 position = default(Vector3), GameObject parent = null) where T : Component
	{
		return Scenes.Obj(name, parent, position).AddComponent<T>();
	}

	/// <summary>
	/// Makes an NPCPath with children WayPoint_1, WayPoint_2 and so on at the points; each has a
	/// MeshRenderer so tests can see whether way points end hidden.
	/// </summary>
	static NPCPath Path(Vector3 at, params Vector3[] points)
	{
		NPCPath path = Add<NPCPath>("NPCPath", at);
		for (int i = 0; i < points.Length; i++)
			Add<MeshRenderer>("WayPoint_" + (i + 1), points[i], path.gameObject).gameObject.AddComponent<WayPoint>();
		return path;
	}

	static NPCPathFollow Npc(NPCPath path, NPCPathFollow.PathType type, bool reverse, GameObject events)
	{
		// Starts on the path's first child, or its last when reversed, and is named after the path
		// type plus "Reversed", which the end counts match on.
		NPCPathFollow npc = Add<NPCPathFollow>(type + (reverse ? "Reversed" : ""), path.transform.GetChild(reverse ? path.transform.childCount - 1 : 0).position);
		npc.npcPath = path;
		npc.pathType = type;
		npc.reverse = reverse;
		npc.speed = 10;
		npc.smooth = true;
		npc.rotationSpeed = 50;
		npc.wayPointArrivedDistance = 0.3f;
		npc.autostartPath = true;
		npc.eventTarget = events;
		npc.eventTargetFuncstion = "PathEnded";
		return npc;
	}

	/// <summary>Plays that long and tells, for each mover, the indices of the points it passed within reach, in order.</summary>
	static string[] Passes(float seconds, Transform[] points, float reach, params Component[] movers)
	{
		// Runs seconds * 60 frames; 11 seconds gives 660.
		string[] passed = new string[movers.Length];
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			Host.Frame();
			for (int m = 0; m < movers.Length; m++)
				for (int p = 0; p < points.Length; p++)
				{
					Vector3 d = movers[m].transform.position - points[p].position;
					// Only horizontal distance counts.
					d.y = 0;
					// An index is added only if it differs from the last recorded one, so
					// lingering near a point records it once while a later return records it
					// again, giving strings like 01230.
					if (d.magnitude < reach && !(passed[m] ?? "").EndsWith(p.ToString()))
						passed[m] += p;
				}
		}
		return passed;
	}

	/// <summary>
	/// Direct children in hierarchy order; for a path these are its points.
	/// </summary>
	static Transform[] Children(Component c)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform t in c.transform)
			children.Add(t);
		return children.ToArray();
	}

	[Fact]
	public void Npcs_follow_their_path_one_way_looped_and_ping_pong_both_ways_and_wait_at_pause_points()
	{
		Play.Boot();
		PathEvents events = Add<PathEvents>("Events");
		NPCPath square = Path(new Vector3(50, 0, 50), new Vector3(0, 1, 0), new Vector3(10, 1, 0), new Vector3(10, 1, 10), new Vector3(0, 1, 10));
		List<NPCPathFollow> npcs = new List<NPCPathFollow>();
		// Two NPCs per path type, forward then reversed; the asserts treat 0 and 1 as one way, 2
		// and 3 as looped and 4 and 5 as ping-pong.
		foreach (NPCPathFollow.PathType type in Enum.GetValues(typeof(NPCPathFollow.PathType)))
			foreach (bool reverse in new[] { false, true })
				npcs.Add(Npc(square, type, reverse, events.gameObject));
		// Smoothing off and no event target; only checked for finishing.
		NPCPathFollow sharp = Npc(square, NPCPathFollow.PathType.oneWay, false, null);
		sharp.smooth = false;
		string[] passes = Passes(11, Children(square), 0.5f, npcs.ToArray());

		Assert.Equal(new[] { "0123", "3210" }, new[] { passes[0], passes[1] });
		Assert.True(npcs[0].pathFinished && npcs[1].pathFinished && sharp.pathFinished);
		Assert.StartsWith("012301230", passes[2]);
		Assert.StartsWith("321032103", passes[3]);
		Assert.StartsWith("0123210123", passes[4]);
		Assert.StartsWith("3210123210", passes[5]);
		// Within the eleven seconds, one-way NPCs report the end once, looped ones twice and
		// ping-pong ones three times.
		Assert.Equal(new[] { 1, 1, 2, 2, 3, 3 }, npcs.ConvertAll(n => events.ended.FindAll(e => e == n.name).Count));

		NPCPath line = Path(new Vector3(50, 0, 80), new Vector3(0, 1, 0), new Vector3(10, 1, 0), new Vector3(20, 1, 0));
		// The middle point of the 20-unit line pauses one second; the walker is still going at 2.6
		// seconds and done by 3.2.
		WayPoint pause = line.transform.GetChild(1).GetComponent<WayPoint>();
		pause.isPausePoint = true;
		pause.pauseTime = 1;
		NPCPathFollow walker = Npc(line, NPCPathFollow.PathType.oneWay, false, events.gameObject);
		Play.Do("wait 2.6");
		Assert.False(walker.pathFinished);
		Play.Do("wait 0.6");
		Assert.True(walker.pathFinished);
		// The pause point's MeshRenderer ends disabled.
		Assert.False(pause.GetComponent<Renderer>().enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Path_points_snap_to_the_ground_and_movers_start_spread_over_them_and_go_round_the_loop()
	{
		Play.Boot();
		// With groundOffset 2 the point at (-30, 40, 30) lands at y 2; the one at x 15000 hits no
		// ground and keeps its height.
		SetPointHeight points = Add<SetPointHeight>("Points");
		points.groundOffset = 2;
		Transform snapped = Scenes.Obj("Point", points.gameObject, new Vector3(-30, 40, 30)).transform;
		Transform overNothing = Scenes.Obj("Point", points.gameObject, new Vector3(15000, 40, 0)).transform;

		PathMoveController traffic = Add<PathMoveController>("Traffic", new Vector3(200, 0, 200));
		PathMoveController single = Add<PathMoveController>("Single", new Vector3(200, 0, 200));
		foreach (PathMoveController loop in new[] { traffic, single })
		{
			loop.groundOffset = 0.5f;
			// Eight points close a rectangle: P0 to P3 at x 0, 15, 30, 45 along z 0, then P4 to P7
			// at x 60, 45, 30, 15 back along z 40.
			for (int i = 0; i < 8; i++)
				Add<MeshRenderer>("P" + i, new Vector3(i < 4 ? i * 15 : 60 - (i - 4) * 15, 30, i < 4 ? 0 : 40), loop.gameObject).gameObject.AddComponent<PathPoint>();
		}
		// Two copies of the car are made as the loop's children, spread so the second starts at
		// point 4 (456701234).
		traffic.qtde = 2;
		traffic.speed = 0.5f;
		traffic.turningSpeed = 0.2f;
		traffic.objsToMove = new[] { Host.Asset(() => Scenes.Obj("Car")) };
		traffic.objsToMove[0].AddComponent<PathToMove>();
		// This loop moves one existing object, through its rigidbody, which ends up kinematic.
		single.onlyThisToMove = Add<PathToMove>("Bus", new Vector3(200, 0.5f, 200)).gameObject;
		single.moveRigidyBody = true;
		single.speed = 40;
		single.turningSpeed = 12;
		Host.Frame();

		Assert.Equal(new Vector3(-30, 2, 30), snapped.position);
		Assert.Equal(new Vector3(15000, 40, 0), overNothing.position);
		Transform[] trafficPoints = Array.ConvertAll(traffic.GetComponentsInChildren<PathPoint>(), p => p.transform);
		// Every traffic point drops to 0.5, its loop's groundOffset, and its renderer is hidden.
		Assert.All(trafficPoints, p => Assert.Equal(0.5f, p.position.y, 3));
		Assert.False(trafficPoints[0].GetComponent<MeshRenderer>().enabled);
		PathToMove[] cars = traffic.GetComponentsInChildren<PathToMove>();
		Assert.Equal(2, cars.Length);
		// Both loops share their position and offsets, so the single mover's passes are measured
		// against the traffic points.
		string[] passes = Passes(6, trafficPoints, 4, cars[0], cars[1], single.onlyThisToMove.transform);
		Assert.StartsWith("012345670", passes[0]);
		Assert.StartsWith("456701234", passes[1]);
		Assert.StartsWith("012345670", passes[2]);
		Assert.True(single.onlyThisToMove.rigidbody.isKinematic);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_building_shows_only_near_the_flight_and_the_car_hides_when_the_helicopter_is_far()
	{
		Play.Boot();
		// Every renderer of the building starts off.
		MeshRenderer[] building = Play.Obj("Building").GetComponentsInChildren<MeshRenderer>();
		MeshRenderer car = Play.Obj("CarBody").GetComponent<MeshRenderer>();
		Assert.All(building, r => Assert.False(r.enabled));

		Play.FlyNow();
		Assert.All(building, r => Assert.False(r.enabled));
		// Moving the helicopter 40 along z turns the building's renderers on within 0.2 seconds;
		// the car stays shown.
		Play.Helicopter.transform.position += new Vector3(0, 0, 40);
		Play.Do("wait 0.2");
		Assert.All(building, r => Assert.True(r.enabled));
		Assert.True(car.enabled);

		// Skip jumps the helicopter to near (-1599, 227, -10061); two seconds later both building
		// and car are hidden.
		Play.Do("send ButtonSkip OnClick");
		Assert.InRange(Vector3.Distance(new Vector3(-1599.061f, 227, -10061.241f), Play.Helicopter.transform.position), 0, 0.5f);
		Play.Do("wait 2");
		Assert.All(building, r => Assert.False(r.enabled));
		Assert.False(car.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void The_blob_shadow_and_lights_follow_the_quality_level_and_texture_size_the_memory()
	{
		Play.Boot();
		Play.FlyNow();
		Transform heli = Play.Helicopter.transform;
		GameObject shadow = GameObject.Find("ShadowObject");
		// The blob shadow sits under the helicopter at height 0.6 facing down with the
		// ShadowManager's material, and turns off once the helicopter climbs 100.
		Assert.Equal(new Vector3(heli.position.x, 0.6f, heli.position.z), shadow.transform.position);
		Assert.Equal(-1, shadow.transform.forward.y, 3);
		Assert.Same(heli.GetComponent<ShadowManager>().shadowMaterial, shadow.renderer.material);
		Assert.True(shadow.renderer.enabled);
		heli.position += new Vector3(0, 100, 0);
		Host.Frame();
		Assert.False(shadow.renderer.enabled);

		GameObject blob = Scenes.Obj("Shadow");
		// At quality level 1, which finally restores, the controller picks the fast light and
		// keeps the blob active.
		GameSceneShadowController medium = Add<GameSceneShadowController>("Lights");
		medium.shadowLight = Add<Light>("ShadowLight");
		medium.fastLight = Add<Light>("FastLight");
		Host.Frame();
		Assert.True(medium.fastLight.enabled && !medium.shadowLight.enabled && blob.activeSelf);
		try
		{
			// At level 2 the choice flips: shadow light on, blob off, and a new ShadowManager
			// disables itself and the shadow object.
			QualitySettings.SetQualityLevel(2);
			GameSceneShadowController high = Add<GameSceneShadowController>("Lights");
			high.shadowLight = medium.shadowLight;
			high.fastLight = medium.fastLight;
			ShadowManager manager = Add<ShadowManager>("Vehicle");
			Host.Frame();
			Assert.True(!high.fastLight.enabled && high.shadowLight.enabled && !blob.activeSelf);
			Assert.False(shadow.activeSelf || manager.enabled);

			// Each Play.Start reruns the start-up setup with the given memory: 256 gives
			// masterTextureLimit 2, 512 gives 1, 2048 gives 0.
			Assert.Equal(new[] { 2, 1, 0 }, Array.ConvertAll(new[] { 256, 512, 2048 }, memory =>
			{
				SystemInfo.systemMemorySize = memory;
				Play.Start();
				return QualitySettings.masterTextureLimit;
			}));
		}
		finally
		{
			QualitySettings.SetQualityLevel(1);
			// Restoring the level and memory keeps later boots from inheriting this test's
			// settings.
			SystemInfo.systemMemorySize = 2048;
		}
	}

	[Fact]
	public void Boats_bob_and_roll_random_materials_blink_and_bars_keep_to_their_ranges()
	{
		Play.Boot();
		// RandomCarMaterial replaces only the first material with one from its list; the glass
		// stays in slot two.
		Boat boat = Add<Boat>("Boat", new Vector3(100, 1, 0));
		Material paint = new Material(), glass = new Material(), red = new Material(), blue = new Material();
		MeshRenderer car = Add<MeshRenderer>("Car");
		car.materials = new[] { paint, glass };
		RandomCarMaterial random = car.gameObject.AddComponent<RandomCarMaterial>();
		random.materials = new[] { red, blue };
		random.mainCar = car.gameObject;
		EnableRandom blink = Add<MeshRenderer>("Sign").gameObject.AddComponent<EnableRandom>();
		// With randomTime 0 the sign toggles about every second: changed after 1.05 seconds, back
		// after one more.
		blink.randomTime = 0;
		RandomBar bar = Add<RandomBar>("Bar");
		// Only y may vary, within [1, 3); x and z stay 1.
		bar.scaleAxis = new Vector3(0, 2, 0);
		Host.Frame();
		Assert.Contains(car.materials[0], random.materials);
		Assert.Same(glass, car.materials[1]);
		bool lit = blink.renderer.enabled;
		Play.Do("wait 1.05");
		Assert.NotEqual(lit, blink.renderer.enabled);
		Play.Do("wait 1");
		Assert.Equal(lit, blink.renderer.enabled);
		Vector3 scale = bar.transform.localScale;
		Assert.True(scale.x == 1 && scale.z == 1 && scale.y >= 1 && scale.y < 3);

		float low = 2, high = 0, roll = 0;
		// About 6.3 seconds of frames; the boat's height must span 0.8 to 1.2, its roll reach
		// about 3 degrees and its x stay 100. DeltaAngle maps an Euler z of 357 to -3, so rolls
		// either way count by size.
		for (int frame = 0; frame < 6.3f * 60; frame++)
		{
			Host.Frame();
			low = Mathf.Min(low, boat.transform.position.y);
			high = Mathf.Max(high, boat.transform.position.y);
			roll = Mathf.Max(roll, Mathf.Abs(Mathf.DeltaAngle(0, boat.transform.localEulerAngles.z)));
		}
		Assert.True(low < 0.81f && high > 1.19f && high <= 1.2f && low >= 0.8f);
		Assert.InRange(roll, 2.9f, 3.001f);
		Assert.Equal(100, boat.transform.position.x);
		Assert.NotEqual(scale, bar.transform.localScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Editor_helpers_rename_and_collect_path_points_strip_names_trace_the_curve_and_list_cutout_materials()
	{
		Play.Boot();
		// Running RenamePoints names the route's children Route-w-0 upward and clears executar.
		RenamePoints rename = Add<RenamePoints>("Route");
		for (int i = 0; i < 3; i++)
			Add<PathPoint>("Point", new Vector3(i * 10, 0, 0), rename.gameObject);
		DrawPath draw = rename.gameObject.AddComponent<DrawPath>();
		draw.pathName = "Route";
		draw.showPath = true;
		rename.executar = true;
		// -mcShed keeps its name and StreetLamp is still found after the helpers ran.
		GameObject kept = Add<MeshRenderer>("-mcShed").gameObject;
		Play.Find<FindBoxColider>().executar = true;
		CalculateBezier curve = Add<CalculateBezier>("Curve");
		curve.start = Scenes.Obj("Start").transform;
		curve.handle1 = Scenes.Obj("Handle1", null, new Vector3(0, 10, 0)).transform;
		curve.handle2 = Scenes.Obj("Handle2", null, new Vector3(10, 10, 0)).transform;
		curve.end = Scenes.Obj("End", null, new Vector3(10, 0, 0)).transform;
		Host.Frame();

		Assert.Equal(new[] { "Route-w-0", "Route-w-1", "Route-w-2" }, Array.ConvertAll(Children(rename), t => t.name));
		Assert.False(rename.executar);
		rename.SendMessage("OnDrawGizmos");
		Assert.Equal(Children(rename), draw.path);
		Assert.Equal("-mcShed", kept.name);
		Assert.NotNull(Play.Obj("StreetLamp"));
		// FindBoxColider logs its counts and one "material ... --> name" line per cutout material;
		// the names after the arrow are compared.
		Assert.Contains("Added: 0 No Added: 0", Play.Log);
		Assert.Equal(new[] { "Fence", "Oak" }, Play.Log.FindAll(l => l.StartsWith("material ")).ConvertAll(l => l.Substring(l.IndexOf("--> ") + 4)));
		// At t 0.5 the cubic weights are 0.125, 0.375, 0.375, 0.125, so x = 3.75 + 1.25 = 5 and y
		// = 3.75 + 3.75 = 7.5 for these points.
		Assert.Equal(new Vector3(5, 7.5f, 0), CalculateBezier.CalculateBezierPoint(0.5f, curve.start.position, curve.handle1.position, curve.handle2.position, curve.end.position));
		Assert.Equal(0.01f, curve.c);
		// After one frame q0 is the point at t 0.01 from a start at the origin; after Host.Run(3)
		// it reaches the end.
		Assert.Equal(CalculateBezier.CalculateBezierPoint(0.01f, Vector3.zero, curve.handle1.position, curve.handle2.position, curve.end.position), curve.q0);
		Host.Run(3);
		Assert.Equal(curve.end.position, curve.q0);
		Assert.Empty(Host.Errors);
	}
}
