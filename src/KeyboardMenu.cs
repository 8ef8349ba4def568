/*
 * Edits the keyboard keys for shot, jump and bomb, stored only in PlayerData[0]. Each Operation
 * frame saves the current panel's key before UpdateCursor. If that key changed while the cursor
 * stayed on a Keyboard panel, the new key is written to save data and a duplicate on another
 * action takes the old key. RefleshPanel then redraws the panels from save data every frame, so
 * swaps show at once. Submit on Defult resets the keys to Z, X and C after a half-second wait, and
 * Back returns to the Option menu.
 */
using UnityEngine;
using System.Collections;

public class KeyboardMenu : MenuBase
{
	public enum PnlIdx
	{
		ShotKey 	= 0,
		JumpKey,
		BomcKey,
		Defult,
		Back,
	}

	//----------------------------------------
	void Start()
	{
		base.Start();

		RefleshPanel ();
		// The cursor starts on Back.
		m_Cursor = 4;
	}

	//----------------------------------------
	private void RefleshPanel()
	{
		m_Panel[(int)PnlIdx.ShotKey].SetKeyCode (Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot);
		m_Panel[(int)PnlIdx.JumpKey].SetKeyCode (Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump);
		m_Panel[(int)PnlIdx.BomcKey].SetKeyCode (Common.m_SaveData.m_PlayerData[0].m_KeyCodeBomb);
	}
	
	//----------------------------------------
	void Update () 
	{
		switch (m_Step) 
		{

		case Step.Operation:
		KeyCode value = m_Panel[m_Cursor].GetKeyCode();
		int currCursor = m_Cursor;

		UpdateCursor ();

		// An unchanged cursor keeps a cursor move from counting as a key change.
		if (m_Panel [m_Cursor].m_Mode == MenuPanelA.Mode.Keyboard && currCursor == m_Cursor && value != m_Panel [m_Cursor].GetKeyCode ())
		{
			SoundManager.StartSound(16389);
			KeyCode[] keys = {
				Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot,
				Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump,
				Common.m_SaveData.m_PlayerData[0].m_KeyCodeBomb,
			};
			// ShotKey to BomcKey are 0 to 2, so the cursor indexes keys with no offset.
			keys [m_Cursor] = m_Panel [m_Cursor].GetKeyCode ();

			// With shot Z and jump X, setting shot to X gives {X,X,C}; jump then takes Z.
			for (int I=0; I<3; I++)
			{
				if( I != m_Cursor)
				{
					if(keys[I] == keys[m_Cursor])
					{	// 同じキーを選んでいたら、入れ替える
						keys[I] = value;
					}
				}
			}
			Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot = keys[(int)PnlIdx.ShotKey];
			Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump = keys[(int)PnlIdx.JumpKey];
			Common.m_SaveData.m_PlayerData[0].m_KeyCodeBomb = keys[(int)PnlIdx.BomcKey];

		}
		RefleshPanel ();

		// On a Keyboard panel, cancel is not treated as going back.
		if (m_Panel [m_Cursor].m_Mode != MenuPanelA.Mode.Keyboard) 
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
			if (m_Cursor == (int)PnlIdx.Defult)
			{
				SoundManager.StartSound(16389);
				StartCoroutine ("GoDefult");
				m_Step = Step.Wait;
			}
			else if (m_Cursor == (int)PnlIdx.Back)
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
		
		// Step returns to Operation before the keys change, and RefleshPanel shows them on the
		// next frame.
		m_Step = Step.Operation;
		m_Panel[m_Cursor].SetSubmit(false);

		Common.m_SaveData.m_PlayerData[0].m_KeyCodeShot =KeyCode.Z;
		Common.m_SaveData.m_PlayerData[0].m_KeyCodeJump =KeyCode.X;
		Common.m_SaveData.m_PlayerData[0].m_KeyCodeBomb =KeyCode.C;
		
	}

}
