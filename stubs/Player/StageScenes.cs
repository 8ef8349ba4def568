// The host's part: builders of the stage scenes and the prefab templates that the stages spawn by name.
using UnityEngine;

public static class StageScenes
{
	public static void Register()
	{
	}
}
