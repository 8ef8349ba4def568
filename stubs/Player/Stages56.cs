// The host's part: the enemies of stages 5 and 6, their templates and scripts, the scene objects that
// they need, and what the generator spawns in each area (plainest working form; no level design).
// Both stages are one scene of several areas: stage 5 rides a train through four timed areas to its
// boss; stage 6 crosses 6_1 and 6_2 (timed), then meets its mid-boss and its boss.
using System.Collections.Generic;
using UnityEngine;

public static class Stages56
{
	// Where the ground enemies stand: on the far ground, within reach of the cursor's start.
	const int Y = -40;
	// The train of stage 5 and the scroll of stage 6's 6_2, which 6_2C hangs on.
	const int ID = 500;

	public static void Prefabs(GameObject holder, List<GameObject> prefabs)
	{
		Stage5(holder, prefabs);
		Train5(holder, prefabs);
		Stage6(holder, prefabs);
		Boss6(holder, prefabs);
	}

	/// <summary>The scene's own objects that the enemies find; the builder activates them with the scene.</summary>
	public static void Objects(string scene)
	{
		if (scene == "Stage6_1")
		{
			// The mist over 6_1 thickens as the timer runs down; it scrolls its three layers.
			wgObjEnSt6Mist mist = SceneKit.Add<wgObjEnSt6Mist>("Mist");
			SceneKit.On<MeshRenderer>(mist);
			StagePrefabs.Blank(mist);
			mist.m_ScrollSpdAX = 1;
			mist.m_ScrollSpdBX = 2;
			mist.m_ScrollSpdCX = 3;
		}
	}

