// The host's part: builders of the stage scenes (one shape for all; no level design) and the prefab
// templates that the stages spawn by name (StagePrefabs).
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class StageScenes
{
	// Every stage scene that StageSelect, CutInOpDemo/CutInDemo and StageSelectDebug load.
	static readonly string[] s_Names =
	{
		"Stage1_1", "Stage1_2", "Stage1_Boss", "Stage2_1", "Stage2_2", "Stage2_Boss", "Stage3_1", "Stage3_2",
		"Stage3_Boss", "Stage4_1", "Stage4_2", "Stage4_Boss", "Stage5_1", "Stage6_1", "Stage7_1", "Stage8_1",
	};

	// The ground at the bottom edge of the play screen (GameMain's 216-high Org mode).
	const int Ground = -108;

	public static void Register()
	{
		foreach (string name in s_Names)
		{
			string scene = name;
			Engine.RegisterScene(scene, () => Build(scene));
		}
	}

	static void Build(string scene)
	{
		Rig(scene);
		wgObjGen gen = SceneKit.Add<wgObjGen>("Generator");
		gen.m_AnmData = StageCourse.Script(scene);
		gen.m_AnmTblNum = 1;
		// After GameMain, which sets the area that it plays.
		gen.m_ObjStage = wgObjSys.OBJ_STAGE.EnemyShot;
		StageCourse.Objects(scene);
		// The stage's debug switch (its overlays), on with the setting GAME_DEBUG=1.
		SceneKit.Add<GameDebug>("GameDebug")._isDebug = System.Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";
		// Pushes the players apart; it sizes its tables from the players at its start, after GameMain's.
		SceneKit.Add<wgObjPlJudge>("wgObjPlJudge");
		SceneKit.Activate();
		// A stage started on its own has no Common from earlier scenes; it asks for it as the controllers do.
		Common.LoadScene();
	}

	/// <summary>What a stage holds but its generator (the ending plays on it too); the caller activates it.</summary>
	public static GameMain Rig(string scene)
	{
		// wgObjSys comes first: every wgObjBase joins its lists in Awake.
		SceneKit.Add<wgObjSys>("wgObjSys");
		StageRoot root = SceneKit.Add<StageRoot>("StageRoot");
		root.m_Ground = Ground;
		root.m_BombGround = Ground;
		root.m_MapW = 426;
		root.m_MapH = 270;
		GroundLine line = new GroundLine();
		line.m_Curve = AnimationCurve.Linear(0, Ground, 1, Ground);
		root.m_GroundLine = new GroundLine[] { line };

		Camera mainCam = SceneKit.Add<Camera>("MainCamera");
		mainCam.gameObject.tag = "MainCamera";
		Camera subCam = SceneKit.Add<Camera>("SubCamera");
		subCam.gameObject.AddComponent<wgImageEffectSepia>();
		Camera barCam = SceneKit.Add<Camera>("BarCamera");

		BarBase bar = SceneKit.Add<BarBase>("BarBase");
		bar.m_Camera = barCam;
		bar.m_BarTimer = SceneKit.Child<BarTimer>(bar, "BarTimer");
		bar.m_BarTimer.m_Flash = SceneKit.Child<SFCGSpriteRenderer>(bar.m_BarTimer, "Flash").GetComponent<MeshRenderer>();
		bar.m_BarTimer.m_Keta = SceneKit.Children<SFCGSpriteRenderer>(bar.m_BarTimer, "Keta", 2);
		bar.m_StageFadeMaskB = SceneKit.Child<MeshRenderer>(bar, "StageFadeMaskB").gameObject;
		Transform multi = SceneKit.Child<Transform>(bar, "MultiPlayer");
		bar.m_MultiPlayer = multi.gameObject;
		bar.m_MultiPlayerLife = SceneKit.Child<SFCGAsciiRenderer>(multi, "Life");
		bar.m_MultiPlayerScore = SceneKit.Child<SFCGAsciiRenderer>(multi, "Score");
		for (int i = 0; i < bar.m_BarPlayer.Length; i++)
		{
			bar.m_BarPlayer[i] = BarPlayer(bar, i);
		}

		wgObjGameOver gameOver = SceneKit.Add<wgObjGameOver>("wgObjGameOver");
		gameOver.m_SubCamera = subCam;
		wgObjPause pause = SceneKit.Add<wgObjPause>("wgObjPause");

		wgObjBG bg = SceneKit.Add<wgObjBG>("BG");
		bg.transform.SetPosZ((int)GameMain.DISP_PRI.BGA);
		bg.m_SFCBG = BlankBG(bg.gameObject);

		GameMain main = SceneKit.Add<GameMain>("GameMain");
		main.m_MainCam = mainCam;
		main.m_SFCPixelBloom = mainCam.gameObject.AddComponent<SFCPixelBloom>();
		main.m_SubCam = subCam.gameObject.AddComponent<wgObjCamera>();
		main.m_BarCam = barCam;
		main.m_BarBase = bar;
		main.m_ObjGameOver = gameOver;
		main._RenderMesh = SceneKit.Child<MeshRenderer>(main, "RenderMesh").gameObject;
		main.m_Players = new wgObjPlayer[0];
		main._BGArray = new wgObjBG[] { bg };
		// A stage started on its own plays slot 0 as the debug character.
		main.m_DebugPlayerChr = GameMain.ChrIndex.Clint;
		main.m_ReplayData = new ReplayData[4];
		for (int i = 0; i < main.m_ReplayData.Length; i++)
		{
			main.m_ReplayData[i] = ScriptableObject.CreateInstance<ReplayData>();
			main.m_ReplayData[i].m_ReplayKey1P = new ReplayKey[0];
			main.m_ReplayData[i].m_ReplayKey2P = new ReplayKey[0];
		}
		main.m_MaterialCollection = ScriptableObject.CreateInstance<MaterialCollection>();
		main.m_MaterialCollection.m_MaterialArray = new Material[0];
		main.m_SpriteCollection = ScriptableObject.CreateInstance<SpriteCollection>();
		main.m_SpriteCollection.m_SpriteArray = new SFCGSpriteArray[0];
		StagePrefabs.Make(main);

		foreach (wgObjBase obj in new wgObjBase[] { gameOver, pause })
		{
			obj.m_ObjStage = wgObjSys.OBJ_STAGE.System;
		}
		// After the enemies: one shot down the frame before has run its death script when the clear sweeps.
		main.m_ObjStage = wgObjSys.OBJ_STAGE.EnemyShot;
		// The objects that ask for a pause are not held by it.
		pause.m_PauseMask &= ~wgObjSys.PAUSE_MASK.Main;
		gameOver.m_PauseMask &= ~wgObjSys.PAUSE_MASK.GameOver;
		bg.m_ObjStage = wgObjSys.OBJ_STAGE.Stage;
		foreach (wgObjBase obj in new wgObjBase[] { gameOver, pause, bg, main })
		{
			StagePrefabs.Blank(obj);
		}
		return main;
	}

	static BarPlayer BarPlayer(BarBase bar, int index)
	{
		BarPlayer player = SceneKit.Child<BarPlayer>(bar, "BarPlayer" + index);
		player.m_PlIndex = index;
		player.m_SprScore = SceneKit.Children<SFCGSpriteRenderer>(player, "Score", player.m_SprScore.Length);
		player.m_SprBomb = SceneKit.Children<SFCGSpriteRenderer>(player, "Bomb", player.m_SprBomb.Length);
		SFCGSpriteRenderer[] parts = SceneKit.Children<SFCGSpriteRenderer>(player, "Sprite", 9);
		player.m_SprWindow = parts[0];
		player.m_GunWindow = parts[1];
		player.m_Bullet10 = parts[2];
		player.m_Bullet01 = parts[3];
		player.m_SprPlIndex = parts[4];
		player.m_SprPlNum = parts[5];
		player.m_SprGatlingIcon = parts[6];
		player.m_SprGatlingGauge = parts[7];
		player.m_7KetaZero = parts[8];
		player.m_TexScore = SceneKit.Child<SFCGAsciiRenderer>(player, "TexScore");
		return player;
	}

	// A blank background layer: a 16x16 index image of 2x2 empty cells, no palette animation.
	static SFCBG BlankBG(GameObject obj)
	{
		obj.AddComponent<MeshFilter>();
		SFCBG sfc = obj.AddComponent<SFCBG>();
		sfc.m_IndexTex = new Texture2D(16, 16);
		sfc.m_LUTTex = new Texture2D(256, 1);
		sfc.m_CellW = 2;
		sfc.m_CellH = 2;
		sfc.m_CellBuf = new SFCBG.Cell[] { new SFCBG.Cell(), new SFCBG.Cell(), new SFCBG.Cell(), new SFCBG.Cell() };
		sfc.m_PalAnm = new List<SFCBG.PalAnm>();
		return sfc;
	}
}
