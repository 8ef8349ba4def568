// The host's part: the enemies of stages 7 and 8, their templates and scripts, the scene objects that
// they need, and what the generator spawns in each area (plainest working form; no level design).
// Stage 7 also holds what is thrown back: an enemy's dynamite and the player's throw of it.
using System.Collections.Generic;
using UnityEngine;

public static class Stages78
{
	// Where the stage 7 enemies pass: the height of a cursor moved up a little from its start.
	const int Y = 40;
	// The scroll layer that wgObjEnSt7ShipC7Agen hangs its wgObjEnSt7A on, and the cliff that the
	// generator steps.
	const int ScrollID = 900;
	const int NapGakeID = 700;

	public static void Prefabs(GameObject holder, List<GameObject> prefabs)
	{
		Stage7(holder, prefabs);
		Boss7(holder, prefabs);
		Stage8(holder, prefabs);
		Dynamite(prefabs);
	}

	static void Stage7(GameObject holder, List<GameObject> prefabs)
	{
		// wgObjEnSt7A follows its curve by its own code; its death (step 3 is StepCommon) ends in a release.
		AnmScript s = new AnmScript();
		StagePrefabs.Dead(s, 16, true);
		wgObjEnSt7A a = StagePrefabs.Find<wgObjEnSt7A>(prefabs, "ObjEnST7A");
		a.m_AnmData = s.Build();
		a.m_HP = 3;
		a.m_DefRectArray = new Rect[] { new Rect(0, 0, 12, 12) };

		// The bag drifts right at its speed (the boost fades by m_Acc.x) and fires on Anm3; hit
		// often enough it speeds up (5). Its balloons (wgObjEnSt7BSub) carry it and pop one by one.
		s = new AnmScript();
		s.Anm(0).Effect(0, 0.25f).Effect(3, 0.95f).Wait(1).End();
		s.Anm(4).Label("drop").Wait(90).Atb(1, wgObjCharacter.AtbBit.Anm3).Jump("drop");
		s.Anm(5).Wait(40).End();
		StagePrefabs.Dead(s, 16);
		wgObjEnSt7B b = StagePrefabs.Enemy<wgObjEnSt7B>(holder, prefabs, "ObjEnST7B", s.Build(), 12, new Rect(0, 0, 12, 10));
		wgObjEnSt7BSub balloons = (wgObjEnSt7BSub)StagePrefabs.Template(typeof(wgObjEnSt7BSub), "Balloons", b.gameObject);
		balloons.transform.localPosition = new Vector3(0, 20, 0);
		balloons.m_ParentEnemy = b;
		balloons.m_DefRectArray = new Rect[] { new Rect(0, 0, 16, 16) };
		s = new AnmScript();
		s.Anm(3).EffOld(50, 72, 0, 0).Wait(1).End();
		balloons.m_AnmData = s.Build();
		SFCGSpriteRenderer[] sprites = SceneKit.Children<SFCGSpriteRenderer>(balloons, "Balloon", balloons.m_Balloon.Length);
		for (int i = 0; i < sprites.Length; i++)
		{
			balloons.m_Balloon[i] = new wgObjEnSt7BSub.Balloon();
			balloons.m_Balloon[i].m_Sprite = sprites[i];
			balloons.m_Balloon[i].m_RotSpd = 1 + i * 0.25f;
			sprites[i].transform.localPosition = wgObjEnSt7BSub.OfsTbl[4][i];
		}

		// Drifts in from the left by its own code; every few hits it drops bills, or dynamite.
		s = new AnmScript();
		StagePrefabs.Dead(s, 16, true);
		StagePrefabs.Enemy<wgObjEnSt7C>(holder, prefabs, "ObjEnST7C", s.Build(), 16, new Rect(0, 0, 16, 10));

		// The craft drifts right with its gun and its bomb (wgObjEnSt7DSub); with both gone it floats away.
		s = new AnmScript();
		s.Anm(0).Enemy(1, 0.5f).Wait(1).End();
		StagePrefabs.Dead(s, 16, true);
		wgObjEnSt7D d = StagePrefabs.Enemy<wgObjEnSt7D>(holder, prefabs, "ObjEnST7D", s.Build(), 12, new Rect(0, 0, 16, 8));
		s = new AnmScript();
		s.Anm(4).Label("fire").Wait(120).AimShot("ObjEnShotNormal", 1, 2, 0, 0, 24).Jump("fire");
		StagePrefabs.Dead(s, 16, true);
		d.m_ChildGun = Sub(d, "Gun", -16, s);
		s = new AnmScript();
		s.Anm(4).Label("drop").Wait(150).Shot("ObjEnDynamite", 0, 0, 8).Jump("drop");
		StagePrefabs.Dead(s, 16, true);
		d.m_ChildMite = Sub(d, "Mite", 16, s);

		// The big ship: in from the left (4), waits m_Yobi.x, sails off right (6); it sinks when
		// it dies. A part of it (wgObjEnSt7Child) goes with it, and its flag waves (wgObjEnSt7ShipEff).
		s = new AnmScript();
		s.Anm(3).Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Effect(4, -0.02f).Wait(90).End();
		wgObjEnSt7ShipA shipA = StagePrefabs.Enemy<wgObjEnSt7ShipA>(holder, prefabs, "ObjEnST7ShipA", s.Build(), 24, new Rect(0, 0, 40, 12));
		wgObjEnSt7Child part = (wgObjEnSt7Child)StagePrefabs.Template(typeof(wgObjEnSt7Child), "Part", shipA.gameObject);
		part.transform.localPosition = new Vector3(0, 16, 0);
		part.m_ParentEnemy = shipA;
		s = new AnmScript();
		StagePrefabs.Dead(s, 1, true);
		part.m_AnmData = s.Build();
		Flag(shipA, wgObjEnSt7ShipEff.AnmType.Hata);

		// The gun ship comes down (4, 5), settles (6) and patrols; at each turn (7, 8) its guns
		// fire and it drops a wgObjEnSt7ShipC7Agen, which hangs a wgObjEnSt7A (curve 1) on the
		// scroll layer. It sinks when it dies, its palette flashing.
		s = new AnmScript();
		s.Anm(4).Wait(60).Obj(0, 5).End();
		s.Anm(5).Wait(120).Obj(0, 6).End();
		s.Anm(6).Wait(240).End();
		for (int anm = 7; anm <= 8; anm++)
		{
			s.Anm(anm).Spawn("ObjEnST7ShipC7Agen", 2, 0, -16, 0, ItemType.Nop, wgObjEnemy.ScoreType.NoScore, 0, 0, 0, 1).Wait(1).End();
		}
		StagePrefabs.Dead(s, 120, true);
		wgObjEnSt7ShipC shipC = StagePrefabs.Enemy<wgObjEnSt7ShipC>(holder, prefabs, "ObjEnST7ShipC", s.Build(), 24, new Rect(0, 0, 40, 12));
		Palette(shipC);
		s = new AnmScript();
		for (int anm = 7; anm <= 11; anm++)
		{
			s.Anm(anm).AimShot("ObjEnShotNormal", 1, 2, 0, 0, 24).Wait(20).End();
		}
		shipC.m_ObjGun = new wgObjEnSt7ShipCGun[2];
		for (int i = 0; i < shipC.m_ObjGun.Length; i++)
		{
			wgObjEnSt7ShipCGun gun = (wgObjEnSt7ShipCGun)StagePrefabs.Template(typeof(wgObjEnSt7ShipCGun), "Gun" + i, shipC.gameObject);
			gun.transform.localPosition = new Vector3(i == 0 ? -24 : 24, -16, 0);
			gun.m_St7ShipC = shipC;
			gun.m_AnmData = s.Build();
			shipC.m_ObjGun[i] = gun;
		}
		Flag(shipC, wgObjEnSt7ShipEff.AnmType.Yoko);

		// It hops out and falls for its animation's time, then hangs its wgObjEnSt7A.
		s = new AnmScript();
		s.Anm(1).Effect(1, 2).Effect(4, -0.1f).Wait(40).End();
		StagePrefabs.Enemy<wgObjEnSt7ShipC7Agen>(holder, prefabs, "ObjEnST7ShipC7Agen", s.Build(), 1);
	}

