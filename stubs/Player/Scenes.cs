// The host's part: one builder per scene that the game loads, making its controllers and what they
// reference (blank placeholders for art; no level design).
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Common", Common);
		Engine.RegisterScene("MakerLogo", () => { SceneKit.Add<MakerLogo>("MakerLogo"); SceneKit.Activate(); });
		Engine.RegisterScene("Title", () => { SceneKit.Add<Title>("Title"); SceneKit.Activate(); });
	}

	private static void Common()
	{
		Common common = SceneKit.Add<Common>("Common");
		common.m_LocalizeStr = Resources.Load<LocalizeStrArray>("LocalizeStr");
		common.m_ButtonSprite = new Sprite[System.Enum.GetNames(typeof(Common.ButtonSprite)).Length];
		SceneKit.Activate();
	}
}
