// The host's part: builders of the developer and test tools: each test menu and the debug stage select,
// a scene named as its class.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class ToolScenes
{
	public static void Register()
	{
		Engine.RegisterScene("SoundBankPreviewer_Menu", () => { SceneKit.Add<SoundBankPreviewer_Menu>("SoundBankPreviewer_Menu"); SceneKit.Activate(); });
		Engine.RegisterScene("SaveDataTest_Menu", () => { SceneKit.Add<SaveDataTest_Menu>("SaveDataTest_Menu"); SceneKit.Activate(); });
		Engine.RegisterScene("OnlineRankingTest_Menu", () => { SceneKit.Add<OnlineRankingTest_Menu>("OnlineRankingTest_Menu"); SceneKit.Activate(); });
		Engine.RegisterScene("SoundManagerInitializeTest_Menu", () => { SceneKit.Add<SoundManagerInitializeTest_Menu>("SoundManagerInitializeTest_Menu"); SceneKit.Activate(); });
		Engine.RegisterScene("TrophyTest_Menu", () => { SceneKit.Add<TrophyTest_Menu>("TrophyTest_Menu"); SceneKit.Activate(); });
		Engine.RegisterScene("StageSelectDebug", BuildStageSelectDebug);
	}

	/// <summary>One button a stage of OnClickStage's table (group*100+index), siblings in its order; the first is selected first.</summary>
	private static void BuildStageSelectDebug()
	{
		StageSelectDebug select = SceneKit.Add<StageSelectDebug>("StageSelectDebug");
		select.m_EventSystem = SceneKit.Child<EventSystem>(select, "EventSystem");
		Transform buttons = SceneKit.Child<Transform>(select, "Buttons");
		int[] counts = { 3, 3, 3, 3, 5 };
		for (int group = 0; group < counts.Length; group++)
		{
			for (int index = 0; index < counts[group]; index++)
			{
				int stage = group * 100 + index;
				Button button = SceneKit.Child<Button>(buttons, "Stage" + stage);
				button.onClick.AddListener(() => select.OnClickStage(stage));
				if (stage == 0)
				{
					select.m_EventSystem.firstSelectedGameObject = button.gameObject;
				}
			}
		}
		SceneKit.Activate();
	}
}