	/// <summary>
	/// The stage 7 boss: it rises (4) and picks its attacks (5, 6 without the barrier): its gatling
	/// (10), a dash (11), minions (12-15) and their attack (16). Its guns hurt when hit, its balls
	/// only shrink in; the barrier holds until both guns fall (7, then 8), and it sinks when it dies.
	/// </summary>
	static void Boss7(GameObject holder, List<GameObject> prefabs)
	{
		AnmScript s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Wait(1).End();
		s.Anm(4).Wait(30).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(90).Obj(0, 5).End();
		s.Anm(5).Wait(60).End();
		s.Anm(6).Wait(60).End();
		s.Anm(7).Wait(60).End();
		s.Anm(8).Wait(60).End();
		s.Anm(10).Wait(120).End();
		s.Anm(11).Wait(20).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(100).End();
		for (int anm = 12; anm <= 15; anm++)
		{
			int side = anm % 2 == 0 ? -1 : 1;
			s.Anm(anm).Spawn("ObjEnST7BossZako", 2, 32 * side, 16, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score100, 45 * side)
				.Spawn("ObjEnST7BossZako", 2, 0, 16, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score100, 0)
				.Spawn("ObjEnST7BossZako", 2, -32 * side, 16, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score100, -45 * side).Wait(30).End();
		}
		s.Anm(16).Wait(60).End();
		s.Anm(3).Atb(1, StagePrefabs.Gone).EffOld(50, 72, 0, -16).Effect(1, 0).Effect(4, -0.05f).Wait(150).Obj(4).End();
		wgObjEnSt7Boss boss = StagePrefabs.Enemy<wgObjEnSt7Boss>(holder, prefabs, "ObjEnST7Boss", s.Build(), 40, new Rect(0, 0, 32, 20));

		s = new AnmScript();
		s.Anm(4).Label("fire").Wait(90).AimShot("ObjEnShotNormal", 1, 2, 0, 0, 24).Jump("fire");
		StagePrefabs.Dead(s, 16);
		for (int i = 0; i < 2; i++)
		{
			wgObjEnSt7BossGun gun = StagePrefabs.Part<wgObjEnSt7BossGun>(boss, "Gun" + i, i == 0 ? -40 : 40, -16, s);
			gun.m_St7Boss = boss;
			gun.m_Idx = i;
			gun.m_HP = 16;
			gun.m_DefRectArray = new Rect[] { new Rect(0, 0, 16, 12) };
		}

		// Balls, shot, shrink in and fire (5), come back out (6) and burst (1-3) when the barrier goes.
		s = new AnmScript();
		s.Anm(5).Label("fire").Wait(60).AimShot("ObjEnShotNormal", 1, 2, 0, 0, 24).Jump("fire");
		for (int anm = 1; anm <= 3; anm++)
		{
			s.Anm(anm).EffOld(50, 72, 0, 0).Wait(8 * anm).Obj(4).End();
		}
		for (int i = 0; i < 3; i++)
		{
			wgObjEnSt7BossBall ball = StagePrefabs.Part<wgObjEnSt7BossBall>(boss, "Ball" + i, 0, 0, s);
			ball.m_St7Boss = boss;
			ball.m_Idx = i;
			ball.m_DefRectArray = new Rect[] { new Rect(0, 0, 8, 8) };
		}

		// The gatling fires while the boss says so (5), then folds (6) back to its wait (4).
		s = new AnmScript();
		s.Anm(5).Label("fire").Wait(10).AimShot("ObjEnShotNormal", 1, 3, 0, 8, 32).Jump("fire");
		s.Anm(6).Wait(20).Obj(0, 4).End();
		StagePrefabs.Part<wgObjEnSt7BossGatling>(boss, "Gatling", 0, -24, s).m_St7Boss = boss;

		// A minion comes in along its angle (4), hovers (5) and, on the boss's call, lunges down firing (6).
		s = new AnmScript();
		s.Anm(4).Wait(40).End();
		s.Anm(5).Wait(30).End();
		s.Anm(6).Effect(1, -6).AimShot("ObjEnShotNormal", 1, 2, 0, 0, 24).Wait(30).End();
		StagePrefabs.Dead(s, 16);
		StagePrefabs.Enemy<wgObjEnSt7BossZako>(holder, prefabs, "ObjEnST7BossZako", s.Build(), 2, new Rect(0, 0, 10, 10));
	}

