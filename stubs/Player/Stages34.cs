// The host's part: the enemies of stages 3 and 4, their templates and scripts, the scene objects that
// they need, and what the generator spawns in each area (plainest working form; no level design).
using System.Collections.Generic;
using UnityEngine;

public static class Stages34
{
	// IDs that the generator counts and selects.
	const int IDSt3D = 31;
	const int IDSt4F = 41;
	const int IDSt4C = 42;

	public static void Prefabs(GameObject holder, List<GameObject> prefabs)
	{
		Stage3(holder, prefabs);
		Stage4(holder, prefabs);
	}

	static void Stage3(GameObject holder, List<GameObject> prefabs)
	{
		// The boss's beam falls from its body (code); on the ground it hits (its step 5), and it is
		// released at the end of that animation or when it is cancelled (step 3).
		AnmScript s = Landing(new AnmScript());
		wgObjEnSt3BossShot beam = StagePrefabs.Find<wgObjEnSt3BossShot>(prefabs, "ObjEnST3BossShot");
		beam.m_AnmData = s.Build();
		beam.m_DefRectArray = new Rect[] { new Rect(0, 0, 6, 6) };
		StagePrefabs.Find<wgObjEnSt3DShot>(prefabs, "ObjEnST3DBossShot").m_AnmData = Landing(new AnmScript()).Build();

		// wgObjEnSt3C's shot: a hop (the common jump of CommonMove) down to the ground, where it hits.
		s = new AnmScript();
		s.Anm(4).Atb(1, wgObjCharacter.AtbBit.CommonJumpUp).Effect(1, 2).Effect(4, -0.125f).Wait(1)
			.Atb(3, wgObjCharacter.AtbBit.CommonJumpDown).Rect(2, 0, 0, 8, 8).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(8).Obj(4).End();
		s.Anm(3).Wait(1).Obj(4).End();
		StagePrefabs.Find<wgObjEnSt3CShot>(prefabs, "ObjEnST3CShot").m_AnmData = s.Build();

		// wgObjEnSt3C walks to the other side, raising Anm3 (a pair of shots) now and then; at half
		// its HP it runs; it is released off the map.
		s = new AnmScript();
		s.Anm(4).Muki(1).Enemy(1, 0.5f).Label("c_walk").Wait(1).Cmd(0x310, 18).To("c_out").To("c_on")
			.Label("c_on").Loop(150, "c_walk").Atb(1, wgObjCharacter.AtbBit.Anm3).Jump("c_walk")
			.Label("c_out").Obj(4).End();
		s.Anm(5).Enemy(1, 1.5f).Label("c_run").Wait(1).Cmd(0x310, 18).To("c_out").To("c_run");
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt3C>(holder, prefabs, "ObjEnSt3C", s.Build(), 4, new Rect(0, 20, 10, 20));

		// wgObjEnSt3D shows up, then by its code hovers (5), warps to the other side (6, the 16
		// frames of its speed) and attacks (7: a shot from above, a slow sink).
		s = new AnmScript();
		s.Anm(4).Wait(30).Obj(0, 5).End();
		s.Anm(5).Wait(60).End();
		s.Anm(6).Wait(16).End();
		s.Anm(7).Muki(2).Effect(0, 0).Effect(1, -0.25f).Shot("ObjEnST3DBossShot", 0, 0, 8).Wait(40).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt3D>(holder, prefabs, "ObjEnSt3D", s.Build(), 3, new Rect(0, 0, 12, 12));

		// The boss: descends (4), moves and fires its beams (5), its body flees (6, 8 the pause), it
		// gathers (7, 9 with Anm2) and drops shots from above (10, resting while Anm3); it falls (13-15).
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Wait(1).End();
		s.Anm(4).Wait(180).End();
		s.Anm(6).Wait(60).End();
		s.Anm(7).Wait(60).End();
		s.Anm(8).Wait(60).End();
		s.Anm(9).Atb(1, wgObjCharacter.AtbBit.Anm2).Wait(16).Atb(0, wgObjCharacter.AtbBit.Anm2).Wait(30).End();
		s.Anm(10).Label("b3_fire").Wait(120).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(60).Atb(0, wgObjCharacter.AtbBit.Anm3).Jump("b3_fire");
		s.Anm(13).Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Wait(60).End();
		wgObjEnSt3Boss boss = StagePrefabs.Enemy<wgObjEnSt3Boss>(holder, prefabs, "ObjEnSt3Boss", s.Build(), 60, new Rect(0, 0, 32, 24));
		Palette(boss, wgObjPaletteAnm.MODE.St3_Boss);

		// Its body takes the animation that the boss sets (1, 2; 3 as it falls) in a step of its own.
		s = new AnmScript();
		s.Anm(1).Obj(0, 5).End();
		s.Anm(2).Obj(0, 6).End();
		s.Anm(3).Atb(1, StagePrefabs.Gone).Obj(0, 3).Wait(30).End();
		boss.m_ObjBody = (wgObjEnemy)StagePrefabs.Template(typeof(wgObjEnemy), "Body", boss.gameObject);
		boss.m_ObjBody.m_AnmData = s.Build();

		// Its tail: two joints that leave the body (0x11 8) and each follow the one before.
		s = new AnmScript();
		s.Anm(0).Obj(8).End();
		StagePrefabs.Dead(s, 16);
		GameObject prev = boss.gameObject;
		for (int i = 0; i < 2; i++)
		{
			wgObjEnSt3BossTail tail = (wgObjEnSt3BossTail)StagePrefabs.Template(typeof(wgObjEnSt3BossTail), "Tail" + i, boss.gameObject);
			tail.m_AnmData = s.Build();
			tail.m_ObjPrev = prev;
			tail.m_ObjBoss = boss;
			tail.m_TailAnm = 4;
			prev = tail.gameObject;
		}
	}

