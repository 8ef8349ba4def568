// The host's part: builders of the cut-in and ending scenes.
using UnityEngine;

public static class CutInScenes
{
	public static void Register()
	{
	}
}
