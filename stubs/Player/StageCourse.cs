// The host's part: the course of each stage scene, as its generator's script (wgObjGen) runs it
// through the game's own commands: one script per area (the scene numbers that GameMain counts),
// then the clear, which marks the stage cleared where it ends and loads what comes next. What each
// area spawns comes from the file of its stages (plainest working form; no level design).
using System;
using UnityEngine;

public static class StageCourse
{
	/// <summary>One area of a stage scene: cleared by its boss or by time-out, and what it spawns.</summary>
	public class Area
	{
		public bool m_Boss;
		/// <summary>Writes the area's part of the script after its set-up; it loops or ends.</summary>
		public Action<AnmScript> m_Spawns;

		public Area(bool Boss, Action<AnmScript> Spawns)
		{
			m_Boss = Boss;
			m_Spawns = Spawns;
		}
	}

	/// <summary>The generator's script of the scene (StageN_1, StageN_2, StageN_Boss).</summary>
	public static AnmIntArray Script(string scene)
	{
		int stage = scene[5] - '1';
		Area[] areas = Areas(scene) ?? new Area[] { new Area(scene.EndsWith("_Boss"), null) };
		AnmScript s = new AnmScript();
		for (int i = 0; i < areas.Length; i++)
		{
			// Each area may be the start (GameMain.m_StartSceneNum): which stage and area, its clear
			// type, a full timer that runs in timed areas, the pad on.
			s.Anm(i).Scene(0x0f, stage).Scene(0x10, i).Scene(0x04, 0).Scene(0x00, areas[i].m_Boss ? 1 : 0)
				.Scene(0x01, 100).Scene(0x02, areas[i].m_Boss ? 0 : 1).Scene(0x03, 1);
			if (areas[i].m_Spawns != null)
			{
				areas[i].m_Spawns(s);
			}
			s.End();
		}
		// Cleared: the pad off, every player back to normal, the clear pose, then on.
		s.Anm(areas.Length).Scene(0x03, 0).Scene(0x0e).Scene(0x0d).Wait(120);
		string next = Next(scene);
		if (!next.StartsWith("Stage"))
		{
			s.Scene(0x11);
		}
		s.LoadScene(next).End();
		return s.Build();
	}

	/// <summary>
	/// What follows the scene: stages 1-4 go on to their second part and their boss; the last part
	/// of a stage to the tally, and stage 8, last in every list (GameMain.StageList), to the ending.
	/// </summary>
	static string Next(string scene)
	{
		char stage = scene[5];
		if (scene.EndsWith("_1") && stage <= '4')
		{
			return "Stage" + stage + "_2";
		}
		if (scene.EndsWith("_2"))
		{
			return "Stage" + stage + "_Boss";
		}
		return stage == '8' ? "CutInEdDemo" : "CutInStageClear";
	}

	/// <summary>The areas of the scene from its stages' file; null leaves one area with no spawns.</summary>
	static Area[] Areas(string scene)
	{
		switch (scene[5])
		{
		case '1':
		case '2':
			return Stages12.Areas(scene);
		case '3':
		case '4':
			return Stages34.Areas(scene);
		case '5':
		case '6':
			return Stages56.Areas(scene);
		}
		return Stages78.Areas(scene);
	}

	/// <summary>The scene objects of the stage's enemies, from its stages' file.</summary>
	public static void Objects(string scene)
	{
		Stages34.Objects(scene);
		Stages56.Objects(scene);
		Stages78.Objects(scene);
	}
}
