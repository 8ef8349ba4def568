using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests
{
	[Fact]
	public void ASinglePlayerGameFromTheTitleReachesStageOneWhereThePlayerWalksShootsAndPauses()
	{
		Title title = Session.ToTitleMenu();
		Session.ChooseOnTitle(title, 0);
		Assert.True(Session.Until(() => title.m_SingleMenu.activeInHierarchy, 120));
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("PlayerSelectSingle"), 600));
		Session.Frames(200);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("Stage1_1"), 1200));
		Assert.Equal(GameMain.ChrIndex.Clint, GameMain.GetPlayerInfo(0).m_ChrIndex);

		Assert.True(Session.Until(() => GameMain.ChkPadActive(), 600));
		wgObjPlayer player = GameMain.GetPlayer(0);
		float x = player.transform.position.x;
		Input.Set("P1 Horizontal", 1.0f);
		Session.Frames(60);
		Input.Set("P1 Horizontal", 0.0f);
		Assert.True(player.transform.position.x > x + 20.0f);

		Input.Set("Z", 1.0f);
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjPlShotNormal>() != null, 60));
		Input.Set("Z", 0.0f);

		float timer = GameMain.GetGameTimer();
		Session.Press("Start");
		Assert.True(Session.Until(() => Session.Loaded("MainMenu"), 120));
		Session.Frames(60);
		Assert.Equal(timer, GameMain.GetGameTimer(), 1);
		Session.NoErrors();
	}
}