	static void Stage8(GameObject holder, List<GameObject> prefabs)
	{
		// Walks in (4), flashes on Anm3 (5) and fires its ring of 36 at the player, then again.
		AnmScript s = new AnmScript();
		s.Anm(4).Muki(1).Enemy(1, 0.5f).Wait(120).Enemy(1, 0).Obj(0, 5).End();
		s.Anm(5).Wait(60).Atb(1, wgObjCharacter.AtbBit.Anm3).Wait(30).Atb(0, wgObjCharacter.AtbBit.Anm3).Wait(150).End();
		StagePrefabs.Dead(s, 16);
		Palette(StagePrefabs.Enemy<wgObjEnSt8D>(holder, prefabs, "ObjEnST8D", s.Build(), 12, new Rect(0, 20, 12, 20)));

		// The boss stands (4), runs to and fro (6), throws its shots up (7), runs faster (10), and again.
		s = new AnmScript();
		s.Anm(0).Atb(1, wgObjCharacter.AtbBit.Boss).Wait(1).End();
		s.Anm(4).Muki(2).Wait(60).Obj(0, 6).End();
		s.Anm(6).Effect(0, 1.5f).Wait(180).Obj(0, 7).End();
		s.Anm(7).Effect(0, 0).Wait(20).Shot("ObjEnST8BossShot", 0, -48, -40).Shot("ObjEnST8BossShot", 0, 48, -40).Wait(60).Obj(0, 10).End();
		s.Anm(10).Effect(0, 2.5f).Wait(120).Obj(0, 4).End();
		StagePrefabs.Dead(s, 60);
		StagePrefabs.Enemy<wgObjEnSt8Boss>(holder, prefabs, "ObjEnST8Boss", s.Build(), 30, new Rect(0, 24, 20, 28));

		// Its shot rises off the screen (4), falls (5) and bursts on the ground (6).
		s = new AnmScript();
		s.Anm(4).Effect(1, 6).Wait(1).End();
		s.Anm(5).Effect(1, -6).Wait(1).End();
		s.Anm(6).Rect(2, 0, 8, 12, 8).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(16).Obj(4).End();
		s.Anm(3).Wait(1).Obj(4).End();
		StagePrefabs.Enemy<wgObjEnSt8BossShot>(holder, prefabs, "ObjEnST8BossShot", s.Build(), 1);
	}

