/*
 * Starts a stage with saved gun 2 at 8 rounds; one shot at a text plan leaves 7 while kills and HP
 * stay unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
	[Fact]
	public void SavedGunArmsTheStageAndFiringLowersATextPlan()
	{
		Start("Stage_A", 1, ("currentGun", 2));
		Wait(0.1f);
		Assert.True(Shows("8"));
		GameObject plan = Objects("obj_textPlan01(Clone)").First();
		Fire(plan.transform.position + new Vector3(0, 1, 0), 0.3f);
		Assert.True(Shows("7"));
		Assert.True(Shows("Kill:0"));
		Assert.True(Shows("100"));
	}
}
