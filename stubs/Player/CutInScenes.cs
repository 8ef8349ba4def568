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
	/// The ending on a stage's objects (GameMain steps its players): the explosion and map pictures (what it shows later starts hidden), the result window,
	/// the credit roll with its logos, the true-end pictures, the mini character that it clones and the player templates
	/// that it spawns, the stage's own.
	/// </summary>
	private static void BuildEnding()
	{
		GameMain main = StageScenes.Rig("Ending");
		Ending ending = SceneKit.Add<Ending>("Ending");
		Transform prefabs = SceneKit.Child<Transform>(ending, "Prefabs");
		prefabs.gameObject.SetActive(false);
		Fields(ending, name => Hidden(ending, name), "m_BombA", "m_BombB", "m_Map1BDMG", "m_TrueEnd");
		ending.m_TrueEndSprA = SceneKit.Child<SFCGSpriteRenderer>(ending.m_TrueEnd.transform, "SprA");
		ending.m_TrueEndSprB = SceneKit.Child<SFCGSpriteRenderer>(ending.m_TrueEnd.transform, "SprB");
		ObjEndingMiniChr mini = SceneKit.On<ObjEndingMiniChr>(SceneKit.Child<SFCGSpriteRenderer>(ending, "PlayerMini"));
		mini.m_SpriteRenderer = mini.GetComponent<SFCGSpriteRenderer>();
		StagePrefabs.Blank(mini);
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
		SceneKit.Activate();
		// The game comes here from CutInEdDemo with Common loaded; started on its own, the scene asks for it.
		Common.LoadScene();
	}

	private static GameObject Hidden(Component parent, string name)
	{
		GameObject obj = SceneKit.Child<Transform>(parent, name).gameObject;
		obj.SetActive(false);
		return obj;
	}
}
