/*
 * Runs Stage_A through the shared test base: each test resets the host with a seed, spawns a
 * prefab, advances simulated time in 0.02-second frames and shoots by holding the mouse where the
 * scope covers a world point. It then checks animation clips, health fields, GUI text and which
 * named objects are still active. The seed passed to Start fixes Random, so an enemy's look and
 * outcomes such as coin drops vary by seed. The tests share static host state, which is why the
 * assembly-wide setting that turns off parallel runs matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J9-J16: the stage's enemies and props, spawned and met as in play.</summary>
public class EnemyTest : StageTest
{
	/// <summary>
	/// Half a unit above a body's position. The tests aim here for body hits and at the "head"
	/// object for head hits.
	/// </summary>
	static readonly Vector3 Low = new Vector3(0, 0.5f, 0);

	/// <summary>
	/// Name of the main texture on the object's renderer material, which tells which look a spawned
	/// enemy was given.
	/// </summary>
	static string Texture(GameObject go) { return go.GetComponent<Renderer>().material.mainTexture.name; }
	/// <summary>
	/// Counts only what Host.AllActive returns, so destroyed objects drop out. Spawned copies carry
	/// the "(Clone)" suffix, so the name passed in must include it.
	/// </summary>
	static int Count(string name) { return Host.AllActive().Count(o => o.name == name); }

	/// <summary>Holds the button on a point until done, or for at most the given seconds.</summary>
	static void Hold(Vector3 point, System.Func<bool> done, float seconds)
	{
		AimAt(point);
		Host.MouseDown();
		// done() is checked before each 0.02 s step, so the button is held for about seconds/0.02
		// frames, for example 300 frames for 6 seconds. It stops early on the first frame that
		// done() turns true.
		for (float t = 0; t < seconds && !done(); t += 0.02f) Wait(0.02f);
		Host.MouseUp();
	}

	static void Shoot(Component body, Vector3 offset, int shots)
	{
		// Each shot is one 0.02 s press followed by half a second of waiting, so three shots take
		// about 1.56 s. The position is read again for every shot, so a moving target is followed.
		for (int i = 0; i < shots; i++) { Fire(body.transform.position + offset, 0.02f); Wait(0.5f); }
	}

	[Fact]
	public void ZombieWalksInAttacksAndDiesWithACoinForItsLook()
	{
		Start("Stage_A", 1);
		var zombie = Place<Ai_zombie_Base>("Prefab_zom1", 0, 20);
		Assert.Equal("zombie_01", Texture(zombie.ManMapping));
		Assert.Equal(100, zombie.zombieHealth);
		Assert.Equal("idle_01Ani", Clip(zombie));
		Wait(2);
		Assert.Equal("walk_01Ani", Clip(zombie));
		// Waits at most 600 frames (12 s) for the attack clip. Precision 0 rounds z, so the zombie
		// must have stopped with z between 0.5 and 1.5.
		for (int i = 0; i < 600 && Clip(zombie) != "attk_01Ani"; i++) Wait(0.02f);
		Assert.Equal(1, zombie.transform.position.z, 0);
		Wait(0.02f);
		// The shown value drops by ten per bite, from 90 one frame into the attack to 80 about
		// 0.55 s later.
		Assert.True(Shows("90"));
		Wait(0.55f);
		Assert.True(Shows("80"));
		// With the default gun a body shot costs 20 (40 to 20 below), so this head shot, taking
		// 100 to 40, costs three times that.
		Fire(Objects("head")[0].transform.position, 0.02f);
		Assert.Equal(40, zombie.zombieHealth);
		Wait(1.5f);
		// Impact effects are counted just before the shot, so the check needs exactly one new
		// effect whatever older ones remain.
		int effects = Count("Impect(Clone)");
		Fire(zombie.transform.position + Low, 0.02f);
		Assert.Equal(20, zombie.zombieHealth);
		Assert.Equal(effects + 1, Count("Impect(Clone)"));
		Wait(0.2f);
		Fire(zombie.transform.position + Low, 0.02f);
		// The third hit takes 20 to 0. The death clip starts and the collider is gone in the same
		// frame.
		Assert.Equal("die_01Animation", Clip(zombie));
		Assert.Null(zombie.GetComponent<Collider>());
		// The coin appears between 3.9 and 4.1 s after death, when the body itself is destroyed
		// and the kill counter reaches one.
		Wait(3.9f);
		Assert.Empty(Objects("prefab_Coin(Clone)"));
		Wait(0.2f);
		Assert.Single(Objects("prefab_Coin(Clone)"));
		Assert.True(zombie == null);
		Assert.True(Shows("Kill:1"));
	}

	/// <summary>
	/// The seed picks the look. Seed 1 gives zombie_01 and loses 60 to a head shot; seed 2 leaves
	/// 30 after the same shot.
	/// </summary>
	[Theory]
	[InlineData(1, 40)]
	[InlineData(2, 30)]
	public void HeadHitsCostThreeTimesButOnceForTheDogLook(int seed, int left)
	{
		Start("Stage_A", seed);
		var zombie = Place<Ai_zombie_Base>("Prefab_zom1", 0, 10);
		Wait(0.5f);
		Fire(Objects("head")[0].transform.position, 0.02f);
		Assert.Equal(left, zombie.zombieHealth);
	}

	[Fact]
	public void OnlyLooksOneAndTwoDropACoin()
	{
		var looks = new System.Collections.Generic.List<string>();
		for (int seed = 1; seed <= 6; seed++)
		{
			// With currentGun 2, one body shot is expected to kill. So after 4.1 s a coin exists
			// only for the zombie_01 and zombie_02 looks.
			Start("Stage_A", seed, ("currentGun", 2));
			var zombie = Place<Ai_zombie_Base>("Prefab_zom1", 0, 10);
			string look = Texture(zombie.ManMapping);
			Wait(0.5f);
			Fire(zombie.transform.position + Low, 0.02f);
			Wait(4.1f);
			Assert.Equal(look == "zombie_01" || look == "zombie_02", Objects("prefab_Coin(Clone)").Length == 1);
			looks.Add(look);
		}
		// Six seeds must yield at least four distinct looks, so the drop check covers looks that
		// give no coin as well.
		Assert.True(looks.Distinct().Count() >= 4);
	}

	[Fact]
	public void HitsAfterDeathAreIgnored()
	{
		Start("Stage_A", 1, ("currentGun", 2));
		var zombie = Place<Ai_zombie_Base>("Prefab_zom1", 0, 10);
		Wait(0.5f);
		Fire(zombie.transform.position + Low, 0.02f);
		Wait(0.5f);
		// This head shot lands after death. Health stays 0, the death clip keeps playing, and
		// there is still only one kill and one coin.
		Fire(Objects("head")[0].transform.position, 0.02f);
		Assert.Equal(0, zombie.zombieHealth);
		Assert.Equal("die_01Animation", Clip(zombie));
		Wait(4.5f);
		Assert.True(Shows("Kill:1"));
		Assert.Single(Objects("prefab_Coin(Clone)"));
	}

	/// <summary>
	/// Each row gives a prefab, the saved gun, whether a Bullet is dropped on the body instead of a
	/// player shot, and whether a flinch clip (a name containing "mg") is expected. For example,
	/// zom1 flinches with gun 3 but not with gun 1.
	/// </summary>
	[Theory]
	[InlineData("Prefab_zom1", 3, false, true)]
	[InlineData("Prefab_zom1", 1, false, false)]
	[InlineData("Prefab_zom2", 1, true, true)]
	[InlineData("Prefab_zom2", 1, false, false)]
	[InlineData("warm", 1, false, true)]
	[InlineData("Prefab_zom3", 2, true, true)]
	[InlineData("Prefab_zom3", 1, true, false)]
	[InlineData("Prefab_zom5", 1, true, true)]
	[InlineData("Prefab_zom5", 3, true, false)]
	[InlineData("Prefab_people", 1, false, true)]
	public void EachKindFlinchesOnlyAtItsHealthSteps(string prefab, int gun, bool bullet, bool flinch)
	{
		Start("Stage_A", 1, ("currentGun", gun));
		Spawn(prefab, 0, 0, 10);
		Wait(0.1f);
		// Takes the last active object that has both an Animation and a script, assuming the enemy
		// spawned just now comes last in Host.AllActive order.
		GameObject body = Host.AllActive().Last(o => o.GetComponent<Animation>() != null && o.GetComponent<MonoBehaviour>() != null);
		bool flying = prefab == "Prefab_zom5";
		int effects = Count("Impect(Clone)");
		// The flying kind gets the bullet at its own height (offset 0); walkers get it one unit
		// up.
		if (bullet) SpawnAt("Bullet", body.transform, flying ? 0 : 1);
		else { Fire(body.transform.position + Low, 0.02f); Wait(0.02f); }
		Assert.Equal(flinch, Clip(body.transform).Contains("mg"));
		// A shot that causes no flinch must still have hit, shown by exactly one new impact
		// effect.
		if (!bullet && !flinch) Assert.Equal(effects + 1, Count("Impect(Clone)"));
	}

	[Fact]
	public void DogRunsInBitesOncePerAttackClipAndDiesAfterFiveSeconds()
	{
		Start("Stage_A", 1, ("currentGun", 2));
		var dog = Place<Ai_zombie_Dog>("Prefab_zom2", 0, 14);
		Assert.Equal("zDog_01", Texture(dog.ManMapping));
		for (int i = 0; i < 600 && Clip(dog) != "attk_01Ani"; i++) Wait(0.02f);
		Assert.Equal(1, dog.transform.position.z, 0);
		Wait(0.02f);
		Assert.True(Shows("90"));
		// The shown value stays 90 for another 0.9 s and is 80 by 1.0 s, so the dog bites once per
		// attack clip, about a second apart.
		Wait(0.9f);
		Assert.True(Shows("90"));
		Wait(0.1f);
		Assert.True(Shows("80"));
		Fire(dog.transform.position + Low, 0.02f);
		Assert.Equal("ani_Die01", Clip(dog));
		// The dog dies from one gun 2 shot, but the kill counter rises only between 4.9 and 5.1 s
		// later, when the dog is destroyed.
		Wait(4.9f);
		Assert.True(Shows("Kill:0"));
		Wait(0.2f);
		Assert.True(Shows("Kill:1"));
		Assert.True(dog == null);
		Assert.Single(Objects("prefab_Coin(Clone)"));
	}

	[Fact]
	public void TreeShakesThenBurstsIntoFiveWormsThatWalkInAndDie()
	{
		Start("Stage_A", 3);
		Spawn("obj_warmTree", -3, 0, 4);
		Wait(0.02f);
		GameObject tree = Objects("warmTree").Last();
		Vector3 at = tree.transform.position;
		// The tree is hit 2.5 units above its base. It is displaced on the next frame and back at
		// its x, to three decimals, within 0.1 s.
		Fire(at + new Vector3(0, 2.5f, 0), 0.02f);
		Wait(0.02f);
		Assert.NotEqual(at, tree.transform.position);
		Wait(0.1f);
		Assert.Equal(at.x, tree.transform.position.x, 3);
		// Fire is held for up to 6 s, until the tree's collider is gone. Five worms are expected
		// within 0.12 s of that, and the tree object half a second later.
		Hold(at + new Vector3(0, 2.5f, 0), () => tree.GetComponent<Collider>() == null, 6);
		Wait(0.12f);
		Assert.Equal(5, Live<Ai_zombie_warm>().Length);
		Wait(0.5f);
		Assert.True(tree == null);
		var worm = Live<Ai_zombie_warm>()[0];
		// Waits up to 20 s for the shown 90, which means a worm has bitten. First throws unless at
		// least one worm is then in its attack clip.
		for (int i = 0; i < 1000 && !Shows("90"); i++) Wait(0.02f);
		Assert.Equal("attk_01Ani", Live<Ai_zombie_warm>().Select(Clip).First(c => c == "attk_01Ani"));
		Shoot(worm, worm._collider.center, 2);
		Assert.StartsWith("die_0", Clip(worm));
		Wait(4);
		Assert.True(Shows("Kill:1"));
	}

	[Theory]
	[InlineData(true, 15)]
	[InlineData(false, 5)]
	public void EggHitsSpawnWormsAndABrokenEggStopsTheTreesBurst(bool eggFirst, int worms)
	{
		Start("Stage_A", 3);
		Spawn("obj_warmTree", -3, 0, 20);
		Wait(0.02f);
		GameObject tree = Objects("warmTree").Last(), egg = Objects("warmEgg").Last();
		// With the egg broken first, 15 worms are counted afterwards; with the tree alone, 5. In
		// the second case the egg is still there.
		if (eggFirst) Hold(egg.transform.position + new Vector3(0, 0.95f, 0), () => egg == null, 4);
		Hold(tree.transform.position + new Vector3(0, 2.5f, 0), () => tree.GetComponent<Collider>() == null, 8);
		Wait(0.6f);
		Assert.Equal(eggFirst, egg == null);
		Assert.Equal(worms, Live<Ai_zombie_warm>().Length);
	}

	[Fact]
	public void TextPlanShakesPerHitCollapsesAtZeroAndIgnoresLaterHits()
	{
		Start("Stage_A", 3);
		var plan = Live<Base_TextPlan>()[0];
		Vector3 at = plan.transform.position;
		// A short hit shakes the plan. Then 1.6 s of held fire brings it to a dead clip, further
		// fire leaves that clip unchanged, and the plan is gone 0.4 s later.
		Fire(at + new Vector3(0, 1, 0), 0.02f);
		Wait(0.02f);
		Assert.NotEqual(at, plan.transform.position);
		Fire(at + new Vector3(0, 1, 0), 1.6f);
		string death = Clip(plan);
		Assert.StartsWith("Dead_0", death);
		Fire(at + new Vector3(0, 1, 0), 0.5f);
		Assert.Equal(death, Clip(plan));
		Wait(0.4f);
		Assert.True(plan == null);
	}

	[Fact]
	public void CivilianWalksToTheLineFlinchesAndDiesCostingTwenty()
	{
		Start("Stage_A", 3);
		var person = Place<Ai_people>("Prefab_people", 3, 12);
		// Seed 3 gives the people_03 look. The civilian is expected to walk closer (z below 12
		// after a second), flinch at the first shot and die at the second, 1.2 s later.
		Assert.Equal("people_03", Texture(person.ManMapping.gameObject));
		Wait(1);
		Assert.True(person.transform.position.z < 12);
		Fire(person.transform.position + Low, 0.02f);
		Assert.Equal("dmg_01Ani", Clip(person));
		Wait(1.2f);
		Fire(person.transform.position + Low, 0.02f);
		Assert.Equal("die_01Animation", Clip(person));
		Wait(3.9f);
		// The shown 100 becomes 80 only when the body is removed, 3.9 to 4.1 s after death, so a
		// dead civilian costs twenty.
		Assert.True(Shows("100"));
		Wait(0.2f);
		Assert.True(Shows("80"));
		Assert.True(person == null);
	}

	[Fact]
	public void GirlComesFromBeyondHerMidpointAndDiesOfBullets()
	{
		Start("Stage_A", 1, ("currentGun", 2));
		var girl = Place<Ai_zombie_Girl>("Prefab_zom3", 0, 0);
		Assert.StartsWith("zomGirl_0", Texture(Objects("zomGirl").Last()));
		// Placed at z 0 but expected between 16.9 and 29.1, so spawning moves her. One bullet
		// makes two impact effects and the hurt clip; a second one 1.2 s later kills her and
		// removes her collider.
		Assert.InRange(girl.transform.position.z, 16.9f, 29.1f);
		Assert.StartsWith("ani_", Clip(girl));
		SpawnAt("Bullet", girl, 1);
		Assert.Equal(2, Count("Impect(Clone)"));
		Assert.Equal("ani_Dmg01", Clip(girl));
		Wait(1.2f);
		SpawnAt("Bullet", girl, 1);
		Assert.Equal("ani_Die01", Clip(girl));
		Assert.Null(girl.GetComponent<Collider>());
		Wait(4.1f);
		Assert.True(girl == null);
		Assert.True(Shows("Kill:1"));
	}

	[Fact]
	public void BulletsBurstOnContactOrGoAfterASecondAndAHalf()
	{
		Start("Stage_A", 3);
		// A bullet in open air at y 8 still exists at 1.5 s and is gone by 1.54 s. One dropped
		// into the text plan bursts within 0.04 s into a single impact effect.
		Spawn("Bullet", 0, 8, 0);
		Wait(1.5f);
		Assert.Single(Objects("Bullet(Clone)"));
		Wait(0.04f);
		Assert.Empty(Objects("Bullet(Clone)"));
		var plan = Live<Base_TextPlan>()[0];
		Spawn("Bullet", plan.transform.position.x, 1, plan.transform.position.z);
		Wait(0.04f);
		Assert.Empty(Objects("Bullet(Clone)"));
		Assert.Single(Objects("Impect(Clone)"));
	}

	[Fact]
	public void CoinSpinsFlashesGreyWhenHitAndOtherwiseGoesAfterTwoHundredFrames()
	{
		Start("Stage_A", 3);
		Spawn("prefab_Coin", 0, 8, 5);
		Spawn("prefab_Coin", 3, 8, 5);
		Wait(0.02f);
		GameObject[] coins = Objects("prefab_Coin(Clone)");
		float yaw = coins[1].transform.rotation.yaw;
		Wait(0.02f);
		// Precision 1 rounds to one decimal. The coin turns 5 degrees of yaw per 0.02 s frame.
		Assert.Equal(yaw + 5, coins[1].transform.rotation.yaw, 1);
		Spawn("Bullet", 0, 8, 5);
		Wait(0.04f);
		Assert.Equal(Color.grey, coins[0].GetComponent<Renderer>().material.color);
		Wait(0.1f);
		Assert.Equal(Color.white, coins[0].GetComponent<Renderer>().material.color);
		Wait(0.52f);
		// The hit coin turned grey, was white again by 0.1 s and is gone by about 0.7 s. The
		// untouched coin survives about 3.8 s and is gone by 4.1 s, matching 200 frames of 0.02 s,
		// which is 4 s.
		Assert.True(coins[0] == null);
		Wait(3.1f);
		Assert.True(coins[1] != null);
		Wait(0.3f);
		Assert.True(coins[1] == null);
	}

	[Fact]
	public void MidZombieZonesRedden_BreakIntoHurtClips_AndFourteenBreaksKillIt()
	{
		Start("Stage_A", 3);
		var mid = Place<Ai_zombie_Mid>("Prefab_zom4", 0, 0);
		// Placed at the origin but expected at z 16.5, playing an opening clip. A hit turns a zone
		// (1, 0.3, 0.3) with one impact effect, and by 1.7 s it is back to its resting colour.
		Assert.Equal(new Vector3(0, 0, 16.5f), mid.transform.position);
		Assert.StartsWith("ani_opn0", Clip(mid));
		Wait(1);
		var zone = Live<DamigePoint_mid>()[0];
		Fire(zone.transform.position, 0.02f);
		Assert.Equal(new Color(1, 0.3f, 0.3f, 1), zone.GetComponent<Renderer>().material.color);
		Assert.Single(Objects("Impect(Clone)"));
		Wait(1.7f);
		Assert.Equal(new Color(0.8f, 0.8f, 0.37f, 1), zone.GetComponent<Renderer>().material.color);
		// Ten hits on one zone, 0.14 s apart, break it, start a hurt clip and leave 13 zones;
		// breaking all fourteen ends in the death clip.
		for (int i = 0; i < 9; i++) { Fire(zone.transform.position, 0.02f); Wait(0.14f); }
		Assert.True(zone == null);
		Assert.Equal("ani_Dmg_Head", Clip(mid));
		Assert.Equal(13, Live<DamigePoint_mid>().Length);
		for (int i = 0; i < 3000 && Live<DamigePoint_mid>().Length > 0; i++)
		{
			Fire(Live<DamigePoint_mid>()[0].transform.position, 0.02f);
			Wait(0.14f);
		}
		Assert.Equal("ani_Die01", Clip(mid));
		Wait(4);
		Assert.True(mid == null);
		// Debug.LogError lines start with "Error", as when Animation.Play is asked for an unknown
		// clip, so none may appear.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void MidZombiesSecondShotShakesTheCamera()
	{
		Start("Stage_A", 7);
		var mid = Place<Ai_zombie_Mid>("Prefab_zom4", 0, 0);
		Vector3 home = Camera.main.transform.position;
		// With seed 7, waits up to 20 s for ani_Shot02. The camera stays still until about 1.04 s
		// into that clip, shakes, and is back home 0.6 s later.
		for (int i = 0; i < 1000 && Clip(mid) != "ani_Shot02"; i++) Wait(0.02f);
		Assert.Equal("ani_Shot02", Clip(mid));
		Assert.Equal(home, Camera.main.transform.position);
		Wait(1.04f);
		Assert.NotEqual(home, Camera.main.transform.position);
		Wait(0.6f);
		Assert.Equal(home, Camera.main.transform.position);
	}

	[Fact]
	public void FlyingMonsterFliesInAtItsHeightsSpeedAndFallsWhenShotDown()
	{
		Start("Stage_A", 3);
		var air = Place<Ai_airMon>("Prefab_zom5", 0, 0);
		Vector3 start = air.transform.position;
		Assert.InRange(start.y, 2.5f, 3.5f);
		Assert.InRange(start.z, 21, 34);
		Wait(2);
		Vector3 at = air.transform.position;
		Wait(0.5f);
		// Over 0.5 s the flyer covers half its starting height, so it moves its height per second,
		// for example 1.5 units at height 3 (precision 1).
		Assert.Equal(start.y * 0.5f, Vector3.Distance(at, air.transform.position), 1);
		SpawnAt("Bullet", air, 0);
		Assert.Equal("dmgAni_1", Clip(air));
		Wait(1.2f);
		SpawnAt("Bullet", air, 0);
		Wait(1.2f);
		// The third bullet, 1.2 s after the second, kills it. It then falls and is gone within 2
		// s, adding a kill.
		SpawnAt("Bullet", air, 0);
		Assert.Equal("die_01Ani", Clip(air));
		float y = air.transform.position.y;
		Wait(0.5f);
		Assert.True(air.transform.position.y < y);
		Wait(1.5f);
		Assert.True(air == null);
		Assert.True(Shows("Kill:1"));
	}
}