	static void Stage4(GameObject holder, List<GameObject> prefabs)
	{
		// wgObjEnSt4A runs in (5), stops and works its gear (6, 7), comes down (8), goes on past
		// its spare x (9) and fires as it leaves (10); shot, it falls (3) and bursts (2).
		AnmScript s = new AnmScript();
		s.Anm(5).Muki(1).Enemy(1, 1).End();
		s.Anm(6).Enemy(1, 0).Wait(20).Obj(1).End();
		s.Anm(7).Wait(20).Obj(1).End();
		s.Anm(8).Enemy(1, 0.5f).Effect(1, -1).Status(7, 0).End();
		s.Anm(9).Effect(1, 0).Enemy(1, 1.5f).End();
		s.Anm(10).AimShot("ObjEnShotNormal", 1, 2, 0, 0).End();
		s.Anm(2).EffOld(50, 72, 0, -16).Wait(16).End();
		StagePrefabs.Enemy<wgObjEnSt4A>(holder, prefabs, "ObjEnSt4A", s.Build(), 2, new Rect(0, 0, 12, 8));

		// The beans (wgObjEnSt4C) come down to their places (4, or 8 where a player stands), hit
		// there (5, 10) and go back (6, 11; 1 when shot in the player's place).
		s = new AnmScript();
		s.Anm(4).Wait(144).End();
		s.Anm(5).Rect(2, 0, 0, 12, 12).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(30).End();
		s.Anm(6).Wait(96).End();
		s.Anm(8).Wait(64).End();
		s.Anm(9).Wait(60).End();
		s.Anm(10).Rect(2, 0, 0, 12, 12).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(30).End();
		s.Anm(11).Wait(64).End();
		s.Anm(1).Wait(32).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt4C>(holder, prefabs, "ObjEnSt4C", s.Build(), 2, new Rect(0, 8, 10, 10));

		// Their centre (wgObjEnSt4F) waits until the generator moves it on (step 5), then shakes by
		// its code with its palette.
		s = new AnmScript();
		StagePrefabs.Dead(s, 30);
		Palette(StagePrefabs.Enemy<wgObjEnSt4F>(holder, prefabs, "ObjEnSt4F", s.Build(), 8, new Rect(0, 0, 16, 16)), wgObjPaletteAnm.MODE.Nop);

		// The plane (wgObjEnSt4G) shows up, then by its code drifts about its start and fires
		// when a player is near (8).
		s = new AnmScript();
		s.Anm(4).Wait(30).Obj(0, 5).End();
		s.Anm(5).Wait(30).End();
		s.Anm(7).Wait(20).End();
		s.Anm(8).AimShot("ObjEnShotNormal", 1, 2, 0, 0).Wait(30).Obj(0, 5).End();
		s.Anm(9).Wait(30).Obj(0, 5).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt4G>(holder, prefabs, "ObjEnSt4G", s.Build(), 3, new Rect(0, 0, 12, 8));

		// The boss: shows up (4), waits for its palette (5, 6), bobs (7, 8), guards (10) and fires
		// with its head raised and lowered by m_Acc.z (9).
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Wait(1).End();
		s.Anm(4).Wait(60).End();
		s.Anm(6).Wait(30).End();
		s.Anm(7).Wait(60).End();
		s.Anm(8).Wait(60).End();
		s.Anm(9).Effect(5, 1).Wait(16).Effect(5, 0).AimShot("ObjEnShotNormal", 1, 3, -16, 8).AimShot("ObjEnShotNormal", 1, 3, 16, 8, 24)
			.Wait(20).Effect(5, -1).Wait(30).End();
		s.Anm(10).Atb(1, wgObjCharacter.AtbBit.Guard).Wait(60).Atb(0, wgObjCharacter.AtbBit.Guard).End();
		StagePrefabs.Dead(s, 60);
		wgObjEnSt4Boss boss = StagePrefabs.Enemy<wgObjEnSt4Boss>(holder, prefabs, "ObjEnSt4Boss", s.Build(), 200, new Rect(0, 0, 32, 24));
		Palette(boss, wgObjPaletteAnm.MODE.St4_Boss);
		boss.m_ObjHead = StagePrefabs.Part<wgObjEnemy>(boss, "Head", 0, 0, StagePrefabs.Dead(new AnmScript(), 16));

		// The legs face the middle, stay down (4), stamp (7), slide (8) and stay up (5) in turn.
		s = new AnmScript();
		s.Anm(0).Muki(1).End();
		s.Anm(4).Wait(120).Obj(0, 7).End();
		s.Anm(7).Rect(2, 0, 8, 16, 8).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(30).Obj(0, 8).End();
		s.Anm(8).Wait(60).Obj(0, 5).End();
		s.Anm(5).Wait(60).Obj(0, 4).End();
		StagePrefabs.Dead(s, 16);
		wgObjEnSt4BossAshi[] legs = { StagePrefabs.Part<wgObjEnSt4BossAshi>(boss, "AshiL", -64, -128, s), StagePrefabs.Part<wgObjEnSt4BossAshi>(boss, "AshiR", 64, -128, s) };
		legs[0].m_ObjBoss = boss;
		legs[1].m_ObjBoss = boss;
		boss.m_ObjAshiL = legs[0];
		boss.m_ObjAshiR = legs[1];

		// The hands on its arms can be shot off: they leave the body (their GoDead) and burst.
		s = new AnmScript();
		s.Anm(3).Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, 0).Wait(16).Obj(4).End();
		wgObjEnSt4E[] hands = { StagePrefabs.Part<wgObjEnSt4E>(boss, "HandL", -40, 0, s), StagePrefabs.Part<wgObjEnSt4E>(boss, "HandR", 40, 0, s) };
		foreach (wgObjEnSt4E hand in hands)
		{
			hand.m_HP = 8;
			hand.m_DefRectArray = new Rect[] { new Rect(0, 0, 10, 10) };
		}
		boss.m_ObjHandL = hands[0];
		boss.m_ObjHandR = hands[1];
	}

	/// <summary>A shot's landing (5): it hits, then is released; cancelled or cleared (3), it goes.</summary>
	static AnmScript Landing(AnmScript s)
	{
		s.Anm(5).Rect(2, 0, 0, 10, 8).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(8).Obj(4).End();
		return s.Anm(3).Wait(1).Obj(4).End();
	}

	/// <summary>The palette animation on the enemy's object, with the textures that it copies between.</summary>
	static void Palette(wgObjEnemy enemy, wgObjPaletteAnm.MODE mode)
	{
		wgObjPaletteAnm palette = enemy.gameObject.AddComponent<wgObjPaletteAnm>();
		palette.m_Mode = mode;
		palette.m_SorceTex = new Texture2D(256, 2);
		palette.m_TargetTex = new RenderTexture(256, 2, 0);
		palette.m_WhiteTex = new Texture2D(1, 1);
	}

	/// <summary>The scene's own objects that the enemies find; the builder activates them with the scene.</summary>
	public static void Objects(string scene)
	{
	}

	public static StageCourse.Area[] Areas(string scene)
	{
		if (scene == "Stage3_Boss")
		{
			return new StageCourse.Area[] { new StageCourse.Area(true, s => {
				s.Spawn("ObjEnSt3Boss", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
			}) };
		}
		if (scene == "Stage4_Boss")
		{
			return new StageCourse.Area[] { new StageCourse.Area(true, s => {
				s.Spawn("ObjEnSt4Boss", 0, 0, 20, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
			}) };
		}
		if (scene.StartsWith("Stage3"))
		{
			// A floating one at a time, and a walker from each side in turn.
			return new StageCourse.Area[] { new StageCourse.Area(false, s => {
				s.Label("st3").IfCount(0, IDSt3D, 1, "st3_c").Spawn("ObjEnSt3D", 0, 0, 40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300, 0, 0, 0, 0, IDSt3D)
					.Label("st3_c").Spawn("ObjEnSt3C", 0, 190, -40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200).Wait(150)
					.Spawn("ObjEnSt3C", 0, -190, -40, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score200).Wait(150).Jump("st3");
			}) };
		}
		// Stage 4: a wgObjEnSt4A from each side, a plane, the three beans and their centre, which
		// the generator starts once the beans are gone; then more wgObjEnSt4A.
		return new StageCourse.Area[] { new StageCourse.Area(false, s => {
			Runners(s).Spawn("ObjEnSt4G", 0, 30, 10, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300)
				.Spawn("ObjEnSt4F", 0, 0, 60, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000, 0, 0, 0, 0, IDSt4F);
			for (int i = 0; i < 3; i++)
			{
				s.Spawn("ObjEnSt4C", 0, 0, 100, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200, i, 0, 0, 0, IDSt4C);
			}
			s.Label("st4_c").Wait(1).IfCount(1, IDSt4C, 0, "st4_f").Jump("st4_c")
				.Label("st4_f").IfCount(1, IDSt4F, 0, "st4_a").Select(IDSt4F).Gen(8, 5)
				.Label("st4_a");
			Runners(s).Jump("st4_a");
		}) };
	}

	/// <summary>A wgObjEnSt4A from the left, then one from the right, two seconds apart; each fires 30 before the middle.</summary>
	static AnmScript Runners(AnmScript s)
	{
		return s.Spawn("ObjEnSt4A", 0, -220, 60, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200, -30).Wait(120)
			.Spawn("ObjEnSt4A", 0, 220, 60, 0, ItemType.Bonus500, wgObjEnemy.ScoreType.Score200, 30).Wait(120);
	}
}
