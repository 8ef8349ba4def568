/*
 * Checks that STEAM_LANGUAGE set to japanese selects the Japanese texts on a newly built Common,
 * and that a save file with one flipped byte is refused with a retry dialog while the in-memory
 * settings keep their values.
 */
using System;
using Steamworks;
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
			// Removes any Common so that the title start builds a new one under this setting.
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
			// Undoes the setting and drops the Japanese-built Common before the US check below.
			Object.DestroyImmediate(Object.FindObjectOfType<Common>().gameObject);
		}
		Session.ToTitleMenu();
		Assert.Equal(LocalizeStrArray.AutoMode.US, LocalizeStrArray.m_AutoMode);
	}

	[Fact]
	public void AChangedSaveFileIsRefusedWithARetryDialogAndTheSettingsStay()
	{
		Session.ToTitleMenu();
		Common.m_SaveData.m_SEVolume = 5;
		SaveDataManager.Save();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
		byte[] bytes = new byte[SteamRemoteStorage.GetFileSize("savedata.dat")];
		SteamRemoteStorage.FileRead("savedata.dat", bytes, bytes.Length);
		// Flips the lowest bit of the second-to-last byte, so the stored file no longer matches
		// what was saved.
		bytes[bytes.Length - 2] ^= 1;
		SteamRemoteStorage.FileWrite("savedata.dat", bytes, bytes.Length);

		// This differs from the saved 5, so still reading 3 below shows that the refused load
		// changed nothing.
		Common.m_SaveData.m_SEVolume = 3;
		SaveDataManager.Load();
		Assert.True(Session.Until(() => Program.ScreenTexts().Contains("Could not load the save data. Retry?"), 60));
		Session.Press("Cancel");
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 120));
		Assert.Equal(SaveDataSys.Result.Error, SaveDataManager.result);
		Assert.Equal(3, Common.m_SaveData.m_SEVolume);

		// A good save again, for the next start's load.
		SaveDataManager.Save();
		Assert.True(Session.Until(() => SaveDataManager.state == SaveDataSys.State.None, 300));
	}
}
