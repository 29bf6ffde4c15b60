/*
 * Two tests drive the game through scripted commands and check missile behaviour. With the Apache
 * purchased, firing spawns one missile per launcher; each missile first has no x velocity and no
 * collider, then speeds up, then enables its collider. The missiles explode against a wall and are
 * then gone, or without a wall vanish after about ten seconds. Without the purchase, the fire
 * button is hidden and firing spawns nothing.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Returns every live missile; the first test assumes index 0 is the left launcher's missile.
	/// </summary>
	static MissilScript[] Missiles() { return Object.FindObjectsOfType<MissilScript>(); }

	[Fact]
	public void Apache_fire_button_launches_a_missile_from_each_launcher_that_thrusts_arms_explodes_on_a_hit_or_expires()
	{
		Play.Boot();
		Unibiller.CompletePurchaseForTest("com.example.helisim.apache");
		Host.Frame();
		Play.Do("send Apache_button OnClick");
		Play.FlyNow();
		Assert.True(Play.Obj("FireButton").GetComponent<UISprite>().enabled);
		// The wall sits at x=155 with 10-unit depth across the missiles' path along +x.
		GameObject wall = Scenes.Obj("Wall", null, new Vector3(155, 0, 0));
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 200, 200);

		Play.Do("send FireButton OnClick");
		MissilScript[] missiles = Missiles();
		Assert.Equal(2, missiles.Length);
		Assert.Equal(0, Vector3.Distance(Play.Obj("MissileLeft").transform.position, missiles[0].transform.position), 1);
		Assert.Equal(0, Vector3.Distance(Play.Obj("MissileRight").transform.position, missiles[1].transform.position), 1);
		// Timeline checked: at 0.45s still with collider off, by 0.75s faster than 150 with
		// collider still off, by 1.05s collider on.
		Play.Do("wait 0.45");
		Assert.Equal(0, missiles[0].rigidbody.velocity.x, 3);
		Assert.False(missiles[0].collider.enabled);
		Play.Do("wait 0.3");
		Assert.True(missiles[0].rigidbody.velocity.x > 150);
		Assert.False(missiles[0].collider.enabled);
		Play.Do("wait 0.3");
		Assert.True(missiles[1].collider.enabled);
		Assert.True(Host.RunUntil(() => Play.Obj("Explosion(Clone)") != null, 1));
		Play.Do("wait 0.5");
		Assert.Empty(Missiles());

		Object.Destroy(wall);
		// Missiles still exist at 9.9s but are gone by 10.1s with no explosion, so they expired
		// rather than hit.
		Play.Do("hold 0", "wait 3", "send FireButton OnClick", "wait 9.9");
		Assert.Equal(2, Missiles().Length);
		Play.Do("wait 0.2");
		Assert.Empty(Missiles());
		Assert.Null(Play.Obj("Explosion(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Without_missile_launchers_the_fire_button_stays_hidden_and_fires_nothing()
	{
		Play.Boot();
		Play.FlyNow();
		Assert.False(Play.Obj("FireButton").GetComponent<UISprite>().enabled);
		Play.Do("send FireButton OnClick", "wait 1");
		Assert.Empty(Missiles());
		Assert.Empty(Host.Errors);
	}
}
