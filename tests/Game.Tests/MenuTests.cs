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
		Common.m_SaveData.m_BGMVolume = 8;
		Session.ChooseOnTitle(title, 3);
		OptionMenu option = null;
		Assert.True(Session.Until(() => (option = Object.FindObjectOfType<OptionMenu>()) != null && option.m_Step == MenuBase.Step.Operation, 300));
		for (int i = 0; i < (int)OptionMenu.PnlIdx.BGM; i++)
		{
			Session.Press("Vertical", -1.0f);
		}
		Session.Press("Horizontal", 1.0f);
		Assert.Equal(9, Common.m_SaveData.m_BGMVolume);
		Session.Press("Cancel");
		Assert.True(Session.Until(() => !Session.Loaded("MainMenu") && SaveDataManager.state == SaveDataSys.State.None, 600));
		Assert.True(Session.Until(() => title.m_MainMenu.activeInHierarchy, 120));

		Common.m_SaveData.m_BGMVolume = 0;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Assert.Equal(9, Common.m_SaveData.m_BGMVolume);
		Session.NoErrors();
	}

	[Fact]
	public void TheTitlesDebugPanelUnlocksHardTheOldSoundAndTheColoursAndSavesThem()
	{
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
		Session.Press("Submit");
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));

		Common.m_SaveData.m_HardModeDisclosure = false;
		Common.m_SaveData.m_OldSoundDisclosure = false;
		Common.m_SaveData.m_ColorMax[0] = 4;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		Assert.True(Common.m_SaveData.m_HardModeDisclosure);
		Assert.True(Common.m_SaveData.m_OldSoundDisclosure);
		Assert.Equal(8, Common.m_SaveData.m_ColorMax[0]);
		Session.NoErrors();
	}
}
