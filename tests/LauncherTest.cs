/*
 * Covers the rocket-firing zombie and its launcher's ammo and reload, rocket blasts on
 * rigidbodies, the backup flyer, the walking civilian, and small effects and HUD. The tests use
 * the shared helpers: seeded starts, prefab placement, simulated waits and dropped projectiles.
 * Results are read from clip names, public fields of the game scripts, counts of named clones and
 * the GUI items of the last frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J17 rocket launcher, J18 backup flyer and walking civilian, J19 small props.</summary>
public class LauncherTest : StageTest
{
	/// <summary>
	/// Counts live rocket clones only, so a rocket that has burst or timed out no longer counts.
	/// </summary>
	static int Rockets { get { return Objects("Rocket(Clone)").Length; } }

	[Fact]
	public void LauncherZombieFiresRocketsWithSmokeInItsSecondAttack()
	{
		Start("Stage_A", 15);
		var zombie = Place<Aizombie_Mid_Back>("Aizombie_Mid_Back", 0, 10);
		Wait(0.02f);
		Assert.Equal("attk_02", Clip(zombie));
		// The first rocket appears between 3.22 and 3.42 s, taking ammo from 20 to 19, with one
		// smoke at the muzzle. The smoke is gone within 0.5 s, while the rocket flies past z 9
		// without an impact and is removed by 3 s.
		Wait(3.2f);
		Assert.Equal(0, Rockets);
		Wait(0.2f);
		Assert.Equal(1, Rockets);
		Assert.Equal(19, zombie.RocketLauncher.ammoCount);
		GameObject smoke = Objects("Smoke(Clone)").Single();
		Assert.Equal(Objects("muzzle")[0].transform.position, smoke.transform.position);
		GameObject rocket = Objects("Rocket(Clone)")[0];
		Wait(0.5f);
		Assert.True(smoke == null);
		Assert.True(rocket.transform.position.z < 9);
		Assert.Empty(Objects("Impect(Clone)"));
		Wait(2.5f);
		Assert.True(rocket == null);
	}

	[Fact]
	public void LauncherZombieBacksOffWhileHurtAndGoesOnceDead()
	{
		Start("Stage_A", 2);
		var zombie = Place<Aizombie_Mid_Back>("Aizombie_Mid_Back", 0, 10);
		// Sets the hurt fields directly instead of hitting. The test expects dmg_01 and dmg
		// cleared within a second; setting Health to 0 gives die_01 and removal within 3 s.
		zombie.dmg = true;
		zombie.Dwhat = 1;
		Wait(0.02f);
		Assert.Equal("dmg_01", Clip(zombie));
		Wait(1);
		Assert.False(zombie.dmg);
		zombie.Health = 0;
		Wait(0.02f);
		Assert.Equal("die_01", Clip(zombie));
		Wait(3);
		Assert.True(zombie == null);
	}

	[Fact]
	public void LauncherWaitsItsReloadTimeAndRefillsTwentyAfterTwoSeconds()
	{
		Start("Stage_A", 2);
		var launcher = Place<Aizombie_Mid_Back>("Aizombie_Mid_Back", 0, 10).RocketLauncher;
		// ZomShot takes a reload time. A call right after spawn fires nothing; one 2 s later
		// fires; one a second after that does not; one 2.1 s after the last shot does.
		launcher.SendMessage("ZomShot", 2f);
		Assert.Equal(20, launcher.ammoCount);
		Wait(2);
		launcher.SendMessage("ZomShot", 2f);
		Assert.Equal(19, launcher.ammoCount);
		Wait(1);
		launcher.SendMessage("ZomShot", 2f);
		Assert.Equal(19, launcher.ammoCount);
		Wait(1.1f);
		launcher.SendMessage("ZomShot", 2f);
		Assert.Equal(18, launcher.ammoCount);
		// Twenty zero-delay calls 0.02 s apart empty the launcher from 18 to 0. The reload message
		// is shown from within 0.04 s for just under 2 s, and then ammo is back at 20.
		for (int i = 0; i < 20; i++) { Wait(0.02f); launcher.SendMessage("ZomShot", (object)0f); }
		Assert.Equal(0, launcher.ammoCount);
		Wait(0.04f);
		Assert.True(Shows("----ReLoad!!----"));
		Wait(1.9f);
		Assert.True(Shows("----ReLoad!!----"));
		Wait(0.1f);
		Assert.False(Shows("----ReLoad!!----"));
		Assert.Equal(20, launcher.ammoCount);
	}

	[Fact]
	public void ABurstPushesOnlyDestructibleRigidbodies()
	{
		Start("Stage_A", 2);
		// The crate is tagged Destructible and kinematic; the rock is untagged. The rocket bursts
		// in the text plan, and only the crate is made non-kinematic and pushed faster than 1.
		var crate = new GameObject("crate") { tag = "Destructible" };
		crate.transform.position = new Vector3(-5, 0, 5);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>().isKinematic = true;
		var rock = new GameObject("rock");
		rock.transform.position = new Vector3(5, 0, 5);
		rock.AddComponent<BoxCollider>();
		rock.AddComponent<Rigidbody>();
		var plan = Live<Base_TextPlan>()[0];
		Spawn("Rocket", plan.transform.position.x, 1, plan.transform.position.z);
		Wait(0.04f);
		Assert.Single(Objects("Impect(Clone)"));
		Assert.Empty(Objects("Rocket(Clone)"));
		Assert.False(crate.GetComponent<Rigidbody>().isKinematic);
		Assert.True(crate.GetComponent<Rigidbody>().velocity.magnitude > 1);
		Assert.Equal(Vector3.zero, rock.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void BackupFlyerShootsOnceRunningInAttacksAtItsTargetAndTakesTenRockets()
	{
		Start("Stage_A", 3);
		var flyer = Place<Backup_airmonAni>("Backup_airmonAni", 0, 20);
		Wait(0.02f);
		Assert.Equal("runAnimation", Clip(flyer));
		// Waits up to 10 s for the first rocket. By then the flyer is in its shot clip, 9 to 10
		// units from its Target, and after it starts searching it fires again within 2.1 s.
		for (int i = 0; i < 500 && Rockets == 0; i++) Wait(0.02f);
		Assert.Equal("shotAnimation", Clip(flyer));
		Assert.InRange(Vector3.Distance(flyer.transform.position, flyer.Target.transform.position), 9, 10);
		for (int i = 0; i < 500 && !flyer.IsSearch; i++) Wait(0.02f);
		Assert.True(flyer.IsSearch);
		int fired = Rockets;
		Wait(2.1f);
		Assert.True(Rockets > fired);
		// Ten rockets dropped on it take Health to 0. The 2nd, 5th and 7th leave the hurt clip,
		// and the 10th the death clip.
		string[] clips = Enumerable.Range(1, 10).Select(k => { SpawnAt("Rocket", flyer, 1); return Clip(flyer); }).ToArray();
		Assert.Equal(0, flyer.Health);
		Assert.Equal("dmg_01Animation", clips[1]);
		Assert.Equal("dmg_01Animation", clips[4]);
		Assert.Equal("dmg_01Animation", clips[6]);
		Assert.Equal("die_01Animation", clips[9]);
		Wait(4);
		Assert.True(flyer == null);
	}

	[Fact]
	public void WalkingCivilianGoesToThePlayerOrFallsToRockets()
	{
		Start("Stage_A", 2);
		var walker = Place<Ai_people_Back>("Ai_people_Back", 6, 16);
		Assert.StartsWith("people_0", walker.GetComponent<Renderer>().material.mainTexture.name);
		// Left alone, the walker is destroyed within 20 s and leaves no clone. A second one hit by
		// a rocket drops to 40, flinches, walks again 1.2 s later with dmgPose cleared, and two
		// more rockets kill it.
		for (int i = 0; i < 1000 && walker != null; i++) Wait(0.02f);
		Assert.True(walker == null);
		Assert.Empty(Objects("Ai_people_Back(Clone)"));
		var target = Place<Ai_people_Back>("Ai_people_Back", 6, 16);
		SpawnAt("Rocket", target, 1);
		Assert.Equal(40, target.Health);
		Assert.Equal("dmg_01Animation", Clip(target));
		Wait(1.2f);
		Assert.StartsWith("walk", Clip(target));
		Assert.False(target.dmgPose);
		SpawnAt("Rocket", target, 1);
		SpawnAt("Rocket", target, 1);
		Assert.Equal("die_01Animation", Clip(target));
		Wait(4);
		Assert.True(target == null);
	}

	[Fact]
	public void SmallPropsImpactSkyBubbleHudAndOverlay()
	{
		Start("Stage_A", 1);
		Spawn("Impect", 0, 0, 5);
		Wait(0.1f);
		// An impact clone lasts past 0.1 s but not past 0.14 s.
		Assert.Single(Objects("Impect(Clone)"));
		Wait(0.04f);
		Assert.Empty(Objects("Impect(Clone)"));

		var sky = Place<Sky>("Sky", 0, 30);
		Wait(1);
		// The sky texture scrolls by -0.1 per second of Time.time, checked to four decimals.
		Assert.Equal(-0.1f * Time.time, sky.GetComponent<Renderer>().material.mainTextureOffset.y, 4);

		var bubble = Place<TextBubble>("TextBubble", 0, 10);
		Material look = bubble.GetComponent<Renderer>().material;
		Assert.Equal(0, look.color.a);
		// The bubble starts transparent and becomes fully opaque within 2 s. Its alpha is 0.5 half
		// a second later and 0 after another 0.1 s.
		for (int i = 0; i < 100 && look.color.a == 0; i++) Wait(0.02f);
		Assert.Equal(1, look.color.a);
		Wait(0.5f);
		Assert.Equal(0.5f, look.color.a);
		Wait(0.1f);
		Assert.Equal(0, look.color.a);

		StaticVars.b_isGameOver = true;
		// Spawning the HUD clears the game-over flag at once. Its first frames draw three boxes
		// within 270 px of the right edge, and after a second its four labels read 1, 1, 0 and 10.
		Spawn("HUD", 0, 0, 0);
		Assert.False(StaticVars.b_isGameOver);
		Wait(0.04f);
		Assert.Equal(3, Host.Screen.Count(g => g.kind == "Box" && g.rect.x >= Screen.width - 270));
		Wait(1);
		Assert.True(Shows("LV: 1") && Shows("게임시간: 1") && Shows("사람수: 0") && Shows("좀비킬: 10"));

		GameObject overlay = Objects("DamigeGUI")[0];
		// DamigeAction brings the overlay's alpha to between 0.9 and 1 within 0.22 s, and it fades
		// to 0.05 or below a second later.
		overlay.SendMessage("DamigeAction");
		Wait(0.22f);
		Assert.InRange(overlay.GetComponent<Renderer>().material.color.a, 0.9f, 1);
		Wait(1);
		Assert.InRange(overlay.GetComponent<Renderer>().material.color.a, 0, 0.05f);
	}
}
