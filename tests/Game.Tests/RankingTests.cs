/*
 * Plays a one-player Clint game worth 123450, saves its score entry, then checks that the Ranking
 * scene shows that score and the Steam persona name.
 */
using UnityEngine;
using Xunit;

public class RankingTests
{
	[Fact]
	public void AnEnteredScoreIsOnTheOnlineRanking()
	{
		Session.SingleGame(GameMain.ChrIndex.Clint, 123450);
		Common.ScoreEntryAndSave(true, true);
		Assert.True(Session.Until(() => !Common.ScoreEntryAndSaveSync(), 600));

		Session.Load("Ranking");
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("123450"), 600));
		Assert.Contains(Steamworks.SteamFriends.GetPersonaName(), Program.ScreenTexts());
		Session.NoErrors();
	}
}
