/*
 * Starts stages 7 and 8 directly at an area through Session.SingleGameAt and plays them with fire
 * held, steering the cursor every frame inside Session.Until. The stage 7 boss must take no damage
 * while either gun lives. The stage 8 clear must lead to the ending scene. A dropped dynamite must
 * be picked up with a shot and thrown to hurt a stage 7 craft. Each boss defeat is detected by its
 * achievement name appearing in Session.Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class Stage78Tests
{
	[Fact]
	public void TheStage7BossHoldsItsBarrierUntilBothGunsFallThenFallsAndTheStageIsCleared()
	{
		wgObjEnSt7Boss boss = StartArea<wgObjEnSt7Boss>("Stage7_1", 1);
		wgObjEnSt7BossGun[] guns = boss.GetComponentsInChildren<wgObjEnSt7BossGun>();
		Assert.Equal(2, guns.Length);
		// This is the HP before the fight; any change while a gun still lives fails the barrier
		// check.
		float hp = boss.m_HP;
		bool barrierHeld = true;
		Input.Set("Z", 1.0f);
		bool cleared = Session.Until(() => {
			// The g && test skips guns already destroyed, since a destroyed Unity object converts
			// to false.
			wgObjEnSt7BossGun gun = guns.FirstOrDefault(g => g && !g.ChkAtb(wgObjCharacter.AtbBit.Dead));
			// Once no live gun is left, gun is null and HP loss no longer counts against the
			// barrier.
			barrierHeld &= gun == null || boss.m_HP == hp;
			Session.Steer(gun ? gun.transform.position : boss.transform.position);
			return Session.Log.Any(line => line.Contains("WGR_BOSS7"));
		}, 3000);
		Session.Release();
		Assert.True(cleared);
		Assert.True(barrierHeld);
		Assert.Equal(2, boss.m_GunDeadCount);
		Assert.True(Session.Until(() => Session.Loaded("CutInStageClear"), 600));
		Session.NoErrors();
	}

	[Fact]
	public void TheStage8BossFallsAndTheLastStageGoesOnToTheEnding()
	{
		wgObjEnSt8Boss boss = StartArea<wgObjEnSt8Boss>("Stage8_1", 0);
		Input.Set("Z", 1.0f);
		bool cleared = Session.Until(() => {
			if (boss)
			{
				// Aims 24 units above the boss's position.
				Session.Steer(boss.transform.position + new Vector3(0, 24, 0));
			}
			return Session.Log.Any(line => line.Contains("WGR_BOSS8"));
		}, 3000);
		Session.Release();
		Assert.True(cleared);
		Assert.True(Session.Until(() => Session.Loaded("CutInEdDemo"), 600));
		Assert.True(GameMain.isStageClear[7]);
		// Resets the clear flag, because static game state carries into later tests.
		GameMain.isStageClear[7] = false;
		Session.NoErrors();
	}

	[Fact]
	public void ThePlayerPicksUpTheDynamiteThatAStage7EnemyDropsAndThrowsItBackAtTheEnemies()
	{
		wgObjEnSt7C enemy = StartArea<wgObjEnSt7C>("Stage7_1", 0);
		wgObjPlayer player = GameMain.GetPlayer(0);
		wgObjCursor cursor = player.m_ObjCurosr;
		// Out to the middle, then fire at it as it comes by until it drops its dynamite (m_Mode 1).
		Assert.True(Session.Until(() => { Input.Set("P1 Horizontal", 1.0f); return player.transform.position.x >= 0.0f; }, 300));
		Input.Set("Z", 1.0f);
		wgObjEnDynamite dynamite = null;
		Assert.True(Session.Until(() => {
			Session.Steer(enemy.transform.position);
			dynamite = Object.FindObjectsOfType<wgObjEnDynamite>().FirstOrDefault(d => d.m_Mode == 1);
			return dynamite != null;
		}, 600));
		Session.Release();
		// It falls to the ground and burns there; the player walks up to it and picks it up with a shot.
		Assert.True(Session.Until(() => dynamite.ChkDynamite() && dynamite.Step0() == 5, 120));
		Assert.True(Session.Until(() => {
			float dx = dynamite.transform.position.x - player.transform.position.x;
			Input.Set("P1 Horizontal", Mathf.Sign(dx));
			return Mathf.Abs(dx) < 8.0f;
		}, 300));
		Session.Release();
		Session.Press("Z");
		// Unity's overloaded == makes a destroyed object equal null, so this shows that the pickup
		// removed the dynamite.
		Assert.True(dynamite == null);
		Assert.True(player.ChkFlag(wgObjPlayer.Flag.Dynamite));
		// Thrown at the craft drifting in behind: it flies for 32 frames and goes off at the cursor.
		wgObjEnSt7D craft = Object.FindObjectOfType<wgObjEnSt7D>();
		Assert.True(Session.Until(() => {
			// The loop stops once the cursor is within 4 of the target on both axes, the same
			// margin at which Steer stops pushing.
			Vector3 target = craft.transform.position + new Vector3(16, 0, 0);
			Session.Steer(target);
			return Mathf.Abs(cursor.transform.position.x - target.x) < 4.0f && Mathf.Abs(cursor.transform.position.y - target.y) < 4.0f;
		}, 120));
		Session.Release();
		float hp = craft.m_HP;
		Session.Press("Z");
		Assert.True(Session.Until(() => Object.FindObjectOfType<wgObjPlShotDynamite>() != null, 30));
		Assert.True(Session.Until(() => craft.m_HP < hp, 120));
		Assert.False(player.ChkFlag(wgObjPlayer.Flag.Dynamite));
		Session.NoErrors();
	}

	/// <summary>A new single-player game started at the stage's area; the enemy once it is there.</summary>
	static T StartArea<T>(string scene, int area) where T : wgObjEnemy
	{
		Session.SingleGameAt(scene, area);
		T enemy = null;
		// The assignment inside the condition keeps the found enemy for the return.
		Assert.True(Session.Until(() => (enemy = Object.FindObjectOfType<T>()) != null, 300));
		return enemy;
	}
}
