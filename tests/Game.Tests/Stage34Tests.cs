using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class Stage34Tests
{
	[Fact]
	public void TheStageThreeBossFightEndsInItsAchievementsAndTheTally()
	{
		// Its last phase drops wgObjEnSt3DShot from above.
		BossFight<wgObjEnSt3Boss>("Stage3_Boss", "WGR_BOSS3", "WGR_STAGE3", boss => Object.FindObjectOfType<wgObjEnSt3DShot>() != null);
	}

	[Fact]
	public void TheStageFourBossFightEndsInItsAchievementsAndTheTally()
	{
		BossFight<wgObjEnSt4Boss>("Stage4_Boss", "WGR_BOSS4", "WGR_STAGE4", boss => boss.ChkAtb(wgObjCharacter.AtbBit.Guard));
	}

	/// <summary>
	/// A new game entering the boss scene as the stage select does; the player walks to the middle
	/// and fires, keeping the cursor on the boss, until the tally loads. The boss is counted down once.
	/// </summary>
	static void BossFight<T>(string scene, string bossAchievement, string stageAchievement, Func<T, bool> phase) where T : wgObjEnemy
	{
		Session.SingleGame(GameMain.ChrIndex.Clint, 0);
		Session.Load(scene);
		Input.Set("P1 Horizontal", 1.0f);
		Session.Frames(143);
		Input.Set("Z", 1.0f);
		T boss = null;
		int bossCount = 1;
		bool seen = false;
		bool cleared = Session.Until(() => {
			boss = boss ?? Object.FindObjectOfType<T>();
			if (boss)
			{
				Session.Steer(boss.transform.position);
				bossCount = Math.Min(bossCount, GameMain._GameMain.m_BossCount);
				seen |= phase(boss);
			}
			return Session.Loaded("CutInStageClear");
		}, 2500);
		Session.Release();
		Assert.True(cleared);
		Assert.True(seen);
		Assert.Equal(0, bossCount);
		Assert.Contains("Log: Steam achievement unlocked: " + bossAchievement, Session.Log);
		Assert.Contains("Log: Steam achievement unlocked: " + stageAchievement, Session.Log);
		Session.NoErrors();
	}
}
