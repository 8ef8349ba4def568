using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class Stage56Tests
{
	[Fact]
	public void TheStageFiveBossFallsToHeldFireAndTheTallyFollows()
	{
		BossFight("Stage5_1", 5, "WGR_BOSS5");
	}

	[Fact]
	public void AreaOneOfStageFiveStartsTheTrainAtItsFirstArea()
	{
		// As StageSelectDebug's first stage-5 button starts it.
		Session.SingleGameAt("Stage5_1", 1);
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjEnSt5Train>() != null, 60));
		Session.Frames(10);
		Assert.Equal(0.0f, Object.FindObjectOfType<wgObjEnSt5Train>().transform.position.x);
		Session.NoErrors();
	}

	[Fact]
	public void TheStageSixBossFallsToHeldFireAndTheTallyFollows()
	{
		BossFight("Stage6_1", 3, "WGR_BOSS6");
	}

	/// <summary>A new single-player game that starts at the stage's boss area, as StageSelectDebug starts one, with fire held.</summary>
	static void BossFight(string scene, int area, string achievement)
	{
		Session.SingleGameAt(scene, area);
		try
		{
			Input.Set("Z", 1.0f);
			Assert.True(Session.Until(() => Session.Loaded("CutInStageClear"), 4000));
		}
		finally
		{
			Input.Set("Z", 0.0f);
		}
		Assert.Contains(Session.Log, line => line.Contains(achievement));
		Session.NoErrors();
	}
}
