using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
// The host's part: builders of the cut-in and ending scenes.
using System;
using UnityEngine;

public static class CutInScenes
{
	public static void Register()
	{
		Engine.RegisterScene("CutInOpDemo", () => { Charas(SceneKit.Add<CutInOpDemo>("CutInOpDemo")); SceneKit.Activate(); });
		Engine.RegisterScene("CutInEdDemo", () => { Charas(SceneKit.Add<CutInEdDemo>("CutInEdDemo")); SceneKit.Activate(); });
		Engine.RegisterScene("CutInStageClear", BuildStageClear);
		Engine.RegisterScene("Ending", BuildEnding);
	}

	/// <summary>Sets each named field of owner to what make gives for the name.</summary>
	private static void Fields(Component owner, Func<string, object> make, params string[] names)
	{
		foreach (string name in names)
		{
			owner.GetType().GetField(name).SetValue(owner, make(name));
		}
	}

	/// <summary>The five characters of an opening or ending cut-in: pictures that the controller moves.</summary>
	private static void Charas(Component demo)
	{
		Fields(demo, name => SceneKit.On<CutInOpChara>(SceneKit.Child<MeshRenderer>(demo, name)), "m_Clint", "m_Annie", "m_Doris", "m_Bullet", "m_Kid");
	}

	/// <summary>One mask and one character picture per GameMode, one material per CharacterType.</summary>
	private static void BuildStageClear()
	{
		CutInStageClear clear = SceneKit.Add<CutInStageClear>("CutInStageClear");
		int modes = Enum.GetNames(typeof(CutInStageClear.GameMode)).Length;
		clear.m_InitCharacter = new CutInStageClear.InitCharacter[modes];
		clear.m_Mask = new GameObject[modes];
		clear.m_Character = new CutInStageClearChara[modes];
		for (int i = 0; i < modes; i++)
		{
			clear.m_Character[i] = SceneKit.On<CutInStageClearChara>(SceneKit.Child<MeshRenderer>(clear, "Character" + i));
		}
		clear.m_CharMaterial = new Material[Enum.GetNames(typeof(CutInStageClear.CharacterType)).Length];
		SceneKit.Activate();
	}

	/// <summary>
	/// The ending on the stage's object system: the explosion and map pictures (what it shows later starts hidden), the
	/// result window, the credit roll with its logos, the true-end pictures, the mini character that it clones and the
	/// player templates that it spawns, kept under an inactive holder as the engine keeps prefabs out of the scene.
	/// </summary>
	private static void BuildEnding()
	{
		// The game comes here from CutInEdDemo with Common loaded; started on its own, the scene asks for it.
		Common.LoadScene();
		GameMain main = ExpRig();
		SceneKit.Add<ExpProbe>("probe");
		Ending ending = SceneKit.Add<Ending>("Ending");
		Transform prefabs = SceneKit.Child<Transform>(ending, "Prefabs");
		prefabs.gameObject.SetActive(false);
		Fields(ending, name => Hidden(ending, name), "m_BombA", "m_BombB", "m_Map1BDMG", "m_TrueEnd");
		ending.m_TrueEndSprA = SceneKit.Child<SFCGSpriteRenderer>(ending.m_TrueEnd.transform, "SprA");
		ending.m_TrueEndSprB = SceneKit.Child<SFCGSpriteRenderer>(ending.m_TrueEnd.transform, "SprB");
		ObjEndingMiniChr mini = SceneKit.On<ObjEndingMiniChr>(SceneKit.Child<SFCGSpriteRenderer>(ending, "PlayerMini"));
		mini.m_SpriteRenderer = mini.GetComponent<SFCGSpriteRenderer>();
		mini.gameObject.SetActive(false);
		ending.m_PlayerMini = mini.gameObject;

		Transform credit = SceneKit.Child<Transform>(ending, "CreditMain");
		ending.m_CreditMain = credit.gameObject;
		ending.m_Credit = SceneKit.Child<EndingRoll>(credit, "EndingRoll");
		ending.m_Credit.m_EndRollText = new TextAsset(">CREDITS\n\n\t(placeholder)\n");
		ending.m_Credit.m_EndRollAsciiRenderer = SceneKit.Child<SFCGAsciiRenderer>(prefabs, "EndRollAscii").gameObject;
		Fields(ending, name => SceneKit.Child<MeshRenderer>(credit, name).gameObject, "m_LogoGaldeVan", "m_LogoIxnoRo", "m_LogoTeldanoInc", "m_LogoTheEnd");

		ending.m_PlayerPrefabClint = main.m_PlayerPrefabClint;
		ending.m_PlayerPrefabAnnie = main.m_PlayerPrefabAnnie;
		ending.m_PlayerPrefabDolis = main.m_PlayerPrefabDolis;
		ending.m_PlayerPrefabBullet = main.m_PlayerPrefabBullet;
		StagePrefabs.Blank(mini);
		SceneKit.Activate();
	}

	private static GameObject Hidden(Component parent, string name)
	{
		GameObject obj = SceneKit.Child<Transform>(parent, name).gameObject;
		obj.SetActive(false);
		return obj;
	}

