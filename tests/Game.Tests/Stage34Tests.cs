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
		BossFight("Stage3_Boss", "WGR_BOSS3", "WGR_STAGE3", true, () => Object.FindObjectOfType<wgObjEnSt3DShot>() != null);
	}

	[Fact]
	public void TheStageFourBossFightEndsInItsAchievementsAndTheTally()
	{
		wgObjEnSt4Boss boss = null;
		BossFight("Stage4_Boss", "WGR_BOSS4", "WGR_STAGE4", false, () => (boss = boss ?? Object.FindObjectOfType<wgObjEnSt4Boss>()) != null && boss.ChkAtb(wgObjCharacter.AtbBit.Guard));
	}

	/// <summary>
	/// A new game entering the boss scene as the stage select does; the player walks to the middle
	/// and fires (at the stage 3 boss high up) until the tally loads. The boss is counted down once.
	/// </summary>
	static void BossFight(string scene, string bossAchievement, string stageAchievement, bool aimUp, Func<bool> phase)
	{
		Session.SingleGame(GameMain.ChrIndex.Clint, 0);
		// The only player, as the single player select leaves it.
		for (int i = 1; i < 4; i++)
		{
			GameMain.GetPlayerInfo(i).m_ChrIndex = GameMain.ChrIndex.Non;
		}
		Session.Load(scene);
		Input.Set("P1 Horizontal", 1.0f);
		Session.Frames(143);
		Input.Set("Z", 1.0f);
		Input.Set("P1 Horizontal", -1.0f);
		Session.Frames(31);
		Input.Set("P1 Horizontal", 0.0f);
		if (aimUp)
		{
			Session.Press("P1 Vertical", 1.0f, 16);
		}
		int bossCount = 1;
		bool seen = false;
		bool cleared = Session.Until(() => {
			bossCount = GameMain._GameMain ? Math.Min(bossCount, GameMain._GameMain.m_BossCount) : bossCount;
			seen |= phase();
			return Session.Loaded("CutInStageClear");
		}, 2500);
		Input.Set("Z", 0.0f);
		Assert.True(cleared);
		Assert.True(seen);
		Assert.Equal(0, bossCount);
		Assert.Contains("Log: Steam achievement unlocked: " + bossAchievement, Session.Log);
		Assert.Contains("Log: Steam achievement unlocked: " + stageAchievement, Session.Log);
		Session.NoErrors();
	}
}
