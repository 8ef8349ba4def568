using UnityEngine;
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
}
