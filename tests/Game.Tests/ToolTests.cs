/*
 * Runs the game's test and debug scenes by key presses and checks their screen texts and log
 * lines. It covers the sound bank previewer and the sound manager initialize test, the save data
 * and online ranking tests, and the debug stage select. It also covers the GAME_DEBUG overlays,
 * the effect viewer, and the terrain ground checker on a terrain built in code.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class ToolTests
{
	[Fact]
	public void TheSoundTestShowsTheChosenBankAndItemAndTheInitializeTestItsState()
	{
		Session.Load("SoundBankPreviewer_Menu");
		Session.Frames(30);
		Session.Press("S");
		Session.Press("RightArrow");
		Session.Press("Z");
		// After the presses, the previewer shows the second of two banks and the second of 146
		// items.
		Assert.Contains("2/2 wgSoundBank01", Program.ScreenTexts());
		Assert.Contains(Program.ScreenTexts(), text => text.StartsWith("2/146 "));

		Session.Load("SoundManagerInitializeTest_Menu");
		Session.Press("P1 RR");
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("初期化しました！"), 120));
		Session.NoErrors();
	}

	[Fact]
	public void TheSaveTestSavesAndLoadsAndTheRankingTestRegistersAndFetchesTheTopTen()
	{
		Session.Load("SaveDataTest_Menu");
		Session.Press("P1 RR");
		// Session.Load cleared the log, so the count of two OK lines covers only the two presses
		// here.
		Assert.True(Session.Until(() => Session.Log.Contains("Log: result = OK"), 300));
		Session.Press("P1 RU");
		Assert.True(Session.Until(() => Session.Log.FindAll(line => line == "Log: result = OK").Count == 2, 300));
		Assert.Contains("SaveDataSys.result = OK", Program.ScreenTexts());

		Session.Load("OnlineRankingTest_Menu");
		Session.Frames(30);
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		Session.Frames(60);
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		// The user's best score on the board is the rank line (an earlier test may have posted a better one).
		Assert.True(Session.Until(() => Program.ScreenTexts().Exists(text => text.StartsWith("#1(")), 300));
		// Both ranking requests, the register and the fetch, must log an OK result.
		Assert.Equal(2, Session.Log.FindAll(line => line == "Log: netManager.instance.result = OK").Count);
		Session.NoErrors();
	}

	[Fact]
	public void TheDebugStageSelectLoadsTheChosenStageOrGoesBackToTheTitle()
	{
		Session.Load("StageSelectDebug");
		Session.Frames(30);
		// One step down from the first entry submits Stage1_2.
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		Assert.True(Session.Until(() => Session.Loaded("Stage1_2"), 300));

		Session.Load("StageSelectDebug");
		Session.Frames(30);
		Session.Press("Cancel");
		Assert.True(Session.Until(() => Session.Loaded("Title"), 300));
		Session.NoErrors();
	}

	[Fact]
	public void GameDebugShowsTheStageAndPlayerOverlays()
	{
		// The variable is set only for this load and cleared in finally, so the reload below must
		// show no overlay.
		Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
		try
		{
			Session.Load("Stage1_1");
			Session.Frames(120);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DEBUG", null);
		}
		Assert.Contains(Program.ScreenTexts(), text => text.Contains("BossCount:") && text.Contains("ClearType:"));
		Assert.Contains(Program.ScreenTexts(), text => text.StartsWith("Step0:"));
		Session.NoErrors();

		Session.Load("Stage1_1");
		Session.Frames(2);
		Assert.DoesNotContain(Program.ScreenTexts(), text => text.Contains("BossCount:"));
	}

	[Fact]
	public void TheEffectViewerSpawnsAnEffectThatMovesByItsCurvesAndEnds()
	{
		Session.Load("nnEffTestEmitter");
		Session.Frames(2);
		Assert.Empty(Object.FindObjectsOfType<nnEffect>());
		FogPreferences fog = Object.FindObjectOfType<FogPreferences>();
		fog.ED = 5;
		// Cleared here so that the non-null check below shows the render code set an active render
		// texture.
		RenderTexture.active = null;
		Session.Press("Space");
		nnEffAnmTransform node = Object.FindObjectOfType<nnEffAnmTransform>();
		float y = node.transform.localPosition.y;
		Session.Frames(30);
		// The node must rise more than 4 units in 30 frames, then be destroyed within 60.
		Assert.True(node.transform.localPosition.y > y + 4.0f);
		Assert.True(Session.Until(() => node == null, 60));
		// The camera's image effects and fog ran their render code.
		Assert.True(fog.InvertY);
		Assert.NotNull(RenderTexture.active);
		Session.NoErrors();
	}

	[Fact]
	public void TheGroundCheckerAnswersTheGroundTypeOfEachTerrainLayer()
	{
		Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
		// Builds a 100 by 100 terrain with a 2 by 1 alphamap; SetAlphamaps takes [y, x, layer], so
		// the left column is all layer 0 and the right column all layer 1.
		terrain.terrainData = new TerrainData { size = new Vector3(100, 10, 100), alphamapWidth = 2, alphamapHeight = 1 };
		terrain.terrainData.splatPrototypes = new[] { new SplatPrototype { texture = new Texture2D(1, 1) }, new SplatPrototype { texture = new Texture2D(1, 1) } };
		terrain.terrainData.SetAlphamaps(0, 0, new float[,,] { { { 1, 0 }, { 0, 1 } } });
		nnTerrainGroundChecker checker = new GameObject("GroundChecker").AddComponent<nnTerrainGroundChecker>();
		// This is the first nnTerrainManager under the checker's object; TypeOfGround maps a layer
		// index to a ground type.
		nnTerrainManager manager = checker.GetComponentsInChildren<nnTerrainManager>()[0];
		manager.TypeOfGround[0] = (int)nnGroundTypes.GroundTypes.Grass;
		manager.TypeOfGround[1] = (int)nnGroundTypes.GroundTypes.Sand;

		// x 25 falls in the left alphamap column (grass), and x 75 in the right column (sand).
		Assert.Equal((int)nnGroundTypes.GroundTypes.Grass, nnTerrainGroundChecker.GetTypeOfGround(new Vector3(25, 0, 50)));
		Assert.Equal((int)nnGroundTypes.GroundTypes.Sand, nnTerrainGroundChecker.GetTypeOfGround(new Vector3(75, 0, 50)));
		// The far edge is off the map.
		Assert.Equal(-1, nnTerrainGroundChecker.GetTypeOfGround(new Vector3(100, 0, 50)));
	}
}
