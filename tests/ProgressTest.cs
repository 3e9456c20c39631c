/*
 * Tests for the title, stage-select and stage-clear flow, driven through a simulated host. Start
 * loads a scene with preset PlayerPrefs, Wait advances time, and mouse and key input are injected.
 * Assertions then read scene objects, PlayerPrefs, the active scene name and the host log. Texture
 * and Clip read a stage-select button's look by its number. ClearStageOne plays from the title
 * into stage one for both clear tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J1 title, J2 stage select, J7 stage clear.</summary>
public class ProgressTest : StageTest
{
	/// <summary>
	/// Returns the main texture name of the first ButtonN object, which tells cleared, open and
	/// locked buttons apart.
	/// </summary>
	static string Texture(int button) { return Objects("Button" + button)[0].GetComponent<Renderer>().material.mainTexture.name; }
	/// <summary>
	/// Returns the name of the playing animation clip; when none plays it is null, as the locked
	/// buttons assert below.
	/// </summary>
	static string Clip(int button) { return Objects("Button" + button)[0].GetComponent<Animation>().playing; }

	[Fact]
	public void TitlePosesTheRolledGunAndAClickArmsItInStageA()
	{
		Start("Title", 3);
		int gun = PlayerPrefs.GetInt("currentGun", 0);
		// The title scene copies the saved gun into the static Title.currentGun.
		Assert.Equal(gun, Title.currentGun);
		Wait(0.1f);
		Animation cobra = Objects("Cobra")[0].GetComponent<Animation>();
		Assert.Equal("shotPose_Weapon" + gun, cobra.playing);
		// Only gun 2 puts a Weapon2 object in the scene.
		Assert.Equal(gun == 2, Objects("Weapon2").Length == 1);
		// The shot pose still holds 2.3 s after start, and by 2.5 s the idle clip for the same gun
		// has taken over.
		Wait(2.2f);
		Assert.Equal("shotPose_Weapon" + gun, cobra.playing);
		Wait(0.2f);
		Assert.Equal("idle_Weapon" + gun, cobra.playing);
		Host.MouseDown();
		Wait(0.1f);
		Host.MouseUp();
		Assert.Equal("Stage_A", Host.SceneName);
		// Stage_A shows 8 rounds for gun 2, and 30 for the other guns this test can roll.
		Assert.True(Shows(gun == 2 ? "8" : "30"));
	}

	[Fact]
	public void TitleQuitsOnEscape()
	{
		Start("Title", 1);
		Host.PressKey(KeyCode.Escape);
		Wait(0.02f);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void StageSelectOpensUnlockedButtonsShakesLockedOnesAndStartsTheChosenStage()
	{
		Start("StageSelect", 2);
		Assert.Equal("Ani_Open", Clip(1));
		Assert.Equal("StageImage", Texture(1));
		// Range(2, 13) covers buttons 2 to 14; with no saved progress, every one of them is locked
		// and still.
		Assert.All(Enumerable.Range(2, 13), i => Assert.Equal("StageNonImage", Texture(i)));
		Assert.All(Enumerable.Range(2, 13), i => Assert.Null(Clip(i)));
		// After 80 seconds, each locked button is playing its shake clip.
		Wait(80);
		Assert.All(Enumerable.Range(2, 13), i => Assert.Equal("Ani_Shake", Clip(i)));
		Host.MousePosition = Camera.main.WorldToScreenPoint(Objects("Button1")[0].transform.position);
		Host.MouseDown();
		Wait(0.04f);
		// Picking stage 1 saves both currentStage and savePage as 1 before Stage_A loads.
		Assert.Equal(1, PlayerPrefs.GetInt("currentStage", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("savePage", 0));
		Assert.Equal("Stage_A", Host.SceneName);
		Assert.Contains("1 stage", Host.Log);
	}

	[Fact]
	public void ButtonImagesFollowTheHighestUnlockedStageAndALockedButtonSelectsNothing()
	{
		// HightStage 3 marks stage 3 as the highest unlocked stage.
		Start("StageSelect", 2, ("HightStage", 3), ("currentStage", 2));
		// Buttons below HightStage show the cleared image, HightStage's own button the open one,
		// and buttons above it the locked one.
		Assert.Equal(new[] { "StageClearImage", "StageClearImage", "StageImage", "StageNonImage" }, Enumerable.Range(1, 4).Select(Texture));
		Host.MousePosition = Camera.main.WorldToScreenPoint(Objects("Button4")[0].transform.position);
		Host.MouseDown();
		Wait(0.04f);
		// Clicking locked button 4 leaves currentStage at its preset 2.
		Assert.Equal(2, PlayerPrefs.GetInt("currentStage", 0));
		Assert.Contains("2 stage", Host.Log);
	}

	/// <summary>From the title into stage 1, its five monsters shot, then the end menu's wait.</summary>
	static void ClearStageOne(params (string, int)[] prefs)
	{
		Start("Title", 1, prefs);
		Host.MouseDown();
		Wait(0.02f);
		Hunt(5, 120);
	}

	[Fact]
	public void ClearingTheHighestStageUnlocksTheNextOneInStageSelect()
	{
		ClearStageOne();
		Assert.True(Shows("Kill:5"));
		Assert.True(Shows("StageClear"));
		// Snapshot of live zombies at the clear, so the check after ten seconds can prove no new
		// ones appeared.
		var before = Host.AllActive().Where(o => o.name.StartsWith("Prefab_zom")).ToList();
		Wait(10);
		Assert.Empty(Host.AllActive().Where(o => o.name.StartsWith("Prefab_zom")).Except(before));
		// Clearing stage 1 while it is the highest stage raises HightStage from the default to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("HightStage", 0));
		Click("MainMenu");
		Assert.Equal("StageSelect", Host.SceneName);
		Wait(0.02f);
		Assert.Equal("StageClearImage", Texture(1));
		Assert.Equal("Ani_Open", Clip(2));
		Host.MousePosition = Camera.main.WorldToScreenPoint(Objects("Button2")[0].transform.position);
		Host.MouseDown();
		Wait(0.04f);
		Assert.Contains("2 stage", Host.Log);
		Assert.Contains("10", Host.Log);
	}

	[Theory]
	[InlineData("MainMenu", "StageSelect")]
	[InlineData("Replay", "Stage_A")]
	[InlineData("Quit", null)]
	[InlineData("Horizontal", "MainGame")]
	public void ClearingALowerStageUnlocksNothingAndEachEndMenuChoiceLeads(string choice, string scene)
	{
		// Stage 1 is below HightStage 3, so this clear must not raise it.
		ClearStageOne(("HightStage", 3), ("currentStage", 1));
		Wait(5);
		Assert.Equal(3, PlayerPrefs.GetInt("HightStage", 0));
		// The Horizontal row presses the left arrow instead of clicking and expects MainGame to
		// load.
		if (choice == "Horizontal") { Host.PressKey(KeyCode.LeftArrow); Wait(0.02f); }
		else Click(choice);
		// A null scene marks the Quit row, which is the only row that may request a quit.
		Assert.Equal(scene == null, Host.QuitRequested);
		if (scene != null) Assert.Equal(scene, Host.SceneName);
	}
}
