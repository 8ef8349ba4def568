/*
 * Works the title's option menu with simulated input and checks that each change reaches the save
 * data. After leaving the menu and waiting for the save, the test overwrites the in-memory value
 * and loads the save back, so the assert sees only what was written. The debug test does the same
 * after one Submit on a title loaded with GAME_DEBUG set.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionMenuFromTheTitleSetsTheBgmVolumeAndSavesIt()
	{
		Title title = Session.ToTitleMenu();
		// Starts from 8, so one step right gives the 9 checked below.
		Common.m_SaveData.m_BGMVolume = 8;
		Session.ChooseOnTitle(title, 3);
		OptionMenu option = null;
		Assert.True(Session.Until(() => (option = Object.FindObjectOfType<OptionMenu>()) != null && option.m_Step == MenuBase.Step.Operation, 300));
		// Steps down PnlIdx.BGM rows from the first, onto the BGM row.
		for (int i = 0; i < (int)OptionMenu.PnlIdx.BGM; i++)
		{
			Session.Press("Vertical", -1.0f);
		}
		Session.Press("Horizontal", 1.0f);
		Assert.Equal(9, Common.m_SaveData.m_BGMVolume);
		Session.Press("Cancel");
		// Cancel leaves the menu and starts a save; waiting for state None lets the write finish
		// before the reload.
		Assert.True(Session.Until(() => !Session.Loaded("MainMenu") && SaveDataManager.state == SaveDataSys.State.None, 600));
		Assert.True(Session.Until(() => title.m_MainMenu.activeInHierarchy, 120));

		// Overwritten so that the 9 asserted after Load can only come from the save.
		Common.m_SaveData.m_BGMVolume = 0;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Assert.Equal(9, Common.m_SaveData.m_BGMVolume);
		Session.NoErrors();
	}

	[Fact]
	public void AKeyGivenToASecondActionOnTheKeyboardPageSwapsWithTheFirstAndIsSaved()
	{
		Title title = Session.ToTitleMenu();
		Session.ChooseOnTitle(title, 3);
		OptionMenu option = null;
		Assert.True(Session.Until(() => (option = Object.FindObjectOfType<OptionMenu>()) != null && option.m_Step == MenuBase.Step.Operation, 300));
		MenuBase keyboard = option.m_MainMenu.m_Menu[(int)MainMenu.MenuType.Keyboard];
		// Two downs and then Submit open the keyboard page.
		Session.Press("Vertical", -1.0f);
		Session.Press("Vertical", -1.0f);
		Session.Press("Submit");
		Assert.True(Session.Until(() => keyboard.m_Step == MenuBase.Step.Operation, 300));
		// From Back down (round) to the shot key, given X, the jump's key: the jump takes the shot's Z.
		Session.Press("Vertical", -1.0f);
		Session.Press("X");
		Session.Press("Vertical", 1.0f);
		Session.Press("Cancel");
		Assert.True(Session.Until(() => option.m_Step == MenuBase.Step.Operation, 300));
		Session.Press("Cancel");
		Assert.True(Session.Until(() => !Session.Loaded("MainMenu") && SaveDataManager.state == SaveDataSys.State.None, 600));

		// Set back to Z, so the X asserted below must come from the save.
		Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot = KeyCode.Z;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Assert.Equal(KeyCode.X, Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot);
		Assert.Equal(KeyCode.Z, Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump);
		// The keys as they were, for the other tests.
		Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot = KeyCode.Z;
		Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump = KeyCode.X;
		SaveDataManager.Save();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Session.NoErrors();
	}

	[Fact]
	public void TheTitlesDebugPanelUnlocksHardTheOldSoundAndTheColoursAndSavesThem()
	{
		// The variable is set only while the title loads, so the debug panel depends on its value
		// at load time.
		Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
		try
		{
			Session.Load("Title");
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DEBUG", null);
		}
		Session.Frames(30);
		// One Submit on the debug title unlocks and starts a save, which the next wait lets
		// finish.
		Session.Press("Submit");
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));

		Common.m_SaveData.m_HardModeDisclosure = false;
		Common.m_SaveData.m_OldSoundDisclosure = false;
		// Cleared to 4, so the 8 asserted below must come from the save.
		Common.m_SaveData.m_ColorMax[0] = 4;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Assert.True(Common.m_SaveData.m_HardModeDisclosure);
		Assert.True(Common.m_SaveData.m_OldSoundDisclosure);
		Assert.Equal(8, Common.m_SaveData.m_ColorMax[0]);
		Session.NoErrors();
	}
}
