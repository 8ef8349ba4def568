/*
 * Loads the cut-in scenes directly: the stage-clear tally, the ending demo chain, and the title's
 * idle demo with its return to the title on a button press.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CutInTests
{
	[Fact]
	public void TheStageClearTallyAddsTheBonusesGivesALifePerHundredThousandAndGoesToTheStageSelect()
	{
		Session.SingleGame(GameMain.ChrIndex.Annie, 95000);
		int lives = GameMain.GetPlayerInfo(0).m_Zanki;
		GameMain.m_StageClearBonus = 120000;
		GameMain.m_StageItemBonus = 2;

		Session.Load("CutInStageClear");
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("GANHOU 2 VIDAS!"), 1200));
		Assert.True(Session.Until(() => Session.Loaded("StageSelect"), 600));
		// 95000 + 120000 + 2 × 500 = 216000, so each item is worth 500. The score passes both
		// 100000 and 200000, which matches the two lives checked next.
		Assert.Equal(95000 + 120000 + 2 * 500, (int)GameMain.GetPlayerInfo(0).m_Score);
		Assert.Equal(lives + 2, (int)GameMain.GetPlayerInfo(0).m_Zanki);
		Assert.Contains(Session.Log, line => line.Contains("WGR_ETC4"));
		Session.NoErrors();
	}

	[Fact]
	public void TheEndingDemoRollsTheEndingThenThankYouThenTheTitle()
	{
		Session.Load("CutInEdDemo");
		Assert.True(Session.Until(() => Session.Loaded("Ending"), 900));
		Assert.True(Session.Until(() => Session.Loaded("UnLock"), 6000));
		Assert.True(Session.Until(() => Session.Loaded("Title"), 900));
		Session.NoErrors();
	}

	[Fact]
	public void TheTitleLeftAloneShowsTheDemoAndAnyButtonReturnsToTheTitle()
	{
		Session.ToTitleMenu();
		Assert.True(Session.Until(() => Session.Loaded("CutInOpDemo"), 900));
		// The demo may play any of these stage parts, so any of them is accepted.
		Assert.True(Session.Until(() => new[] { "Stage2_1", "Stage3_1", "Stage4_2", "Stage5_1" }.Any(Session.Loaded), 900));
		Assert.True(GameMain.isTitleDemo);
		Session.Frames(120);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("Title"), 600));
		Session.NoErrors();
	}
}
