/*
 * Edits each player's pad buttons for shot, jump and bomb. Panel 0 picks the player, panels 1 to 3
 * hold the three buttons, panel 4 restores defaults and panel 5 goes back. Each Operation frame
 * reads the current panel before UpdateCursor. If that value changed while the cursor stayed on a
 * Pad panel, the new button is written to save data and any duplicate is swapped. RefleshPanel
 * then reloads the panels from save data.
 */
using UnityEngine;
using System.Collections;

public class InputMenu : MenuBase
{
	//----------------------------------------
	void Start()
	{
		base.Start();

		RefleshPanel ();
		// The cursor starts on panel 5, the back entry.
		m_Cursor = 5;
	}

	//----------------------------------------
	private void RefleshPanel()
	{
		// Panel 0 counts players from 1, so a value of 2 selects PlayerData[1].
		int index = m_Panel[0].GetValue ()-1;
		m_Panel[1].SetValue (Common.m_SaveData.m_PlayerData[index].m_KeyShot);
		m_Panel[2].SetValue (Common.m_SaveData.m_PlayerData[index].m_KeyJump);
		m_Panel[3].SetValue (Common.m_SaveData.m_PlayerData[index].m_KeyBomb);
	}
	
	//----------------------------------------
	void Update () 
	{
		switch (m_Step) 
		{

		case Step.Operation:
		int value = m_Panel[m_Cursor].GetValue();
		int currCursor = m_Cursor;

		UpdateCursor ();

		// The cursor must not have moved, so that moving between panels is not taken as a button
		// edit.
		if (m_Panel [m_Cursor].m_Mode == MenuPanelA.Mode.Pad && currCursor == m_Cursor && value != m_Panel [m_Cursor].GetValue ())
		{
			SoundManager.StartSound(16389);
			int index = m_Panel[0].GetValue()-1;
			int[] keys = {
				Common.m_SaveData.m_PlayerData[index].m_KeyShot,
				Common.m_SaveData.m_PlayerData[index].m_KeyJump,
				Common.m_SaveData.m_PlayerData[index].m_KeyBomb,
			};
			// Panels 1 to 3 map to keys 0 to 2.
			keys [m_Cursor-1] = m_Panel [m_Cursor].GetValue ();

			// If shot is 0 and jump is 3 and shot is set to 3, the keys become {3,3,1}; jump then
			// takes the old 0, giving {3,0,1}.
			for (int I=0; I<3; I++)
			{
				if( I != m_Cursor-1)
				{
					if(keys[I] == keys[m_Cursor-1])
					{	// 同じキーを選んでいたら、入れ替える
						keys[I] = value;
					}
				}
			}
			Common.m_SaveData.m_PlayerData[index].m_KeyShot = keys[0];
			Common.m_SaveData.m_PlayerData[index].m_KeyJump = keys[1];
			Common.m_SaveData.m_PlayerData[index].m_KeyBomb = keys[2];

		}
		RefleshPanel ();

		// While the cursor is on a Pad panel, cancel does not leave the menu.
		if (m_Panel [m_Cursor].m_Mode != MenuPanelA.Mode.Pad) 
		{
			// 入力キュー取得
			if (m_Input.TrgCancel ()) 
			{
				SoundManager.StartSound(16464);
				m_MainMenu.ChangeMenu (MainMenu.MenuType.Option);
				return;
			}

			Common.SetButtonCaption ();
		} 
		else 
		{
			Common.ClearButtonCaption ();
		}

		// 初期化
		if (m_Input.TrgSubmit ()) 
		{
			if (m_Cursor == 4)
			{
				SoundManager.StartSound(16389);
				StartCoroutine ("GoDefult");
				m_Step = Step.Wait;
			}
			else if (m_Cursor == 5)
			{
				SoundManager.StartSound(16464);
				m_MainMenu.ChangeMenu (MainMenu.MenuType.Option);
			}
		}

		break;
			
		}
	}

	// 初期設定化
	public IEnumerator GoDefult()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		
		m_Step = Step.Operation;
		m_Panel[m_Cursor].SetSubmit(false);
		// Defaults go to the player currently chosen on panel 0.
		int index = m_Panel[0].GetValue()-1;
		Common.m_SaveData.m_PlayerData[index].m_KeyShot = 0;
		Common.m_SaveData.m_PlayerData[index].m_KeyJump = 3;
		Common.m_SaveData.m_PlayerData[index].m_KeyBomb = 1;
		
	}

}
