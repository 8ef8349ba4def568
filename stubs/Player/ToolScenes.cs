// The host's part: builders of the developer and test tools: each test menu and the debug stage select,
// a scene named as its class, and the effect viewer with the camera components.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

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
		Engine.RegisterScene("nnEffTestEmitter", BuildEffectViewer);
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

	/// <summary>
	/// The effect viewer: the emitter (spinning and bobbing) spawns the effect template on Space; the
	/// template holds each part of the effect kit. The camera holds the camera components.
	/// </summary>
	private static void BuildEffectViewer()
	{
		Camera cam = SceneKit.Add<Camera>("Camera");
		cam.gameObject.tag = "MainCamera";
		SceneKit.On<nnRadialBlur>(cam);
		SceneKit.On<nnSuisaiImageEffect>(cam);
		SceneKit.On<nnSyuuchyuLine>(cam);
		SceneKit.On<nnSSAOQueue>(cam);
		SceneKit.On<FogPreferences>(cam);
		SceneKit.On<SceneEffectParameter>(cam);
		SceneKit.On<CreateCameraDepth>(cam);
		SceneKit.On<nnStanderdMap3DTexController>(cam);
		SceneKit.On<MainCamera>(cam);
		SceneKit.On<nnDebugCamera>(cam);

		nnEffTestEmitter emitter = SceneKit.Add<nnEffTestEmitter>("Emitter");
		SceneKit.On<nnEffTestObject>(emitter).WaveSize = 1;
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		nnEffect effect = SceneKit.Child<nnEffect>(holder.transform, "Effect");
		emitter.EffectPrefab = effect.gameObject;
		// A sprite that rises 10 over its one second, facing the camera.
		nnEffAnmTransform node = SceneKit.Child<nnEffAnmTransform>(effect, "Node");
		node.CurvePosY = AnimationCurve.Linear(0, 0, 1, 10);
		SceneKit.On<MeshFilter>(node).sharedMesh = new Mesh();
		SceneKit.On<MeshRenderer>(node);
		SceneKit.On<nnEffUtiltyNode>(node).BillbordMode = nnEffUtiltyNode.Mode.Sprite;
		SceneKit.On<nnEffAnmMaterial>(node);
		SceneKit.On<Light>(SceneKit.Child<nnEffAnmLight>(effect, "Light"));
		// The particles last one second: the effect's lifetime.
		ParticleSystem particles = SceneKit.Child<ParticleSystem>(effect, "Particles");
		particles.loop = false;
		particles.duration = 1;
		nnEffUtiltyParticle utility = SceneKit.On<nnEffUtiltyParticle>(particles);
		utility.Limit = true;
		utility.DirLighting = true;
		SceneKit.On<nnRandomRotation>(particles).maxValue = 360;
		SceneKit.Activate();
	}
}
