using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class SaveAndLanguageTests
{
	[Fact]
	public void SteamLanguageJapaneseSelectsTheJapaneseTexts()
	{
		Environment.SetEnvironmentVariable("STEAM_LANGUAGE", "japanese");
		try
		{
			Common common = Object.FindObjectOfType<Common>();
			if (common != null)
			{
				Object.DestroyImmediate(common.gameObject);
			}
			Session.ToTitleMenu();
			Assert.Equal(LocalizeStrArray.AutoMode.JP, LocalizeStrArray.m_AutoMode);
			Assert.Contains("決定", Program.ScreenTexts());
		}
		finally
		{
			Environment.SetEnvironmentVariable("STEAM_LANGUAGE", null);
			Object.DestroyImmediate(Object.FindObjectOfType<Common>().gameObject);
		}
		Session.ToTitleMenu();
		Assert.Equal(LocalizeStrArray.AutoMode.US, LocalizeStrArray.m_AutoMode);
	}
}
