using UnityEngine;
using Xunit;

public class RankingTests
{
	[Fact]
	public void AnEnteredScoreIsOnTheOnlineRanking()
	{
		Session.ToTitleMenu();
		GameMain.m_StartPlayerNum = 1;
		GameMain.m_GameDifficulty = 0;
		GameMain.InitGame();
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
		GameMain.GetPlayerInfo(0).m_Score = new ScrambleInt(123450);
		Common.ScoreEntryAndSave(true, true);
		Assert.True(Session.Until(() => !Common.ScoreEntryAndSaveSync(), 600));

		Session.Load("Ranking");
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("123450"), 600));
		Assert.Contains(Steamworks.SteamFriends.GetPersonaName(), Program.ScreenTexts());
		Session.NoErrors();
	}
}
