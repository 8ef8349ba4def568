/*
 * Lets the player pick a screen resolution and window mode, and edits the aspect, scale and
 * scan-line values held in Common.m_SaveData. Start fills the panels from save data and builds the
 * resolution list, and the list is rebuilt on FadeInStart and whenever the menu returns to the
 * Operation step from Wait. While in Operation, each frame copies the three display panels back
 * into save data. Submitting on resolution, window mode or default starts a coroutine that waits
 * half a second, returns the step to Operation and then applies its change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayMenu : MenuBase
{
	public enum PnlIdx
	{
		Resolution	= 0,
		WindowMode,
		Aspect,
		Scale,
		ScanLine,
		Defult,
	}

	/// <summary>
	/// Cleared in Wait and set on the first Operation frame, so the resolution list is rebuilt once
	/// after each coroutine, for example after GoApply has changed the screen size.
	/// </summary>
	bool isInit=false;
	Resolution m_CurrentResolution;
	List<Resolution> m_Resolutions = new List<Resolution>();

	void Start()
	{
		base.Start();

		m_Panel[(int)PnlIdx.Aspect].SetValue(Common.m_SaveData.m_DispAspect);
		m_Panel[(int)PnlIdx.Scale].SetValue(Common.m_SaveData.m_DispScale);
		m_Panel[(int)PnlIdx.ScanLine].SetValue(Common.m_SaveData.m_DispScanLine);

		m_CurrentResolution.width = Screen.width;
		m_CurrentResolution.height = Screen.height;

		UpdateResolutions ();
		UpdateResolutionPanel ();
		// Panel value 0 means windowed and 1 means full screen; GoApply reads it back the same
		// way.
		m_Panel[(int)PnlIdx.WindowMode].SetValue(Screen.fullScreen==false ? 0 : 1);
	}

	void UpdateResolutions ()
	{
		m_Resolutions.Clear ();

		// 使用可能な解像度を取得
		foreach (Resolution resolution in Screen.resolutions)
		{
			// 小さいのは抜く
			if (resolution.width < 640)
				continue;
			// A mode below 640 wide or 480 high is dropped: 800 x 600 stays, 640 x 400 is skipped.
			if (resolution.height < 480)
				continue;
			m_Resolutions.Add (resolution);
		}
	}
	
	void UpdateResolutionPanel ()
	{
		// The label array and m_MaxValue follow the filtered list, so a panel value is a direct
		// index into m_Resolutions; five modes give values 0 to 4, and an empty list gives a
		// maximum of -1.
		System.Array.Resize (ref m_Panel[(int)PnlIdx.Resolution].m_VolumeStr, m_Resolutions.Count);
		m_Panel[(int)PnlIdx.Resolution].m_MaxValue = m_Resolutions.Count - 1;
		for (int idx = 0; idx < m_Resolutions.Count; ++idx)
		{
			Resolution resolution = m_Resolutions [idx];
			m_Panel[(int)PnlIdx.Resolution].m_VolumeStr [idx] = resolution.width.ToString () + " x " + resolution.height.ToString ();
			// If several modes share the current size, the last match wins; if none matches, the
			// panel keeps its previous value.
			if (resolution.width == Screen.width && resolution.height == Screen.height)
			{
				m_Panel[(int)PnlIdx.Resolution].SetValue (idx);
			}
		}
	}

	public void OnGUI()
	{
	}

	void Update () 
	{
		switch (m_Step) 
		{
		case Step.Wait:
			isInit=false;
			break;

		case Step.Operation:
			if (!isInit)
			{
				isInit = true;
				UpdateResolutions();
				UpdateResolutionPanel();
			}


			UpdateCursor();

			// Copied every frame, so save data tracks these panels without a separate confirm
			// step.
			Common.m_SaveData.m_DispAspect = m_Panel[(int)PnlIdx.Aspect].GetValue();
			Common.m_SaveData.m_DispScale = m_Panel[(int)PnlIdx.Scale].GetValue();
			Common.m_SaveData.m_DispScanLine = m_Panel[(int)PnlIdx.ScanLine].GetValue();

	
			// 入力キュー取得
			if (m_Input.TrgCancel()) 
			{
				SoundManager.StartSound(16464);
				m_MainMenu.ChangeMenu (MainMenu.MenuType.Option);
			} 
			else if (m_Input.TrgSubmit ()) 
			{

				if (m_Cursor == (int)PnlIdx.Resolution || m_Cursor == (int)PnlIdx.WindowMode )
				{
					SoundManager.StartSound(16389);
					StartCoroutine ("GoApply");
					// Setting Wait stops input handling until the coroutine sets Operation again,
					// and it also clears isInit.
					m_Step = Step.Wait;
				}
				else if (m_Cursor == (int)PnlIdx.Defult)
				{
					SoundManager.StartSound(16389);
					StartCoroutine ("GoDefult");
					m_Step = Step.Wait;
				}
			}
			break;

		default:
			break;
		}
	}


	// 決定された際の変更を適用する
	public IEnumerator GoApply()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		
		m_Step = Step.Operation;
		m_Panel[m_Cursor].SetSubmit(false);

		// The resolution panel value indexes m_Resolutions, and window mode 0 gives a windowed
		// screen.
		Resolution resolution = m_Resolutions[m_Panel[(int)PnlIdx.Resolution].GetValue()];
		Screen.SetResolution (resolution.width, resolution.height, m_Panel[(int)PnlIdx.WindowMode].GetValue()==0 ? false : true);
	}

	// 初期設定化
	public IEnumerator GoDefult()
	{
		m_Panel[m_Cursor].SetSubmit(true);
		yield return new WaitForSeconds(0.5f);
		
		m_Step = Step.Operation;
		m_Panel[m_Cursor].SetSubmit(false);

		// Only the panels are reset here; the next Operation frame copies them into save data.
		m_Panel[(int)PnlIdx.Aspect].SetValue(112);
		m_Panel[(int)PnlIdx.Scale].SetValue(100);
		m_Panel[(int)PnlIdx.ScanLine].SetValue(0);

	}

	// 開始時に撮りに行く
	public override void FadeInStart()
	{
		base.FadeInStart();
		UpdateResolutions();
		UpdateResolutionPanel();
		
	}


}
