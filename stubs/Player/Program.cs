// The host's part of starting the game (what the Unity engine's player does): it registers the scene
// builders, loads the first scene, runs frames with an input script and prints what the screen's texts
// (and the OnGUI texts) hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public const int DefaultFrames = 900;

	public static int Main(string[] args)
	{
		string scene = "MakerLogo";
		int frames = DefaultFrames;
		string input = "";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--scene": scene = args[i + 1]; break;
			case "--frames": frames = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
			case "--input": input = args[i + 1]; break;
			default:
				Console.Error.WriteLine("usage: Player [--scene NAME] [--frames N] [--input \"120:Submit,300-360:Horizontal=1\"]");
				return 2;
			}
		}
		Start(scene);
		Run(frames, InputScript.Parse(input));
		Console.WriteLine("-- texts on screen --");
		foreach (string text in ScreenTexts())
		{
			Console.WriteLine(text);
		}
		return 0;
	}

	/// <summary>Registers every scene builder and loads the first scene, as the engine does at start.</summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
	}

	/// <summary>Runs frames until Application.Quit or the count, pressing what the script says on each frame.</summary>
	public static void Run(int frames, InputScript script)
	{
		for (int frame = 1; frame <= frames && !Engine.QuitRequested; frame++)
		{
			script.Apply(frame);
			Engine.RunFrames(1);
		}
	}

	/// <summary>The strings that the visible Text and SFCGAsciiRenderer components hold, and what OnGUI drew in the last frame.</summary>
	public static List<string> ScreenTexts()
	{
		List<string> texts = new List<string>();
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.enabled && text.color.a > 0.0f && !string.IsNullOrEmpty(text.text))
			{
				texts.Add(text.text);
			}
		}
		foreach (SFCGAsciiRenderer ascii in UnityEngine.Object.FindObjectsOfType<SFCGAsciiRenderer>())
		{
			if (ascii.enabled && !string.IsNullOrEmpty(ascii.m_Text))
			{
				texts.Add(ascii.m_Text);
			}
		}
		texts.AddRange(Engine.GUITexts);
		return texts;
	}
}

/// <summary>
/// An input script: "120:Submit" presses a button on frame 120 (held for that frame),
/// "300-360:Horizontal=1" holds an axis or button at a value over frames 300 to 360.
/// </summary>
public class InputScript
{
	private class Entry
	{
		public int m_From;
		public int m_To;
		public string m_Name;
		public float m_Value;
	}

	private readonly List<Entry> m_Entries = new List<Entry>();

	public static InputScript Parse(string text)
	{
		InputScript script = new InputScript();
		foreach (string part in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] when = part.Trim().Split(':');
			string[] range = when[0].Split('-');
			string[] what = when[1].Split('=');
			Entry entry = new Entry();
			entry.m_From = int.Parse(range[0], CultureInfo.InvariantCulture);
			entry.m_To = range.Length > 1 ? int.Parse(range[1], CultureInfo.InvariantCulture) : entry.m_From;
			entry.m_Name = what[0];
			entry.m_Value = what.Length > 1 ? float.Parse(what[1], CultureInfo.InvariantCulture) : 1.0f;
			script.m_Entries.Add(entry);
		}
		return script;
	}

	public void Apply(int frame)
	{
		foreach (Entry entry in m_Entries)
		{
			if (frame == entry.m_From)
			{
				Input.Set(entry.m_Name, entry.m_Value);
			}
			if (frame == entry.m_To + 1)
			{
				Input.Set(entry.m_Name, 0.0f);
			}
		}
	}
}