	/// <summary>
	/// An enemy's dynamite burns on the ground (5), then blasts (6); the player's thrown one flies
	/// for the 32 frames its code counts (1) and goes off where it lands (2).
	/// </summary>
	static void Dynamite(List<GameObject> prefabs)
	{
		AnmScript s = new AnmScript();
		s.Anm(5).Wait(240).End();
		s.Anm(6).Rect(2, 0, 16, 24, 16).Atb(1, wgObjCharacter.AtbBit.Attack).Wait(16).End();
		StagePrefabs.Find<wgObjEnDynamite>(prefabs, "ObjEnDynamite").m_AnmData = s.Build();
		s = new AnmScript();
		s.Anm(1).Wait(32).End();
		s.Anm(2).Wait(32).End();
		StagePrefabs.Find<wgObjPlShotDynamite>(prefabs, "ObjPlShotDynamite").m_AnmData = s.Build();
	}

	/// <summary>The scene's own objects that the enemies find; the builder activates them with the scene.</summary>
	public static void Objects(string scene)
	{
		if (scene != "Stage7_1")
		{
			return;
		}
		// wgObjEnSt7A's curves (its m_Yobi.w): 0 across the screen, slowing over the middle;
		// 1 the same on the scroll layer, from where the gun ship drops it.
		SceneKit.Add<HermiteCurveList>("HermiteCurveList").m_CurveArray = new HermiteCurve[]
		{
			Curve(new Vector3(-250, 110, 0), new Vector3(0, Y, 0), new Vector3(200, 100, 0)),
			Curve(new Vector3(250, Y, 0), new Vector3(0, Y, 0), new Vector3(-200, 100, 0)),
		};
		wgObjEnSt7Scroll scroll = Piece<wgObjEnSt7Scroll>("Scroll");
		scroll.m_ID = ScrollID;
		scroll.m_ScrollSpd = new Vector3(0.1f, 0, 0);
		scroll.m_ScrollSpdMax = new Vector3(256, 0, 0);
		Piece<wgObjEnSt7NapGake>("NapGake").m_ID = NapGakeID;
		// The ground bobs the stage's background layer.
		foreach (Object bg in Resources.FindObjectsOfTypeAll(typeof(wgObjBG)))
		{
			if (!((wgObjBG)bg).gameObject.activeSelf)
			{
				Piece<wgObjEnSt7Ground>("Ground").m_BG = (wgObjBG)bg;
				break;
			}
		}
		wgObjEnSt7Cloud cloud = Piece<wgObjEnSt7Cloud>("Cloud");
		SceneKit.On<MeshRenderer>(cloud);
		cloud.m_ScrollSpdAX = 1;
		cloud.m_ScrollSpdBX = 2;
		cloud.m_ScrollSpdCX = 4;
	}

