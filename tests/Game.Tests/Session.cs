using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one process-wide state, as on the real player: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the Player does (its scene builders, the frame driver and input), in one
/// session for all tests, and keeps the log to check that nothing threw.
/// </summary>
public static class Session
{
	public static readonly List<string> Log = new List<string>();

	static Session()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
		Debug.logger.logHandler = new Capture(Debug.logger.logHandler);
	}

	/// <summary>Loads a scene as the game does (everything but DontDestroyOnLoad objects goes).</summary>
	public static void Load(string scene)
	{
		Log.Clear();
		Program.Start(scene);
	}

	public static void Frames(int frames)
	{
		Engine.RunFrames(frames);
	}

	/// <summary>Runs frames until done() holds; false if it didn't within the frames.</summary>
	public static bool Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			if (done())
			{
				return true;
			}
			Engine.RunFrames(1);
		}
		return done();
	}

	/// <summary>Holds a button or axis for a few frames, then lets it go.</summary>
	public static void Press(string name, float value = 1.0f, int frames = 2)
	{
		Input.Set(name, value);
		Engine.RunFrames(frames);
		Input.Set(name, 0.0f);
		Engine.RunFrames(1);
	}

	/// <summary>Starts the game as the Player does and waits for the title's main menu.</summary>
	public static Title ToTitleMenu()
	{
		Load("MakerLogo");
		Assert.True(Until(() => Loaded("Title"), 900));
		Title title = Object.FindObjectOfType<Title>();
		Assert.True(Until(() => title.m_MainMenu.activeInHierarchy && title.m_MainPanel[0].m_Dmg + title.m_MainPanel[1].m_Dmg + title.m_MainPanel[2].m_Dmg + title.m_MainPanel[3].m_Dmg > 0.0f, 600));
		return title;
	}

	/// <summary>From the title, a new single-player game of the character at the first difficulty, as the title and the player select set it (the other slots empty).</summary>
	public static void SingleGame(GameMain.ChrIndex character, int score)
	{
		ToTitleMenu();
		GameMain.m_StartPlayerNum = 1;
		GameMain.m_GameDifficulty = 0;
		GameMain.InitGame();
		GameMain.GetPlayerInfo(0).m_ChrIndex = character;
		GameMain.GetPlayerInfo(0).m_Score = new ScrambleInt(score);
		for (int i = 1; i < 4; i++)
		{
			GameMain.GetPlayerInfo(i).m_ChrIndex = GameMain.ChrIndex.Non;
		}
	}

	/// <summary>A new single-player game with Clint (or the character), started at the scene's area as StageSelectDebug starts one, once the pad is on.</summary>
	public static void SingleGameAt(string scene, int area, GameMain.ChrIndex character = GameMain.ChrIndex.Clint)
	{
		SingleGame(character, 0);
		GameMain.m_StartSceneNum = area;
		Load(scene);
		bool on = Until(() => GameMain.ChkPadActive(), 600);
		// The stage has read it; later starts begin at their first area.
		GameMain.m_StartSceneNum = 0;
		Assert.True(on);
	}

	/// <summary>Holds the stick toward the point: the cursor moves 4 a frame (the player stands while firing).</summary>
	public static void Steer(Vector3 target)
	{
		Vector3 cursor = GameMain.GetPlayer(0).m_ObjCurosr.transform.position;
		Input.Set("P1 Horizontal", Mathf.Abs(target.x - cursor.x) < 4.0f ? 0.0f : Mathf.Sign(target.x - cursor.x));
		Input.Set("P1 Vertical", Mathf.Abs(target.y - cursor.y) < 4.0f ? 0.0f : Mathf.Sign(target.y - cursor.y));
	}

	/// <summary>Lets go of fire and the stick.</summary>
	public static void Release()
	{
		Input.Set("Z", 0.0f);
		Input.Set("P1 Horizontal", 0.0f);
		Input.Set("P1 Vertical", 0.0f);
	}

	/// <summary>Moves the title's cursor down to the item (the highlighted panel has attribute 1) and submits it.</summary>
	public static void ChooseOnTitle(Title title, int item)
	{
		for (int i = 0; i < 4 && title.m_MainPanel[item].m_Atb != 1; i++)
		{
			Press("Vertical", -1.0f);
		}
		Press("Submit");
	}

	public static bool Loaded(string scene)
	{
		return SceneManager.GetSceneByName(scene).isLoaded;
	}

	public static void NoErrors()
	{
		Assert.DoesNotContain(Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	private class Capture : ILogHandler
	{
		private readonly ILogHandler m_Out;

		public Capture(ILogHandler output)
		{
			m_Out = output;
		}

		public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
		{
			Log.Add(logType + ": " + string.Format(format, args));
			m_Out.LogFormat(logType, context, format, args);
		}

		public void LogException(Exception exception, UnityEngine.Object context)
		{
			Log.Add("Exception: " + exception);
			m_Out.LogException(exception, context);
		}
	}
}
