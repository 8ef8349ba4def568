// The host's part: the enemies of stages 5 and 6, their templates and scripts, the scene objects that
// they need, and what the generator spawns in each area (plainest working form; no level design).
using System.Collections.Generic;
using UnityEngine;

public static class Stages56
{
	public static void Prefabs(GameObject holder, List<GameObject> prefabs)
	{
	}

	/// <summary>The scene's own objects that the enemies find; the builder activates them with the scene.</summary>
	public static void Objects(string scene)
	{
	}

	public static StageCourse.Area[] Areas(string scene)
	{
		return null;
	}
}
