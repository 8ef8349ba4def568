/*
 * Plays stage parts in a single game. With Z held, the run reaches the boss, the stage-clear
 * cut-in and the stage select; with no input, the player ends at the continue prompt.
 */
using UnityEngine;
using Xunit;

public class CourseTests
{
	[Fact]
	public void AStagePartClearedByTimeLeadsToItsBossWhoseFallClearsTheStageAndGoesToTheTally()
	{
		Session.SingleGameAt("Stage1_2", 0);
		Input.Set("Z", 1.0f);
		try
		{
			Assert.True(Session.Until(() => Session.Loaded("Stage1_Boss"), 9000));
			Assert.False(GameMain.isStageClear[0]);
			Assert.True(Session.Until(() => Session.Loaded("CutInStageClear"), 3000));
		}
		finally
		{
			// Released in finally, so a failed assertion does not leave Z held for later steps and
			// tests.
			Input.Set("Z", 0.0f);
		}
		Assert.True(GameMain.isStageClear[0]);
		Assert.True((int)GameMain.GetPlayerInfo(0).m_Score > 0);
		Assert.True(Session.Until(() => Session.Loaded("StageSelect"), 1200));
		// isStageClear is static, so it is reset for the other tests.
		GameMain.isStageClear[0] = false;
		Session.NoErrors();
	}

	[Fact]
	public void APlayerWhoStandsStillUnderEnemyFireLosesHisLivesToTheContinue()
	{
		Session.SingleGameAt("Stage1_1", 0);
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("Continue the game."), 3000));
		Assert.True(GameMain.GetPlayerInfo(0).isGameOver);
		Session.NoErrors();
	}
}
