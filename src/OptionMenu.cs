/*
 * Runs the option screen on MenuBase's panels and cursor, indexed by PnlIdx. Start loads volume,
 * old-sound and language values from the save data, and greys out the old-sound row when paused or
 * locked. In the Operation step, Update writes panel values back to the save data and language
 * every frame. It also handles cancel and submit. Submit on a sub-menu row sets m_Step to Wait, so
 * input stops, and starts a coroutine that blinks the row for half a second and then switches
 * menus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//	Option-Menu用コンポーネント
//	Unityへの公開用に汎用化改造してはいるものの、汎用化を主眼においたソースコードじゃないんで念頭に。
public class OptionMenu : MenuBase
{
	/// <summary>
	/// Cast to indexes into m_Panel, so this order must match the panel order.
	/// </summary>
	public	enum	PnlIdx
	{
		Display,
		Input,
		Keyboard,
		BGM,
		SE,
		OldSound,
		Manual,
		Localize,
	};
	
	/// <summary>
	/// Language from the previous frame; Update compares against it to catch a change.
	/// </summary>
	LocalizeStrArray.AutoMode	m_AutoModeBackup;
	
	void	Start()
	{
		base.Start();
		//	エディタの設定値読み込み
		m_Panel[(int)PnlIdx.BGM].SetValue(Common.m_SaveData.m_BGMVolume);
		m_Panel[(int)PnlIdx.SE ].SetValue(Common.m_SaveData.m_SEVolume);
		m_Panel[(int)PnlIdx.OldSound].SetValue(Common.m_SaveData.m_OldSound ? 1 : 0);
		
		//	レトロサウンドが開放されていなかったらメニュー無効
		if(MainMenu.m_Mode == MainMenu.Mode.Pause)
		{
			// When paused the row is always greyed out; only the caption keyword depends on
			// whether the feature is unlocked.
			m_Panel[(int)PnlIdx.OldSound].SetGrayOut(true);
			if(!Common.m_SaveData.m_OldSoundDisclosure)
			{
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundLock";
			}
			else
			{
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundPause";
			}
		}
		else
			if(!Common.m_SaveData.m_OldSoundDisclosure)
			{
				m_Panel[(int)PnlIdx.OldSound].SetGrayOut(true);
				m_Panel[(int)PnlIdx.OldSound].m_CaptionKeyword = "OptionCaptionOldSoundLock";
			}
			
		//	言語選択(現在はメニュー配置のbase-ajustで回避ってます)
		m_Panel[(int)PnlIdx.Localize].SetValue((int)LocalizeStrArray.m_AutoMode);

		//	カーソルモードを退避
		m_AutoModeBackup = LocalizeStrArray.m_AutoMode;
	}
	
	public	void	OnGUI()
	{

	}
	
	void			Update()
	{
		switch(m_Step)
		{
		case Step.Operation:
			//	カーソル処理
			UpdateCursor();
			
			//	エディタの設定値書き換え
			Common.m_SaveData.m_BGMVolume = m_Panel[(int)PnlIdx.BGM].GetValue();
			Common.m_SaveData.m_SEVolume  = m_Panel[(int)PnlIdx.SE ].GetValue();
			Common.m_SaveData.m_OldSound  = m_Panel[(int)PnlIdx.OldSound].GetValue() != 0;
				
			//	言語選択
			int OldSel = m_Panel[(int)PnlIdx.Localize].GetValue() == 0 ? 
				(int)LocalizeStrArray.AutoMode.JP : (int)LocalizeStrArray.AutoMode.US;
			LocalizeStrArray.m_AutoMode = (LocalizeStrArray.AutoMode)OldSel;
			if(m_AutoModeBackup != LocalizeStrArray.m_AutoMode)
			{
				// Captions are rebuilt only when the language actually changes.
				Common.SetButtonCaption();
			}
			m_AutoModeBackup = LocalizeStrArray.m_AutoMode;

			//	キャンセル処理
			if(m_Input.TrgCancel()){
				SoundManager.StartSound(16464);
				if(MainMenu.m_Mode == MainMenu.Mode.Title){
					m_MainMenu.UnLoadScene();
				} else {
					m_MainMenu.ChangeMenu(MainMenu.MenuType.Pause);
				}
				break;
			}
			
			//	決定処理
			if(m_Input.TrgSubmit())
			{
				if(m_Cursor == (int)PnlIdx.Display)
				{
					SoundManager.StartSound(16389);
					StartCoroutine("GoDisplay");
					m_Step = Step.Wait;
				}
				if(m_Cursor == (int)PnlIdx.Input)
				{
					SoundManager.StartSound(16389);
					StartCoroutine("GoInput");
					m_Step = Step.Wait;
				}
				if(m_Cursor == (int)PnlIdx.Keyboard)
				{
					SoundManager.StartSound(16389);
					StartCoroutine("GoKeyboard");
					m_Step = Step.Wait;
				}
				if(m_Cursor == (int)PnlIdx.Manual)
				{
					SoundManager.StartSound(16389);
					StartCoroutine("GoManual");
					m_Step = Step.Wait;
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each Go coroutine marks the row submitted so it blinks for 0.5 seconds before the menu
	/// changes.
	/// </summary>
	public	IEnumerator		GoDisplay()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu(MainMenu.MenuType.Display);
	}
	public	IEnumerator		GoInput()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu(MainMenu.MenuType.Input);
	}
	public	IEnumerator		GoKeyboard()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu(MainMenu.MenuType.Keyboard);
	}
	public	IEnumerator		GoManual()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		m_MainMenu.ChangeMenu(MainMenu.MenuType.Manual);
	}
}
