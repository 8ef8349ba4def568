/*
 * Drives the selection screens with pressed inputs. With stage 1 marked cleared, the stage
 * roulette must load another stage and record it in the clear order with a bonus. A three-player
 * start from the title must pass through the multi player select and fill exactly the first three
 * player slots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectTests
{
	/// <summary>
	/// Index i is the first scene of stage i+1, and the loaded scene's index is compared with the
	/// recorded clear order.
	/// </summary>
	static readonly string[] Stages = { "Stage1_1", "Stage2_1", "Stage3_1", "Stage4_1", "Stage5_1", "Stage6_1", "Stage7_1", "Stage8_1" };

	[Fact]
	public void TheStageRouletteLandsOnAStageNotClearedYetAndRecordsIt()
	{
		Session.SingleGame(GameMain.ChrIndex.Clint, 0);
		// Marks stage 1 cleared so the roulette must land elsewhere; static game state outlives
		// the test, so the finally block resets the flag.
		GameMain.isStageClear[0] = true;
		try
		{
			Session.Load("StageSelect");
			Session.Frames(300);
			Session.Press("Vertical", 1.0f);
			Session.Press("Vertical", -1.0f);
			Session.Press("Vertical", -1.0f);
			Session.Frames(90);
			Session.Press("Submit");
			Assert.True(Session.Until(() => Stages.Any(Session.Loaded), 900));
			int stage = System.Array.FindIndex(Stages, Session.Loaded);
			Assert.NotEqual(0, stage);
			Assert.Equal(stage, GameMain.m_StageClearOrder[GameMain.m_StageClearCount]);
			Assert.True(GameMain.m_StageClearBonus > 0);
		}
		finally
		{
			GameMain.isStageClear[0] = false;
		}
		Session.NoErrors();
	}

	[Fact]
	public void AThreePlayerGameFromTheTitleGoesThroughThePlayerSelectToTheStageSelect()
	{
		Title title = Session.ToTitleMenu();
		Session.ChooseOnTitle(title, 1);
		Assert.True(Session.Until(() => title.m_MultiMenu.activeInHierarchy, 120));
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("PlayerSelectMulti"), 600));
		Assert.Equal(3, GameMain.m_StartPlayerNum);
		Session.Frames(200);
		// Holds Submit and the P2 and P3 R buttons together for two frames, then releases them
		// all.
		foreach (string button in new[] { "Submit", "P2 RL", "P2 RU", "P2 RR", "P2 RD", "P3 RL", "P3 RU", "P3 RR", "P3 RD" })
		{
			Input.Set(button, 1.0f);
		}
		Session.Frames(2);
		foreach (string button in new[] { "Submit", "P2 RL", "P2 RU", "P2 RR", "P2 RD", "P3 RL", "P3 RU", "P3 RR", "P3 RD" })
		{
			Input.Set(button, 0.0f);
		}
		Assert.True(Session.Until(() => Session.Loaded("StageSelect"), 1200));
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i < 3, GameMain.GetPlayerInfo(i).m_ChrIndex != GameMain.ChrIndex.Non);
		}
		Session.NoErrors();
	}
}