	public static StageCourse.Area[] Areas(string scene)
	{
		if (scene == "Stage5_1")
		{
			// Areas 1-4 of the train (wgObjEnSt5Train's steps), then the boss area, numbered 1-5 as
			// StageSelectDebug starts them; a game starts at 0, whose timer runs out at once.
			return new StageCourse.Area[]
			{
				new StageCourse.Area(false, s => s.Scene(0x01, 0)),
				new StageCourse.Area(false, s => {
					RideTrain(s, 0);
					s.Label("a0").Spawn("ObjEnST5A", 0, 40, 20, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120)
						.Spawn("ObjEnST5G", 0, -240, Y, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score500).Wait(120)
						.Spawn("ObjEnST5D", 0, 100, Y + 20, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200, 3).Wait(240).Jump("a0");
				}),
				new StageCourse.Area(false, s => {
					RideTrain(s, 1);
					s.Label("a1").Spawn("ObjEnST5H", 0, -100, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120)
						.Spawn("ObjEnST5L", 0, 200, Y - 20, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score300).Wait(180).Jump("a1");
				}),
				new StageCourse.Area(false, s => {
					RideTrain(s, 2);
					s.Label("a2").Spawn("ObjEnST5A", 0, 40, 20, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(240).Jump("a2");
				}),
				new StageCourse.Area(false, s => {
					RideTrain(s, 3);
					s.Label("a3").Spawn("ObjEnST5G", 0, -240, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(120)
						.Spawn("ObjEnST5H", 0, 100, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120).Jump("a3");
				}),
				new StageCourse.Area(true, s => {
					RideTrain(s, 4);
					s.Spawn("ObjEnST5Boss", 0, -200, 20, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
				}),
			};
		}
		if (scene == "Stage6_1")
		{
			// 6_1, 6_2 (the stage's later areas), the mid-boss, the boss.
			return new StageCourse.Area[]
			{
				new StageCourse.Area(false, s => {
					s.Label("a0").Spawn("ObjEnST61A", 0, -200, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(120)
						.Spawn("ObjEnST61D", 0, 180, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120)
						.Spawn("ObjEnST61E", 0, 10, 10, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score300).Wait(120)
						.Spawn("ObjEnST61D", 0, -200, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120)
						.Spawn("ObjEnST61E", 0, 80, 40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(120).Jump("a0");
				}),
				new StageCourse.Area(false, s => {
					// The scroll (ID 500) carries the waves of 6_2A; its riders come out on this pass
					// (stage work 0); 6_2B's pair holds them back on its side.
					s.Scene(0x12, 0, 1).Spawn("ObjEnST62Scroll", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.NoScore, 0, 0, 0, 0, ID).Wait(1).Gen(0x0d, 0)
						.Spawn("ObjEnST62B", 0, -20, 100, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000, 0, 0, 0, 0, 60200)
						.Spawn("ObjEnST62B", 0, 20, 100, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000, 0, 0, 0, 0, 60201)
						.Label("a1").Wait(240).Spawn("ObjEnST62C", 0, -40, 40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000).Wait(360).Jump("a1");
				}),
				new StageCourse.Area(true, s => {
					// The mid-boss waits in step 0 until it is set going; its script marks it Boss.
					s.Spawn("ObjEnST62TyuuBoss", 0, 0, -32, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score3000).Wait(1).Gen(0x0d, 4).Gen(8, 1).Scene(0x0a, 1);
				}),
				new StageCourse.Area(true, s => {
					s.Spawn("ObjEnST6Boss", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
				}),
			};
		}
		return null;
	}

	/// <summary>
	/// The train that the area runs on: it comes through from the area before (its step "next"),
	/// or, where the stage starts here, it is spawned and set to the area's first step. Its script
	/// keeps it (and the guns ahead) through the areas' clears.
	/// </summary>
	static void RideTrain(AnmScript s, int area)
	{
		string on = "train" + area;
		if (area > 0)
		{
			s.IfCount(0, ID, 1, on);
		}
		s.Spawn("ObjEnST5Train", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.NoScore, 0, 0, 0, 0, ID).Wait(1).Gen(0x0d, 0).Gen(8, area * 3);
		if (area > 0)
		{
			s.Jump(on + "go").Label(on).Select(ID).Gen(8, area * 3 - 1).Label(on + "go");
		}
	}

	static void Stage5(GameObject holder, List<GameObject> prefabs)
	{
		// 5A dives in to where it is placed and backs away by its own code.
		AnmScript s = new AnmScript();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt5A>(holder, prefabs, "ObjEnST5A", s.Build(), 3, new Rect(0, -8, 12, 10));

		// 5G drives in, fires at the ground as it brakes, and backs off the map.
		s = new AnmScript();
		s.Anm(6).Wait(20).If(9, 0, "far").AimShot("ObjEnShotNormal", 3, 2, 0, -16).Label("far").End();
		Leave(s.Anm(7), "back");
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt5G>(holder, prefabs, "ObjEnST5G", s.Build(), 16, new Rect(0, 16, 16, 16));

		// The destroyers: a lead (m_isAniki) brings m_Yobi.x followers ("ObjEnST5E", the same class).
		s = new AnmScript();
		StagePrefabs.Dead(s, 16);
		AnmIntArray de = s.Build();
		StagePrefabs.Enemy<wgObjEnSt5DE>(holder, prefabs, "ObjEnST5D", de, 4, new Rect(0, 8, 14, 10)).m_isAniki = true;
		wgObjEnSt5DE follower = StagePrefabs.Find<wgObjEnSt5DE>(prefabs, "ObjEnST5E");
		follower.m_AnmData = de;
		follower.m_HP = 2;
		follower.m_DefRectArray = new Rect[] { new Rect(0, 8, 12, 8) };

		// 5H hops in place (its animations 4-6 lift it, MsOnGround), then walks to the nearest player.
		s = new AnmScript();
		for (int i = 4; i <= 6; i++)
		{
			s.Anm(i).Atb(1, wgObjCharacter.AtbBit.MsOnGround).Effect(1, 3).Effect(4, -0.2f).Wait(40).End();
		}
		s.Anm(7).Muki(2).Enemy(1, 1).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt5H>(holder, prefabs, "ObjEnST5H", s.Build(), 3, new Rect(0, 20, 10, 20));

		// 5L leaps in from beyond the screen's edge, walks, leaps up to a ledge and walks off.
		s = new AnmScript();
		s.Anm(5).Effect(0, -1).Effect(1, 3).Effect(4, -0.15f).End();
		s.Anm(6).Effect(0, -1).End();
		s.Anm(7).Effect(1, 5).End();
		Leave(s.Anm(8), "off");
		StagePrefabs.Dead(s, 16, true);
		StagePrefabs.Enemy<wgObjEnSt5L>(holder, prefabs, "ObjEnST5L", s.Build(), 3, new Rect(0, 20, 10, 20));

		// The boss: its speed and braking from the script (0x100); it shoots behind it (8), rises
		// (10), drops (11) and runs across with its dynamite (12, until 14); falling, it bounces (20).
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Effect(0, 3).Effect(3, 0.04f).End();
		s.Anm(8).Wait(20).AimShot("ObjEnShotNormal", 1, 3, 0, -24).Wait(40).End();
		s.Anm(10).Effect(1, 3).End();
		s.Anm(11).Effect(4, -0.15f).End();
		s.Anm(12).Muki(1).Effect(0, 2.5f).Rect(2, 0, 0, 12, 20).Atb(1, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(14).Atb(0, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(20).Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Wait(90).End();
		StagePrefabs.Enemy<wgObjEnSt5Boss>(holder, prefabs, "ObjEnST5Boss", s.Build(), 24, new Rect(0, -8, 28, 36));
	}

	/// <summary>
	/// The train: its background (m_BG, shaken with the ground), and a car for each area, placed where
	/// the train stops in that area (wgObjEnSt5Train's ScroolX): each car bobs (wgObjEnSt5TrainSub)
	/// and holds the SFCBG that its guns damage when they fall. A gun of area k (1-5) lives while the
	/// area index is below its m_Aria (k+1); area 3's guns hold ID 531, which the train waits on.
	/// </summary>
	static void Train5(GameObject holder, List<GameObject> prefabs)
	{
		AnmScript s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Clear).End();
		wgObjEnSt5Train train = StagePrefabs.Enemy<wgObjEnSt5Train>(holder, prefabs, "ObjEnST5Train", s.Build(), 1);
		train.m_BG = StagePrefabs.Template(typeof(wgObjEffect), "BG", train.gameObject);

		// A gun fires down at the ground while a player or cursor is near it on the screen; the
		// train's own guns go on to their attack step (6, then 7 below half HP), the boss's keep
		// the step that their mode plays.
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Clear).End();
		s.Anm(4).Wait(60).Obj(0, 6).End();
		Fire(s.Anm(6), "atk", 90);
		Fire(s.Anm(7), "atk2", 60);
		StagePrefabs.Dead(s, 16);
		AnmIntArray gun = s.Build();
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Clear).End();
		for (int i = 4; i <= 6; i++)
		{
			Fire(s.Anm(i), "fire" + i, 90);
		}
		StagePrefabs.Dead(s, 16);
		AnmIntArray bossGun = s.Build();

		int[] carX = { 0, -40, 360, 760 };
		wgObjEnSt5TrainGun.GunMode[] modes = { wgObjEnSt5TrainGun.GunMode.ST5Jx1, wgObjEnSt5TrainGun.GunMode.ST5I,
			wgObjEnSt5TrainGun.GunMode.ST5I, wgObjEnSt5TrainGun.GunMode.ST5Jx1 };
		for (int i = 0; i < carX.Length; i++)
		{
			Gun(Car(train.m_BG, carX[i], 128, 128), modes[i], i + 2, 0, gun).m_ID = i == 2 ? 531 : 0;
		}
		// The boss's car: the big gun's fall damages 512 by 256 of it.
		wgObjEnSt5TrainSub boss = Car(train.m_BG, 1120, 512, 256);
		Gun(boss, wgObjEnSt5TrainGun.GunMode.ST5Bossx1, 6, -60, bossGun);
		Gun(boss, wgObjEnSt5TrainGun.GunMode.ST5Bossx2, 6, 60, bossGun);
		Gun(boss, wgObjEnSt5TrainGun.GunMode.ST5Boss, 6, 0, bossGun).m_HP = 16;
	}

	static void Stage6(GameObject holder, List<GameObject> prefabs)
	{
		// 6_1A: a body walking with six parts (their animations are the body's step plus 8 per
		// part); it turns back toward the centre now and then (6) and leaves the map.
		AnmScript s = new AnmScript();
		s.Anm(4).Muki(1).Enemy(1, 0.5f).Wait(60).Obj(0, 5).End();
		s.Anm(5).Enemy(1, 0.5f).Label("w").Wait(1).Cmd(0x310, 18).To("out").To("on").Label("on").Loop(60, "w").End()
			.Label("out").Obj(4).End();
		s.Anm(6).Enemy(1, 0).Wait(30).Obj(0, 5).End();
		StagePrefabs.Dead(s, 16);
		wgObjEnSt6_1A a = StagePrefabs.Enemy<wgObjEnSt6_1A>(holder, prefabs, "ObjEnST61A", s.Build(), 12, new Rect(0, 20, 24, 20));
		a.m_Sub = new wgObjEnSt6_1ASub[6];
		for (int i = 0; i < a.m_Sub.Length; i++)
		{
			a.m_Sub[i] = (wgObjEnSt6_1ASub)StagePrefabs.Template(typeof(wgObjEnSt6_1ASub), "Sub" + i, a.gameObject);
			a.m_Sub[i].m_SubIndex = i;
			a.m_Sub[i].m_Parent = a;
		}

		// 6_1D walks in, then picks its way (5): toward a far player (6), ahead (7, its Anm3
		// window) or back (8). Dead, it waits out 3 and leaves from 9; dead in Anm3, from 1.
		s = new AnmScript();
		s.Anm(4).Muki(1).Enemy(1, 1).Wait(60).Enemy(1, 0).Obj(0, 5).End();
		s.Anm(6).Muki(2).Enemy(1, 1).Wait(40).Enemy(1, 0).Obj(0, 5).End();
		s.Anm(7).Atb(1, wgObjCharacter.AtbBit.Anm3).Enemy(1, 1.5f).Wait(30).Enemy(1, 0).Atb(0, wgObjCharacter.AtbBit.Anm3).Obj(0, 5).End();
		s.Anm(8).Muki(2).Enemy(1, 1).Wait(30).Enemy(1, 0).Obj(0, 5).End();
		s.Anm(9).Obj(4).End();
		s.Anm(1).Atb(1, StagePrefabs.Gone).Enemy(1, 0).EffOld(50, 72, 0, -16).Wait(16).Obj(4).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt6_1D>(holder, prefabs, "ObjEnST61D", s.Build(), 4, new Rect(0, 20, 10, 20));

		// 6_1E drops in and weaves about its place until its Anm3, then climbs away.
		s = new AnmScript();
		s.Anm(4).Wait(180).Atb(1, wgObjCharacter.AtbBit.Anm3).End();
		StagePrefabs.Dead(s, 16, true);
		StagePrefabs.Enemy<wgObjEnSt6_1E>(holder, prefabs, "ObjEnST61E", s.Build(), 4, new Rect(0, 0, 12, 12));

		// The scroll of 6_2 (ID 500) carries two wave generators; its script lets it go when the
		// area's clear kills it.
		s = new AnmScript();
		s.Anm(0).UntilDead("scroll").Atb(1, StagePrefabs.Gone).Obj(4).End();
		wgObjEnSt6_2Scroll scroll = StagePrefabs.Enemy<wgObjEnSt6_2Scroll>(holder, prefabs, "ObjEnST62Scroll", s.Build(), 1);
		scroll.m_ScrollSpd = 0.5f;
		foreach (wgObjEnSt6_2AGen.Mode mode in new[] { wgObjEnSt6_2AGen.Mode.LUp, wgObjEnSt6_2AGen.Mode.RUp })
		{
			wgObjEnSt6_2AGen gen = (wgObjEnSt6_2AGen)StagePrefabs.Template(typeof(wgObjEnSt6_2AGen), "Gen" + mode, scroll.gameObject);
			gen.m_Mode = mode;
			gen.transform.localPosition = new Vector3(mode == wgObjEnSt6_2AGen.Mode.LUp ? -40 : 40, -420, 0);
		}

		// 6_2A flies up its diagonal (4 from the left, 5 from the right) and bursts when it dies;
		// its rider (wgObjEnSt6_2ASub, shown on the later pass) throws "ObjEnST6_2AShot" on its Anm3.
		s = new AnmScript();
		s.Anm(4).Effect(0, 0.125f).Jump("a");
		s.Anm(5).Effect(0, -0.125f).UntilDead("a").Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Wait(16).Obj(4).End();
		wgObjEnSt6_2A st62a = StagePrefabs.Find<wgObjEnSt6_2A>(prefabs, "ObjEnST62A");
		st62a.m_AnmData = s.Build();
		st62a.m_HP = 2;
		st62a.m_DefRectArray = new Rect[] { new Rect(0, 0, 12, 10) };
		s = new AnmScript();
		s.Anm(4).Wait(60).End();
		s.Anm(5).Wait(10).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(20).End();
		StagePrefabs.Dead(s, 16, true);
		wgObjEnSt6_2ASub rider = (wgObjEnSt6_2ASub)StagePrefabs.Template(typeof(wgObjEnSt6_2ASub), "Rider", st62a.gameObject);
		rider.transform.localPosition = new Vector3(0, 16, 0);
		rider.m_AnmData = s.Build();
		rider.m_HP = 2;
		rider.m_DefRectArray = new Rect[] { new Rect(0, 8, 8, 8) };
		rider.gameObject.SetActive(false);
		st62a.m_Sub = rider.gameObject;
		// The rider's throw arcs down to the ground and bursts there.
		s = new AnmScript();
		s.Anm(4).Atb(1, wgObjCharacter.AtbBit.CommonJumpUp).Effect(1, 1).Effect(4, -0.1f).Wait(1).Atb(3, wgObjCharacter.AtbBit.CommonJumpDown)
			.Rect(2, 0, 8, 10, 8).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(10).Obj(4).End();
		StagePrefabs.Dead(s, 1, true);
		StagePrefabs.Find<wgObjEnSt6_2AShot>(prefabs, "ObjEnST6_2AShot").m_AnmData = s.Build();

		// 6_2B drops (4) and rises (5) in turn; below its m_Dying it shows its damage.
		s = new AnmScript();
		s.Anm(4).Effect(1, -2).End();
		s.Anm(5).Effect(1, 1).Wait(60).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt6_2B>(holder, prefabs, "ObjEnST62B", s.Build(), 16, new Rect(0, 8, 12, 12)).m_Dying = 8;

		// 6_2C swims its curve on the scroll with its followers, which fire down (6/7) on its Anm3.
		s = new AnmScript();
		s.Anm(5).Wait(10).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(20).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt6_2C>(holder, prefabs, "ObjEnST62C", s.Build(), 8, new Rect(0, 0, 10, 10));
		s = new AnmScript();
		s.Anm(6).AimShot("ObjEnShotNormal", 3, 2, 0, 0).Wait(1).End();
		s.Anm(7).AimShot("ObjEnShotNormal", 3, 2, 0, 0).Wait(1).End();
		StagePrefabs.Dead(s, 16);
		wgObjEnSt6_2CSub follower = StagePrefabs.Find<wgObjEnSt6_2CSub>(prefabs, "ObjEnST62CSub");
		follower.m_AnmData = s.Build();
		follower.m_HP = 2;
		follower.m_DefRectArray = new Rect[] { new Rect(0, 0, 8, 8) };

		// The mid-boss: its script (set by the generator) marks it Boss and, once its HP is gone
		// (its own steps go on), makes it Gone and lets it go.
		s = new AnmScript();
		s.Anm(4).Atb(1, wgObjCharacter.AtbBit.Boss).UntilDead("tb").Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Wait(60).Obj(4).End();
		StagePrefabs.Enemy<wgObjEnSt6_2TyuuBoss>(holder, prefabs, "ObjEnST62TyuuBoss", s.Build(), 30, new Rect(0, 0, 24, 24));
	}

	/// <summary>
	/// The boss of stage 6: a swaying body (Boss) under its cover, two heads, two upper arms that
	/// fire lasers and two lower arms that punch, each arm with a trailing part, a hip between
	/// body and arm, a hanging part, and four lights that its intro turns on. The cover and HeadB
	/// shrug off shots until the intro ends, HeadA until HeadB falls, the body until the cover does.
	/// </summary>
	static void Boss6(GameObject holder, List<GameObject> prefabs)
	{
		AnmScript s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Atb(1, wgObjCharacter.AtbBit.Shot).Atb(1, wgObjCharacter.AtbBit.Bomb).End();
		s.Anm(4).Wait(30).Obj(2, 1).Wait(30).Obj(2, 2).Wait(30).End();
		s.Anm(6).Atb(0, wgObjCharacter.AtbBit.Shot).Atb(0, wgObjCharacter.AtbBit.Bomb).End();
		StagePrefabs.Dead(s, 60);
		wgObjEnSt6Boss boss = StagePrefabs.Enemy<wgObjEnSt6Boss>(holder, prefabs, "ObjEnST6Boss", s.Build(), 90, new Rect(0, 0, 24, 24));
		GameObject body = boss.gameObject;
		GameObject[] lights = new GameObject[4];
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i] = new GameObject("Light" + i);
			lights[i].transform.SetParent(body.transform, false);
			lights[i].SetActive(false);
		}
		boss.m_LightTunoL = lights[0];
		boss.m_LightTunoR = lights[1];
		boss.m_LightHead = lights[2];
		boss.m_LightBody = lights[3];

		// Parts that shots can't hurt until the boss lets them (their Shot and Bomb attributes).
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Shot).Atb(1, wgObjCharacter.AtbBit.Bomb).End();
		StagePrefabs.Dead(s, 16);
		AnmIntArray guarded = s.Build();
		boss.m_Cover = Part<wgObjEnSt6BossCover>(body, "Cover", guarded, 20, 0, -12, new Rect(0, 0, 24, 16));
		boss.m_Cover.m_St6Boss = boss;
		boss.m_HeadA = Part<wgObjEnSt6BossHeadA>(body, "HeadA", guarded, 16, 0, 8, new Rect(0, 0, 16, 12));
		boss.m_HeadA.m_St6Boss = boss;
		boss.m_HeadA.m_ParentTransform = body.transform;
		boss.m_HeadA.m_Ofset = new Vector3(0, 8, -1);
		boss.m_HeadA.m_Rad = 8;
		boss.m_HeadA.m_Par = 0.2f;
		// HeadB calls its thunder (5, or 8 once damaged) and goes back to waiting (4, or 7).
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Shot).Atb(1, wgObjCharacter.AtbBit.Bomb).End();
		s.Anm(5).Shot("ObjEnST6BossTunder", 0, 0, 16).Wait(30).Obj(0, 4).End();
		s.Anm(6).Wait(30).Obj(0, 7).End();
		s.Anm(8).Shot("ObjEnST6BossTunder", 0, -16, 16).Shot("ObjEnST6BossTunder", 0, 16, 16).Wait(30).Obj(0, 7).End();
		StagePrefabs.Dead(s, 16);
		boss.m_HeadB = Part<wgObjEnSt6BossHeadB>(body, "HeadB", s.Build(), 30, 0, 12, new Rect(0, 0, 16, 12));
		boss.m_HeadB.m_St6Boss = boss;
		boss.m_HeadA.m_HeadB = boss.m_HeadB;
		wgObjEnSt6BossSub sub = Part<wgObjEnSt6BossSub>(body, "Sub", null, 10, 0, -32);
		sub.m_ParentTransform = body.transform;
		sub.m_Ofset = new Vector3(0, -32, 0);
		sub.m_Rad = 8;
		sub.m_Par = 0.1f;

		// Upper arms: the laser (6) drifts in and fires, then (7) the arm goes back to waiting.
		s = new AnmScript();
		s.Anm(6).Status(12, 0).Effect(0, 0.5f).Wait(20).Shot("ObjEnST6BossLaser", 0, 0, 16).Wait(40).Obj(0, 7).End();
		s.Anm(7).Wait(30).Obj(0, 5).End();
		s.Anm(3).Atb(1, StagePrefabs.Gone).Effect(4, -0.3f).End();
		AnmIntArray armU = s.Build();
		// Lower arms: punches A (10, 11), B (15, 16) and the double punch (20, 21-24) strike with
		// their attack rect (AnmSetChk keeps attributes, so each punch clears its own Attack); a
		// double punch's recoil comes from its acceleration.
		s = new AnmScript();
		s.Anm(11).Rect(2, 0, 0, 16, 16).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(40).Atb(0, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(15).Rect(2, 0, 0, 16, 16).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(40).End();
		s.Anm(16).Atb(0, wgObjCharacter.AtbBit.Attack).Wait(30).End();
		s.Anm(21).Rect(2, 0, 0, 16, 16).Atb(1, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(22).Rect(2, 0, 0, 16, 16).Atb(1, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(23).Effect(3, -0.5f).Wait(40).Effect(3, 0).Atb(0, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(24).Effect(3, -0.5f).Wait(40).Effect(3, 0).Atb(0, wgObjCharacter.AtbBit.Attack).End();
		s.Anm(3).Atb(1, StagePrefabs.Gone).Effect(4, -0.3f).End();
		AnmIntArray armD = s.Build();
		boss.m_ArmUL = Arm<wgObjEnSt6BossArmU>(boss, "ArmUL", armU, -90, 50, false);
		boss.m_ArmUR = Arm<wgObjEnSt6BossArmU>(boss, "ArmUR", armU, 90, 50, true);
		boss.m_ArmDL = Arm<wgObjEnSt6BossArmD>(boss, "ArmDL", armD, -100, -30, false);
		boss.m_ArmDR = Arm<wgObjEnSt6BossArmD>(boss, "ArmDR", armD, 100, -30, true);
		wgObjEnSt6BossHip hip = Part<wgObjEnSt6BossHip>(body, "Hip", null, 10, 0, 0);
		hip.m_StartTransform = body.transform;
		hip.m_EndTransform = boss.m_ArmDL;
		hip.m_Par = 0.5f;
		hip.m_Parent = boss;

		// The laser falls, then strikes where it lands; the thunder strikes down from HeadB.
		s = new AnmScript();
		s.Anm(0).Effect(1, -4).Wait(25).Obj(0, 5).End();
		s.Anm(5).Rect(2, 0, 0, 8, 12).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(12).Obj(4).End();
		StagePrefabs.Dead(s, 1, true);
		StagePrefabs.Enemy<wgObjEnSt6BossLaser>(holder, prefabs, "ObjEnST6BossLaser", s.Build(), 1);
		s = new AnmScript();
		s.Anm(4).Rect(2, 0, -60, 6, 60).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(20).Obj(4).End();
		StagePrefabs.Dead(s, 1, true);
		StagePrefabs.Enemy<wgObjEnSt6BossTunder>(holder, prefabs, "ObjEnST6BossTunder", s.Build(), 1);
	}

	/// <summary>A part of the stage 6 boss under its body, at a place of its own.</summary>
	static T Part<T>(GameObject body, string name, AnmIntArray anm, float hp, int x, int y, params Rect[] def) where T : wgObjEnemy
	{
		T part = (T)StagePrefabs.Template(typeof(T), name, body);
		part.transform.localPosition = new Vector3(x, y, 0);
		if (anm)
		{
			part.m_AnmData = anm;
		}
		part.m_HP = hp;
		part.m_DefRectArray = def;
		return part;
	}

	/// <summary>An arm of the stage 6 boss (the right ones mirrored) with its trailing part.</summary>
	static T Arm<T>(wgObjEnSt6Boss boss, string name, AnmIntArray anm, int x, int y, bool right) where T : wgObjEnSt6BossArmBase
	{
		T arm = Part<T>(boss.gameObject, name, anm, 10, x, y);
		arm.m_St6Boss = boss;
		arm.m_Rad = 16;
		arm.m_Par = 0.1f;
		arm.m_DFlagHRev = right;
		arm.m_MFlagHRev = right;
		wgObjEnSt6BossArmSub sub = Part<wgObjEnSt6BossArmSub>(boss.gameObject, name + "Sub", null, 10, x, y);
		sub.m_Parent = arm;
		sub.m_Ofset = new Vector3(16, 0, 0);
		sub.m_LinerPar = 0.5f;
		return arm;
	}

	/// <summary>Every so many frames a shot at the ground below, while the enemy may shoot (0x310 9).</summary>
	static void Fire(AnmScript s, string label, int frames)
	{
		s.Label(label).Wait(frames).If(9, 0, label).AimShot("ObjEnShotNormal", 3, 2, 0, -16).Jump(label);
	}

	static wgObjEnSt5TrainSub Car(wgObjBase bg, int x, int w, int h)
	{
		wgObjEnSt5TrainSub car = (wgObjEnSt5TrainSub)StagePrefabs.Template(typeof(wgObjEnSt5TrainSub), "Car", bg.gameObject);
		car.transform.localPosition = new Vector3(x, 0, 0);
		car.m_TimerOfs = x / 512.0f;
		SFCBG sfc = car.gameObject.AddComponent<SFCBG>();
		sfc.m_IndexTex = new Texture2D(w, h);
		sfc.m_CellW = w / 8;
		sfc.m_CellH = h / 8;
		sfc.m_CellBuf = new SFCBG.Cell[sfc.m_CellW * sfc.m_CellH];
		for (int i = 0; i < sfc.m_CellBuf.Length; i++)
		{
			sfc.m_CellBuf[i] = new SFCBG.Cell();
		}
		sfc.m_PalAnm = new List<SFCBG.PalAnm>();
		return car;
	}

	static wgObjEnSt5TrainGun Gun(wgObjEnSt5TrainSub car, wgObjEnSt5TrainGun.GunMode mode, int aria, int x, AnmIntArray anm)
	{
		wgObjEnSt5TrainGun gun = (wgObjEnSt5TrainGun)StagePrefabs.Template(typeof(wgObjEnSt5TrainGun), "Gun" + mode, car.gameObject);
		gun.transform.localPosition = new Vector3(x, Y, 0);
		gun.m_GunMode = mode;
		gun.m_Aria = aria;
		gun.m_AnmData = anm;
		gun.m_HP = 8;
		gun.m_DefRectArray = new Rect[] { new Rect(0, 20, 12, 20) };
		return gun;
	}

	/// <summary>Checks each frame whether the enemy is off the map (0x310 18), and releases it then.</summary>
	static void Leave(AnmScript s, string label)
	{
		s.Label(label).Wait(1).Cmd(0x310, 18).To(label + "out").To(label).Label(label + "out").Obj(4).End();
	}
}
