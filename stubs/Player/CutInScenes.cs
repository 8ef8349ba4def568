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
	}

	/// <summary>The five characters of an opening or ending cut-in (pictures), on the controller's fields of their names.</summary>
	private static void Charas(Component demo)
	{
		foreach (string name in new[] { "m_Clint", "m_Annie", "m_Doris", "m_Bullet", "m_Kid" })
		{
			demo.GetType().GetField(name).SetValue(demo, SceneKit.On<CutInOpChara>(SceneKit.Child<MeshRenderer>(demo, name)));
		}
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
}
