// The host's part: builders of the front-end scenes (Common, MakerLogo, Title, menus, player and stage select, ranking).
using UnityEngine;

public static class MenuScenes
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