	/// <summary>A player template: the object that links the player with its cursor, gatling, laser and (Bullet's) drone, which refer to each other.</summary>
	private static GameObject Player<T>(Transform prefabs, GameMain.ChrIndex chr) where T : wgObjPlayer
	{
		wgObjPlayerBase link = SceneKit.Child<wgObjPlayerBase>(prefabs, "Player" + chr);
		T player = SceneKit.On<T>(SceneKit.Child<SFCGSpriteRenderer>(link, "Player"));
		player.m_SpriteRenderer = player.GetComponent<SFCGSpriteRenderer>();
		player.m_ChrIndex = chr;
		player.m_ObjStage = wgObjSys.OBJ_STAGE.Player;
		player.m_ObjCurosr = SceneKit.Child<wgObjCursor>(link, "Cursor");
		player.m_ObjCurosr.m_Player = player;
		player.m_ObjGatling = SceneKit.Child<wgObjGatling>(link, "Gatling");
		player.m_ObjGatling.m_Player = player;
		player.m_LGun = SceneKit.Child<wgObjPlShotLGun>(link, "LGun");
		player.m_LGun.m_Player = player;
		wgObjPlayerBullet bullet = player as wgObjPlayerBullet;
		if (bullet != null)
		{
			bullet.m_Drone = SceneKit.Child<wgObjPlDrone>(link, "Drone");
			bullet.m_Drone.m_Cursor = player.m_ObjCurosr;
			bullet.m_Drone.m_Player = player;
		}
		link.m_Player = player;
		return link.gameObject;
	}
	const int Ground = -108;
	public static GameMain ExpRig()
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
		Camera subCam = SceneKit.Add<Camera>("SubCamera");
		subCam.gameObject.AddComponent<wgImageEffectSepia>();
		Camera barCam = SceneKit.Add<Camera>("BarCamera");

		BarBase bar = SceneKit.Add<BarBase>("BarBase");
		bar.m_Camera = barCam;
		bar.m_BarTimer = StagePrefabs.Part<BarTimer>(bar, "BarTimer");
		bar.m_BarTimer.m_Flash = StagePrefabs.Part<MeshRenderer>(bar.m_BarTimer, "Flash");
		bar.m_BarTimer.m_Keta = StagePrefabs.Parts<SFCGSpriteRenderer>(bar.m_BarTimer, "Keta", 2);
		bar.m_StageFadeMaskB = StagePrefabs.Part<MeshRenderer>(bar, "StageFadeMaskB").gameObject;
		Transform multi = StagePrefabs.Part<Transform>(bar, "MultiPlayer");
		bar.m_MultiPlayer = multi.gameObject;
		bar.m_MultiPlayerLife = StagePrefabs.Part<SFCGAsciiRenderer>(multi, "Life");
		bar.m_MultiPlayerScore = StagePrefabs.Part<SFCGAsciiRenderer>(multi, "Score");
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

		if (false)
		{
			// Stage 7's wgObjEnSt7A follows curves of the stage's list: one blank curve.
			HermiteCurve curve = new HermiteCurve();
			curve.m_Points = new Vector3[2];
			curve.m_Tangents = new Vector3[2];
			SceneKit.Add<HermiteCurveList>("HermiteCurveList").m_CurveArray = new HermiteCurve[] { curve };
		}

		GameMain main = SceneKit.Add<GameMain>("GameMain");
		main.m_MainCam = mainCam;
		main.m_SFCPixelBloom = mainCam.gameObject.AddComponent<SFCPixelBloom>();
		main.m_SubCam = subCam.gameObject.AddComponent<wgObjCamera>();
		main.m_BarCam = barCam;
		main.m_BarBase = bar;
		main.m_ObjGameOver = gameOver;
		main._RenderMesh = StagePrefabs.Part<MeshRenderer>(main, "RenderMesh").gameObject;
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


		foreach (wgObjBase obj in new wgObjBase[] { gameOver, pause, main })
		{
			obj.m_ObjStage = wgObjSys.OBJ_STAGE.System;
		}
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
		BarPlayer player = StagePrefabs.Part<BarPlayer>(bar, "BarPlayer" + index);
		player.m_PlIndex = index;
		player.m_SprScore = StagePrefabs.Parts<SFCGSpriteRenderer>(player, "Score", player.m_SprScore.Length);
		player.m_SprBomb = StagePrefabs.Parts<SFCGSpriteRenderer>(player, "Bomb", player.m_SprBomb.Length);
		SFCGSpriteRenderer[] parts = StagePrefabs.Parts<SFCGSpriteRenderer>(player, "Sprite", 9);
		player.m_SprWindow = parts[0];
		player.m_GunWindow = parts[1];
		player.m_Bullet10 = parts[2];
		player.m_Bullet01 = parts[3];
		player.m_SprPlIndex = parts[4];
		player.m_SprPlNum = parts[5];
		player.m_SprGatlingIcon = parts[6];
		player.m_SprGatlingGauge = parts[7];
		player.m_7KetaZero = parts[8];
		player.m_TexScore = StagePrefabs.Part<SFCGAsciiRenderer>(player, "TexScore");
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
public class ExpProbe : MonoBehaviour
{
	int n;
	void Update()
	{
		if (++n % 300 != 0) return;
		string s = "probe " + n + " GameMain.SystemTimer=" + GameMain.SystemTimer;
		foreach (wgObjPlayer p in FindObjectsOfType<wgObjPlayer>()) s += " | " + p.m_ChrIndex + " " + p.transform.position + " anm";
		foreach (ObjEndingMiniChr m in FindObjectsOfType<ObjEndingMiniChr>()) s += " | mini " + m.transform.position;
		Debug.Log(s);
	}
}
