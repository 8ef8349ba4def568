/*
 * Boots to the title menu and checks that sound is initialized and "OK" is shown.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void MakerLogoHandsOverToTheTitleMenu()
	{
		Session.ToTitleMenu();
		Assert.True(SoundManager.IsInitialized());
		Assert.Contains("OK", Program.ScreenTexts());
		Session.NoErrors();
	}
}
