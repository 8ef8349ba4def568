/*
 * Reaches stage 1 from the title through the real menus in StartStageOne, then checks play there.
 * It covers walking, a shot's life, the pause menu freezing the game timer, and quitting to the
 * title with a confirmation. It also covers the continue screen after the last life: continuing
 * returns to the player select, and ending the game records the score entry.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests
{
	[Fact]
	public void ASinglePlayerGameFromTheTitleReachesStageOneWhereThePlayerWalksShootsAndPauses()
	{
		wgObjPlayer player = StartStageOne();
		float x = player.transform.position.x;
		Input.Set("P1 Horizontal", 1.0f);
		Session.Frames(60);
		Input.Set("P1 Horizontal", 0.0f);
		// Sixty frames of holding right must carry the player more than 20 units.
		Assert.True(player.transform.position.x > x + 20.0f);

		// A shot is spawned by name (ObjGen), steps, moves and is released.
		wgObjPlShotNormal shot = null;
		Input.Set("Z", 1.0f);
		Assert.True(Session.Until(() => (shot = Object.FindObjectOfType<wgObjPlShotNormal>()) != null, 60));
		Input.Set("Z", 0.0f);
		Vector3 from = shot.transform.position;
		Session.Frames(1);
		// One frame later the shot must have moved, and within 120 more frames it must be
		// destroyed.
		Assert.NotEqual(from, shot.transform.position);
		Assert.True(Session.Until(() => shot == null, 120));

		float timer = GameMain.GetGameTimer();
		Session.Press("Start");
		Assert.True(Session.Until(() => Session.Loaded("MainMenu"), 120));
		Session.Frames(60);
		// Precision 1 compares the timer to one decimal place: it must be unchanged during the
		// pause and changed after leaving it.
		Assert.Equal(timer, GameMain.GetGameTimer(), 1);
		Session.Press("Cancel");
		Assert.True(Session.Until(() => !Session.Loaded("MainMenu"), 300));
		Session.Frames(120);
		Assert.NotEqual(timer, GameMain.GetGameTimer(), 1);
		Session.NoErrors();
	}

	[Fact]
	public void QuittingToTheTitleFromThePauseMenuAsksFirst()
	{
		StartStageOne();
		Session.Frames(60);
		Session.Press("Start");
		PauseMenu pause = null;
		// Input is sent only once the pause menu has reached its Operation step.
		Assert.True(Session.Until(() => (pause = Object.FindObjectOfType<PauseMenu>()) != null && pause.m_Step == MenuBase.Step.Operation, 300));
		Session.Frames(10);
		Session.Press("Vertical", -1.0f);
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("Return to the title screen?"), 120));
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("Title"), 600));
		Session.NoErrors();
	}

	[Fact]
	public void LosingTheLastLifeOffersAContinueThatGoesBackToThePlayerSelect()
	{
		wgObjPlayer player = StartStageOne();
		LoseLastLife(player);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("PlayerSelectSingle"), 600));
		Assert.True(GameMain.m_isContinue);
		Assert.False(GameMain.GetPlayerInfo(0).isGameOver);
		Session.NoErrors();
	}

	[Fact]
	public void EndingTheGameAtTheContinueEntersTheScoreAndGoesToTheTitle()
	{
		wgObjPlayer player = StartStageOne();
		GameMain.GetPlayerInfo(0).m_Score = new ScrambleInt(4560);
		LoseLastLife(player);
		// Moves the choice from continuing to ending the game.
		Session.Press("Horizontal", 1.0f);
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("End the game."), 60));
		Session.Frames(15);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("Title"), 900));
		// The entry for a character sits at its ChrIndex value minus one.
		GameMain.ScoreEntry entry = Common.m_SaveData.m_ScoreEntry[(int)GameMain.ChrIndex.Clint - 1];
		Assert.True(entry.m_Registrable);
		Assert.Equal(4560, entry.m_Score);
		Session.NoErrors();
	}

	/// <summary>Title, single player, the first difficulty, Clint: stage 1, once the pad is on and the player has come in.</summary>
	static wgObjPlayer StartStageOne()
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
		// Waits for the pad to be active and the player to be at step 1.
		Assert.True(Session.Until(() => GameMain.ChkPadActive() && GameMain.GetPlayer(0).Step0() == 1, 600));
		return GameMain.GetPlayer(0);
	}

	static void LoseLastLife(wgObjPlayer player)
	{
		// No lives are left, so this hit ends the game.
		GameMain.GetPlayerInfo(0).m_Zanki = new ScrambleInt(0);
		// Damage is dealt only after invincibility ends, and AddDamage must report the hit as
		// taken.
		Assert.True(Session.Until(() => !player.ChkMuteki(), 600));
		Assert.True(player.AddDamage(false));
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("Continue the game."), 900));
		Session.Frames(15);
	}
}