	/// <summary>
	/// Stage 7: one timed area of its enemies, then the boss's; stage 8: the boss's, where its
	/// ring-firing enemies come in too.
	/// </summary>
	public static StageCourse.Area[] Areas(string scene)
	{
		if (scene == "Stage7_1")
		{
			return new StageCourse.Area[] {
				// wgObjEnSt7A follows curve 0 (its m_Yobi.w).
				new StageCourse.Area(false, s => {
					s.Select(NapGakeID).Gen(8, 1)
						.Spawn("ObjEnST7C", 0, 0, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(60)
						.Spawn("ObjEnST7A", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200).Wait(60)
						.Spawn("ObjEnST7D", 0, -250, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(60)
						.Spawn("ObjEnST7B", 0, -200, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(60)
						.Spawn("ObjEnST7ShipA", 0, 0, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000, 60).Wait(60)
						.Spawn("ObjEnST7ShipC", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score1000).Wait(600)
						.Select(NapGakeID).Gen(8, 2)
						.Label("more")
						.Spawn("ObjEnST7A", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200).Wait(60)
						.Spawn("ObjEnST7A", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score200).Wait(60)
						.Spawn("ObjEnST7C", 0, 0, Y, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score300).Wait(60)
						.Jump("more");
				}),
				new StageCourse.Area(true, s => {
					s.Select(NapGakeID).Gen(8, 3)
						.Spawn("ObjEnST7Boss", 0, 0, 0, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1);
				}),
			};
		}
		if (scene == "Stage8_1")
		{
			return new StageCourse.Area[] {
				new StageCourse.Area(true, s => {
					s.Spawn("ObjEnST8Boss", 0, 0, -40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score5000).Scene(0x0a, 1)
						.Label("more")
						.Spawn("ObjEnST8D", 0, -160, -40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(480)
						.Spawn("ObjEnST8D", 0, 160, -40, 0, ItemType.Nop, wgObjEnemy.ScoreType.Score500).Wait(480)
						.Jump("more");
				}),
			};
		}
		return null;
	}

	/// <summary>A sub-part of wgObjEnSt7D beside it, counted by it while it lives.</summary>
	static wgObjEnSt7DSub Sub(wgObjEnSt7D d, string name, int x, AnmScript s)
	{
		wgObjEnSt7DSub sub = StagePrefabs.Part<wgObjEnSt7DSub>(d, name, x, -12, s);
		sub.m_ParentEnemy = d;
		sub.m_HP = 6;
		sub.m_DefRectArray = new Rect[] { new Rect(0, 0, 8, 8) };
		return sub;
	}

	/// <summary>A ship's waving part, an effect of the class playing its animation type.</summary>
	static void Flag(wgObjEnemy ship, wgObjEnSt7ShipEff.AnmType type)
	{
		wgObjEnSt7ShipEff eff = (wgObjEnSt7ShipEff)StagePrefabs.Template(typeof(wgObjEnSt7ShipEff), "Eff", ship.gameObject);
		eff.transform.localPosition = new Vector3(0, 24, 0);
		eff.m_AnmType = type;
	}

	/// <summary>The palette animation that the enemy sets the mode of, on its object, with blank source and target.</summary>
	static void Palette(wgObjEnemy enemy)
	{
		wgObjPaletteAnm palette = enemy.gameObject.AddComponent<wgObjPaletteAnm>();
		palette.m_SorceTex = new Texture2D(256, 1);
		palette.m_TargetTex = new RenderTexture(256, 1, 0);
	}

	/// <summary>A scene piece of stage 7 (a wgObjBase stepped with the stage), blank animation.</summary>
	static T Piece<T>(string name) where T : wgObjBase
	{
		T piece = SceneKit.Add<T>(name);
		piece.m_ObjStage = wgObjSys.OBJ_STAGE.Stage;
		StagePrefabs.Blank(piece);
		return piece;
	}

	static HermiteCurve Curve(Vector3 from, Vector3 mid, Vector3 to)
	{
		HermiteCurve curve = new HermiteCurve();
		curve.m_Points = new Vector3[] { from, mid, to };
		curve.m_Tangents = new Vector3[] { mid - from, (to - from) * 0.5f, to - mid };
		return curve;
	}
}
