using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class ToolTests
{
	[Fact]
	public void GameDebugShowsTheStageAndPlayerOverlays()
	{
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
}
