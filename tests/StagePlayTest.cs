/*
 * Tests for play inside Stage_A: the opening fade, gun stats, aiming, reload, waves, levels,
 * civilians, player damage, game over and pause. The helper properties read live state. They cover
 * the GameManager component, the rounds label, the topmost white-texture draw as the fade overlay,
 * and a point above the tree as a harmless target. Spawned counts the zombie clones. Kills sends
 * ZomKill straight to the manager, so the kill count rises without any shooting.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>J3 stage start, J4 firing and HUD, J5 waves, J6 player hit and game over, J8 pause.</summary>
public class StagePlayTest : StageTest
{
	static GameObject ManagerObject { get { return GameObject.Find("GameManager"); } }
	static GameManager Manager { get { return ManagerObject.GetComponent<GameManager>(); } }
	/// <summary>
	/// Takes the first label drawn right of x 1000 and strips rich-text tags, so
	/// "&lt;b&gt;29&lt;/b&gt;" reads "29".
	/// </summary>
	static string Rounds { get { return Regex.Replace(Host.Screen.First(g => g.kind == "Label" && g.rect.x > 1000).text, "<[^>]*>", ""); } }
	/// <summary>
	/// The last item drawn with the white texture is the full-screen tint, and its color carries
	/// both the fade and the damage flash.
	/// </summary>
	static Color Fade { get { return Host.Screen.Last(g => g.texture == Texture2D.whiteTexture).color; } }
	/// <summary>
	/// A point 2.5 units above the tree's origin; shots aimed there still spend rounds, as the
	/// gun-stat rows assert.
	/// </summary>
	static Vector3 TreeTop { get { return Objects("warmTree")[0].transform.position + new Vector3(0, 2.5f, 0); } }
	/// <summary>
	/// Counts only live clones of the two zombie prefabs, matched by exact clone name.
	/// </summary>
	static GameObject[] Spawned { get { return Host.AllActive().Where(o => o.name == "Prefab_zom1(Clone)" || o.name == "Prefab_zom2(Clone)").ToArray(); } }

	static void Kills(int n)
	{
		// SendMessage calls ZomKill on every component of the manager object, once per requested
		// kill.
		for (int i = 0; i < n; i++) ManagerObject.SendMessage("ZomKill");
	}

	[Fact]
	public void StageStartsFadingFromBlackWithItsPropsAndABannerRequest()
	{
		Start("Stage_A", 1);
		// The stage opens nearly opaque black; the alpha is about 0.5 at 1.5 s and reaches 0 by 3
		// s.
		Assert.True(Fade.a > 0.95f && Fade.r == 0);
		Wait(1.5f);
		Assert.InRange(Fade.a, 0.45f, 0.55f);
		Wait(1.5f);
		Assert.Equal(0, Fade.a, 2);
		Assert.Equal(2, Objects("obj_textPlan01(Clone)").Length);
		Assert.Single(Objects("warmTree"));
		Assert.Single(Objects("warmEgg"));
		Assert.Contains(Host.Log, l => l.StartsWith("BannerView") && l.Contains("no ad service"));
	}

	[Theory]
	[InlineData(1, 30, 7, 20)]
	[InlineData(2, 8, 3, 100)]
	[InlineData(3, 7, 2, 50)]
	public void SavedGunSetsRoundsIntervalAndDamage(int gun, int rounds, int shotsInASecond, int damage)
	{
		Start("Stage_A", 4, ("currentGun", gun));
		// For gun 2, for example, the label reads 8, and three shots in one second leave 5.
		Assert.Equal("" + rounds, Rounds);
		Fire(TreeTop, 1);
		Assert.Equal("" + (rounds - shotsInASecond), Rounds);
		Spawn("Prefab_zom1", 0, 0, 8);
		Wait(0.5f);
		var zombie = Live<Ai_zombie_Base>()[0];
		float health = zombie.zombieHealth;
		// Aiming 0.8 above the zombie's base hits its body, and a 0.02 s burst lands exactly one
		// shot.
		Fire(zombie.transform.position + new Vector3(0, 0.8f, 0), 0.02f);
		Assert.Equal(health - damage, zombie.zombieHealth);
	}

	[Fact]
	public void GunFollowsThePointerFiresFlashesReloadsAndCountsKills()
	{
		Start("Stage_A", 4);
		Host.MousePosition = new Vector3(100, 300, 0);
		Wait(0.02f);
		float left = ManagerObject.transform.rotation.yaw;
		Host.MousePosition = new Vector3(1200, 300, 0);
		Wait(0.02f);
		// A pointer at x 100 turns the gun to a yaw between 270 and 360, and a pointer at x 1200
		// to one between 0 and 90.
		Assert.InRange(left, 270, 360);
		Assert.InRange(ManagerObject.transform.rotation.yaw, 0, 90);
		GuiItem scope = Host.Screen.Single(g => g.texture != null && g.texture.name == "scopeTarget");
		// The scope is centred on the pointer, and its GUI y is flipped from screen y: 720 − 300 −
		// 115.2 = 304.8, with x = 1200 − 40.
		Assert.Equal(new Rect(1160, 720 - 300 - 720 * 0.16f, 80, 80), scope.rect);

		Fire(TreeTop, 0.02f);
		Assert.Equal("29", Rounds);
		Renderer flash = Objects("FireImpect")[0].GetComponent<Renderer>();
		Assert.True(flash.enabled);
		Assert.StartsWith("Fire", flash.material.mainTexture.name);
		Assert.Equal("weapon1_shot", Objects("weapon1")[0].GetComponent<Animation>().playing);
		Wait(0.04f);
		Assert.False(flash.enabled);

		AimAt(TreeTop);
		Host.MouseDown();
		// Fire is held for at most 300 steps of 0.02 s, until the reload prompt appears.
		for (int i = 0; i < 300 && !Shows("Reload"); i++) Wait(0.02f);
		Host.MouseUp();
		Assert.True(Shows("Reload"));
		Wait(0.02f);
		Assert.Equal("weapon1_Relode", Objects("weapon1")[0].GetComponent<Animation>().playing);
		// The reload prompt is still up about 0.92 s in, and by 1.12 s the gun is back to 30.
		Wait(0.9f);
		Assert.True(Shows("Reload"));
		Wait(0.2f);
		Assert.Equal("30", Rounds);

		Spawn("Prefab_zom1", 0, 0, 8);
		Hunt(1, 20);
		Assert.True(Shows("Kill:1"));
	}

	[Fact]
	public void AShotAtEmptySkyTakesNoRound()
	{
		Start("Stage_A", 4);
		// A pointer near the top of the 720-high screen hits nothing, so no round is spent and no
		// flash shows.
		Host.MousePosition = new Vector3(640, 700, 0);
		Host.MouseDown();
		Wait(0.5f);
		Assert.Equal("30", Rounds);
		Assert.False(Objects("FireImpect")[0].GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void GunThreeRefillsToFive()
	{
		Start("Stage_A", 4, ("currentGun", 3));
		// Gun 3 empties its 7 rounds within 4 s, but its reload refills it to only 5.
		Fire(TreeTop, 4);
		Assert.True(Shows("Reload"));
		Wait(1.1f);
		Assert.Equal("5", Rounds);
	}

	[Fact]
	public void WavesComeFromTheFarEndEverySpawnDelay()
	{
		Start("Stage_A", 7);
		// No zombie exists before 5.98 s; after that one more arrives every 4 s, at 6, 10 and 14
		// s.
		Wait(5.98f);
		Assert.Empty(Spawned);
		for (int wave = 1; wave <= 3; wave++)
		{
			Wait(0.04f);
			Assert.Equal(wave, Spawned.Length);
			Wait(3.96f);
		}
		GameObject[] spawned = Spawned;
		Assert.Contains(spawned, o => o.name == "Prefab_zom1(Clone)");
		Assert.Contains(spawned, o => o.name == "Prefab_zom2(Clone)");
		// Every wave zombie appears at the far end, with x in −6..5 and z in 23..24.
		Assert.All(spawned, o => Assert.True(o.transform.position.x >= -6 && o.transform.position.x <= 5 && o.transform.position.z >= 23 && o.transform.position.z <= 24));
	}

	[Theory]
	[InlineData(0, 6.0f)]
	[InlineData(5, 5.5f)]
	[InlineData(10, 5.2f)]
	public void SpawnDelayShortensWithKills(int kills, float firstSpawn)
	{
		// Each row checks the first spawn in a 0.06 s window. Five kills take 0.5 s off the delay,
		// and ten kills take 0.8 s.
		Start("Stage_A", 7, ("currentStage", 14));
		Kills(kills);
		Wait(firstSpawn - 0.06f);
		Assert.Empty(Spawned);
		Wait(0.06f);
		Assert.Single(Spawned);
	}

	[Fact]
	public void LevelRisesEveryTwentyKillsAndStrengthensNewZombies()
	{
		Start("Stage_A", 2, ("currentStage", 14));
		float[] levels = { 1.2f, 1.4f, 1.6f, 1.8f };
		foreach (float level in levels)
		{
			// The 19th kill of each block leaves the level unchanged, and the 20th adds 0.2, so 80
			// kills reach 1.8.
			Kills(19);
			Assert.Equal(level - 0.2f, Manager.Level, 3);
			Kills(1);
			Assert.Equal(level, Manager.Level, 3);
		}
		Spawn("Prefab_zom1", 0, 0, 10);
		Wait(0.04f);
		// A zombie placed at z 10 is told apart from wave arrivals, which spawn at z 23 or more.
		var zombie = Live<Ai_zombie_Base>().First(z => z.transform.position.z > 9);
		Assert.True(zombie.zombieHealth == 180 || zombie.zombieHealth == 90);
	}

	[Fact]
	public void CiviliansComeAtTheStagesFirstCountThenAtEachDoubling()
	{
		Start("Stage_A", 2, ("currentStage", 2));
		int[] civilians = Enumerable.Range(1, 9).Select(k => { Kills(1); return Objects("Prefab_people(Clone)").Length; }).ToArray();
		// With currentStage 2, civilians appear at kill 4 and kill 8.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 2, 2 }, civilians);
	}

	[Fact]
	public void RescuesHealButNeverAboveFull()
	{
		Start("Stage_A", 2);
		// One hit first, so the rescue has something to heal; HP then reads 100 and no higher.
		ManagerObject.SendMessage("Damige");
		Spawn("Prefab_people", 0, 0, 3);
		Wait(10);
		Assert.Empty(Live<Ai_people>());
		Assert.True(Shows("100"));
	}

	[Fact]
	public void AZombieAtThePlayerHitsUntilGameOverAndTheEndMenu()
	{
		Start("Stage_A", 5);
		Spawn("Prefab_zom1", 0, 0, 12);
		// Waits up to 10 s for the first hit, which drops HP to 90, vibrates once and tints the
		// screen red.
		for (int i = 0; i < 500 && !Shows("90"); i++) Wait(0.02f);
		Assert.Equal(1, Host.Log.Count(l => l == "Handheld.Vibrate"));
		Assert.Equal(new Color(0.7f, 0, 0, 0.3f), Fade);
		Vector3 camera = Camera.main.transform.position;
		Wait(0.1f);
		Assert.NotEqual(camera, Camera.main.transform.position);
		Wait(0.12f);
		Assert.InRange(Objects("DamigeGUI")[0].GetComponent<Renderer>().material.color.a, 0.9f, 1);
		Wait(0.33f);
		// The second hit lands about 0.55 s after the first.
		Assert.True(Shows("80"));
		// By the time no Box is drawn, there have been nine vibrations.
		for (int i = 0; i < 500 && Host.Screen.Any(g => g.kind == "Box"); i++) Wait(0.02f);
		Assert.Equal(9, Host.Log.Count(l => l == "Handheld.Vibrate"));
		GameObject[] before = Spawned;
		// "GameOver" appears between 2.9 s and 3.1 s later, and the end-menu buttons appear 2 s
		// after that.
		Wait(2.9f);
		Assert.False(Shows("GameOver"));
		Wait(0.2f);
		Assert.True(Shows("GameOver"));
		Assert.DoesNotContain(Host.Screen, g => g.kind == "Button");
		Wait(2);
		Assert.Contains(Host.Screen, g => g.kind == "Button" && g.text == "Replay");
		AudioSource audio = ManagerObject.GetComponent<AudioSource>();
		Assert.Equal(Manager.sndOver, audio.clip);
		Assert.True(audio.isPlaying);
		Wait(10);
		// The tint settles to a darker red, and no new zombies spawn after game over.
		Assert.Equal(new Color(0.5f, 0, 0, 0.5f), Fade);
		Assert.Empty(Spawned.Except(before));
	}

	[Fact]
	public void ACivilianShotAtTwentyHpEndsTheGame()
	{
		Start("Stage_A", 2);
		// Eight hits bring HP down to twenty, so one civilian shot is enough to end the game.
		for (int i = 0; i < 8; i++) ManagerObject.SendMessage("Damige");
		var person = Place<Ai_people>("Prefab_people", 0, 3);
		Fire(person.transform.position + new Vector3(0, 0.8f, 0), 0.2f);
		Wait(7);
		Assert.True(Shows("GameOver"));
		Wait(2);
		Assert.Contains(Host.Screen, g => g.kind == "Button" && g.text == "MainMenu");
	}

	[Fact]
	public void EscapePausesTimeSpawningAndFiring()
	{
		Start("Stage_A", 5);
		Spawn("Prefab_zom1", 0, 0, 20);
		Wait(3);
		Host.PressKey(KeyCode.Escape);
		Wait(0.02f);
		Assert.Single(Objects("Pause"));
		Assert.False(ManagerObject.GetComponent<AudioSource>().isPlaying);
		// While paused, timeScale is 0: the zombie does not move, firing spends no rounds, and no
		// new arrival reaches z 23 or beyond.
		Assert.Equal(0, Time.timeScale);
		GameObject zombie = Objects("zombie")[0];
		Vector3 at = zombie.transform.position;
		Fire(zombie.transform.position + new Vector3(0, 0.8f, 0), 10);
		Assert.Equal(at, zombie.transform.position);
		Assert.Equal("30", Rounds);
		Assert.Single(Objects("zombie"));
		Assert.DoesNotContain(Spawned, o => o.transform.position.z > 22);
	}
}
