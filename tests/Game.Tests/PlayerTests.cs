/*
 * Plays the start of Stage1_1 and checks the player's weapons and pickups: a dropped shotgun and
 * its HUD, the bomb, the lasso, Bullet's item count and late bill pickups. Gunman waits for a
 * plain enemy near the centre, for the tests that need a target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
	[Fact]
	public void AShotGunmanDropsAGunThatTheHudShowsAndThatFiresItsOwnShot()
	{
		Session.SingleGameAt("Stage1_1", 0);
		BarPlayer bar = GameMain.GetBarBase().GetBarPlayer(0);
		Input.Set("Z", 1.0f);
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjItem>() != null, 600));
		Assert.True(Session.Until(() => GameMain.GetPlayerInfo(0).m_GunType == wgObjPlayer.GunType.SGun, 300));
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjPlShotSGun>() != null, 60));
		Input.Set("Z", 0.0f);
		// One frame after releasing Z lets the HUD catch up before its sprites are read.
		Session.Frames(1);
		// The gun window's sprite is 39 plus the window type.
		Assert.Equal(40 + (int)BarPlayer.WindowType.SGun - 1, bar.m_GunWindow.m_SpriteNum);
		// The tens digit of the bullet count uses sprites from 10: for example, 37 bullets give 10
		// + 3 = 13.
		Assert.Equal(10 + GameMain.GetPlayerInfo(0).m_Bullet / 10, bar.m_Bullet10.m_SpriteNum);
		Session.NoErrors();
	}

	[Fact]
	public void ABombSetsOffTheBomberThatKillsAnEnemy()
	{
		Session.SingleGameAt("Stage1_1", 0);
		wgObjEnemy gunman = Gunman(60);
		Session.Press("C");
		// The bomb is counted down on the press itself, before the bomber appears.
		Assert.Equal(2, GameMain.GetPlayerInfo(0).m_Bomb);
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjPlShotBomber>() != null, 60));
		Assert.True(Session.Until(() => gunman.ChkAtb(wgObjCharacter.AtbBit.Dead), 120));
		Session.NoErrors();
	}

	[Fact]
	public void FourQuickShotsThrowTheLassoThatStunsAnEnemy()
	{
		Session.SingleGameAt("Stage1_1", 0);
		wgObjEnemy gunman = Gunman(20);
		// Four separate presses rather than Z held.
		for (int i = 0; i < 4; i++)
		{
			Session.Press("Z", 1.0f, 1);
		}
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjPlShotLasso>() != null, 60));
		Assert.True(Session.Until(() => gunman.m_Shibire > 0, 60));
		Session.NoErrors();
	}

	[Fact]
	public void AnItemThatBulletsCursorFollowsIsCountedOnceForTheTally()
	{
		Session.SingleGameAt("Stage1_1", 0, GameMain.ChrIndex.Bullet);
		int count = GameMain.m_StageItemBonus;
		HashSet<wgObjItem> taken = new HashSet<wgObjItem>();
		Input.Set("Z", 1.0f);
		// The condition always returns false, so the loop runs the full 1200 frames. Each frame it
		// gathers the items in step 3, and the set keeps an item seen over many frames only once.
		Session.Until(() => {
			taken.UnionWith(Object.FindObjectsOfType<wgObjItem>().Where(item => item.Step0() == 3));
			return false;
		}, 1200);
		Input.Set("Z", 0.0f);
		Assert.NotEmpty(taken);
		// The tally must grow by exactly one per distinct item.
		Assert.Equal(taken.Count, GameMain.m_StageItemBonus - count);
		Session.NoErrors();
	}

	[Fact]
	public void BillsTakenLateInTheirLivesStillScoreWhenTheyReachTheHud()
	{
		Session.SingleGameAt("Stage1_1", 0);
		wgObjPlayer player = GameMain.GetPlayer(0);
		// Dying bills, as a money bag drops them: their 100 to 149 frames run from the drop.
		List<wgObjItemBill> bills = Enumerable.Range(0, 20).Select(i => player.ObjGen("ObjItemBill", new Vector3(i * 8 - 80, 150, 0)).GetComponent<wgObjItemBill>()).ToList();
		bills.ForEach(bill => bill.isDead = true);
		Session.Frames(130);
		// Only the bills still present after 130 frames, late in their lives, are shot.
		List<wgObjItemBill> left = bills.Where(bill => bill != null).ToList();
		Assert.NotEmpty(left);
		int score = (int)GameMain.GetPlayerInfo(0).m_Score;
		left.ForEach(bill => bill.SetDamage(player, 1, wgObjCharacter.AtbBit.Shot));
		Session.Frames(30);
		// Each late bill must add 1000 once it reaches the HUD within 30 frames: for example, 5
		// bills left would add 5000.
		Assert.Equal(score + 1000 * left.Count, (int)GameMain.GetPlayerInfo(0).m_Score);
		Session.NoErrors();
	}

	/// <summary>The first gunman that comes within the distance of the middle, where the cursor starts.</summary>
	static wgObjEnemy Gunman(float distance)
	{
		wgObjEnemy gunman = null;
		// Only enemies of exactly wgObjEnemy count, not subclasses. The lambda stores the match so
		// it can be returned after Until.
		Assert.True(Session.Until(() => (gunman = Object.FindObjectsOfType<wgObjEnemy>().FirstOrDefault(enemy => enemy.GetType() == typeof(wgObjEnemy)
			&& Mathf.Abs(enemy.transform.position.x) < distance)) != null, 600));
		return gunman;
	}
}
