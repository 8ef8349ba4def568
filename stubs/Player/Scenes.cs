// The host's part: one builder per scene that the game loads, making its controllers and what they
// reference (blank placeholders for art; no level design). Each group of scenes stands in its own file.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		MenuScenes.Register();
		StageScenes.Register();
		CutInScenes.Register();
		ToolScenes.Register();
	}
}
