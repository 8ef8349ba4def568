using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Title : MonoBehaviour
{
	//--------------
	// 定数定義
	//--------------
	readonly float FlashSec = 1.0f/60f*17f;
	readonly float WaitSec = 1f/12f;
	readonly float PaletSec = 1.0f/60f*4f;
	readonly float MenuWaitSec = 0.5f;
	readonly float DemoStartTime = 8.0f;

	//--------------
	// 列挙型定義
	//--------------
	private enum Step
	{
		StartInit,
		StartSync,
		WaitInit,
		WaitSync,
		MainInit,
		MainMenu,
		SingleInit,
		SingleMenu,
		MultiInit,
		MultiMenu,
		FinishInit,
		FinishSync,
		Wait
	}
	Step m_Step = Step.StartInit;

	//--------------
	// 変数宣言
	//--------------
	Common.InputManager m_Input = new Common.InputManager();

	float m_Timer;
	float m_Flash;

	public static int m_DemoNum;
	float m_WasitTimer;

	bool m_isDialogOpen = false;

	//--------------
	//  オブジェクト
	//--------------
	public SFCGSpriteRenderer m_SpriteWild;
	public SFCGSpriteRenderer m_SpriteGuns;
	public SFCGSpriteRenderer m_SpriteReloaded;
	public SFCGSpriteRenderer m_SpriteReloadedBase;
	public SFCGSpriteRenderer m_SpritePink;
	public SpriteRenderer m_SpriteBorder;

	public GameObject m_AllMenu;

	public SFCGSpriteRenderer[] m_MainPanel = new SFCGSpriteRenderer[4];
	static int m_MainCursor;
	public GameObject m_MainMenu;
	public SFCGSpriteRenderer m_MainCursorSpr;

	public SFCGSpriteRenderer[] m_SinglePanel = new SFCGSpriteRenderer[3];
	static int m_SingleCursor;
	public GameObject m_SingleMenu;
	public SFCGSpriteRenderer m_SingleCursorSpr;

	public SFCGSpriteRenderer[] m_MultiPanel = new SFCGSpriteRenderer[3];
	static int m_MultiCursor;
	public GameObject m_MultiMenu;
	public SFCGSpriteRenderer m_MultiCursorSpr;

	public SFCGSpriteRenderer m_SpriteCopyRight;

	public AnimationCurve m_ReloadedCurve;
	public Canvas m_Canvas;


	//	デバック
	public GameObject m_DebugPanel;
	public GameObject m_DebugText;
	public BuildVersion m_BuildVersion;
	public EventSystem m_EventSystem;


	// プライベート関数
	void Awake()
	{
		Common.LoadScene();
	}

	void Start()
	{
		m_SpriteCopyRight.m_SpriteNum = 22;
		m_Canvas.gameObject.SetActive( false );
	}

	public IEnumerator StartSeq()
	{
		m_SpriteWild.enabled = true;
		m_SpriteGuns.enabled = false;
		m_SpriteReloaded.enabled = false;
		m_SpriteReloadedBase.enabled = false;
		m_SpritePink.enabled = false;
		m_SpriteBorder.enabled = false;
		m_AllMenu.SetActive( false );

		Common.SubFadeIn ( FlashSec , Color.white );
		while ( ! Common.FadeSync() ) { yield return null; }

		yield return new WaitForSeconds( WaitSec );
		m_SpriteGuns.enabled = true;
		Common.SubFadeIn ( FlashSec , Color.white );
		while ( ! Common.FadeSync() ) { yield return null; }

		yield return new WaitForSeconds( WaitSec );
		m_SpriteReloaded.enabled = true;
		m_SpriteReloadedBase.enabled = true;
		Common.SubFadeIn ( FlashSec , Color.white );
		while ( ! Common.FadeSync() )
		{
			float x0 = m_ReloadedCurve.Evaluate( 1.0f-Common.GetFadeVal() ) * 100.0f;
			float x1 = m_ReloadedCurve.Evaluate( 1.0f-Common.GetFadeVal()*0.5f ) * 100.0f;

			m_SpriteReloaded.transform.SetLocalPosX ( x0 );
			m_SpriteReloadedBase.transform.SetLocalPosX ( x1 );

			yield return null;
		}

		m_SpriteReloaded.transform.SetLocalPosX ( 0.0f );
		m_SpriteReloadedBase.transform.SetLocalPosX ( 0.0f );

		m_SpritePink.enabled = true;
		m_SpriteBorder.enabled = true;
		Common.SubFadeIn ( 0.3f , Color.white );
		while ( ! Common.FadeSync() ) { yield return null; }

		yield return new WaitForSeconds( WaitSec );
		for ( int i=1; i<8; i+=1 )
		{
			yield return new WaitForSeconds( PaletSec );
			m_SpriteGuns.m_Atb = i;
		}
		m_SpriteGuns.m_Atb = 0;

		m_Step++;
	}

	public IEnumerator WaitSeq()
	{
		m_SpriteWild.enabled = true;
		m_SpriteGuns.enabled = true;
		m_SpriteReloaded.enabled = true;
		m_SpriteReloadedBase.enabled = true;
		m_SpritePink.enabled = true;
		m_SpriteBorder.enabled = true;

		m_SpriteGuns.m_Atb = 0;
		m_SpriteReloaded.transform.SetLocalPosX ( 0.0f );
		m_SpriteReloadedBase.transform.SetLocalPosX ( 0.0f );
		Common.SubFadeIn ( 0.0f , Color.white );

		yield return new WaitForSeconds(MenuWaitSec);

		Common.SetButtonCaption("ButtonCaptionQuit","ButtonCaptionOK");
		m_Step++;
	}

	void Update()
	{
		m_Timer += 1.0f/100.0f;
		m_Timer -= (int)m_Timer;
		m_Flash = Mathf.Sin(m_Timer*2.0f*Mathf.PI)*0.25f + 0.75f;

		switch ( m_Step )
		{
		case Step.StartInit:
			StartCoroutine("StartSeq");
			m_Step++;
			break;

		case Step.StartSync:
			if ( m_Input.TrgSubmit() )
			{
				StopCoroutine("StartSeq");
				m_Step++;
			}
			break;

		case Step.WaitInit:
			StartCoroutine("WaitSeq");
			m_Step++;
			break;

		case Step.WaitSync:
			break;

		case Step.MainInit:
			m_WasitTimer = 0;
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive ( true );
			m_SingleMenu.SetActive ( false );
			m_MultiMenu.SetActive ( false );
			Common.SetButtonCaption( "ButtonCaptionQuit" ,"ButtonCaptionOK");
			m_Step++;
			goto case Step.MainMenu;

		case Step.MainMenu:
			{
				if(m_isDialogOpen)
				{
					if(Common.isDialogEnable())
					{
						return;
					}
					else
					{
						m_WasitTimer = 0;
						m_isDialogOpen = false;
						if( Common.GetDialogResult() )
						{
							StartCoroutine ( "StartQuitSeq" );
							m_Step = Step.Wait;
							return;
						}
						else
						{
							Common.SetButtonCaption( "ButtonCaptionQuit" ,"ButtonCaptionOK");
						}
					}
				}

				for ( int i=0; i<m_MainPanel.Length; i+=1 )
				{
					m_MainPanel[ i ].m_Atb = ( i == m_MainCursor ) ? 1 : 0;
					m_MainPanel[ i ].m_Dmg = ( i == m_MainCursor ) ? m_Flash : 0.0f;
				}

				m_MainCursorSpr.transform.SetPosY ( m_MainPanel[m_MainCursor].transform.position.y );

				if( m_Input.m_Enabled )
				{
					m_WasitTimer += Time.deltaTime;
					if( m_WasitTimer > DemoStartTime )
					{
						StartCoroutine ( "StartDemoSeq" );
						m_Step = Step.Wait;
					}
				}
				
				if( m_Input.TrgUp() )
				{
					m_WasitTimer = 0;
					SoundManager.StartSound( 16388 );

					m_MainCursor = ( m_MainCursor + m_MainPanel.Length - 1 ) % m_MainPanel.Length;
				}
				if( m_Input.TrgDown() )
				{
					m_WasitTimer = 0;
					SoundManager.StartSound( 16388 );
					
					m_MainCursor = ( m_MainCursor + 1 ) % m_MainPanel.Length;
				}
				if( m_Input.TrgCancel() )
				{
					m_WasitTimer = 0;
					m_isDialogOpen = true;
					SoundManager.StartSound( 16464 );
					Common.ClearButtonCaption();
					Common.SetDialogText("DialogGameQuit");
					return;
				}
				
				if ( m_Input.TrgSubmit() )
				{
					m_WasitTimer = 0;
					SoundManager.StartSound( 16389 );
					m_Step = Step.Wait;

					switch ( m_MainCursor )
					{
					case 0: StartCoroutine ( "DecideSingleSeq" ); break;
					case 1: StartCoroutine ( "DecideMultiSeq" ); break;
					case 2: StartCoroutine ( "DecideRankingSeq" ); break;
					case 3: StartCoroutine ( "DecideOptionSeq" ); break;
					}
				}
			}
			break;

		case Step.SingleInit:
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive ( false );
			m_SingleMenu.SetActive ( true );
			m_MultiMenu.SetActive ( false );
			m_Step++;
			goto case Step.SingleMenu;

		case Step.SingleMenu:
			for ( int i=0; i<m_SinglePanel.Length; i+=1 )
			{
				m_SinglePanel[ i ].m_Atb = 0;
				m_SinglePanel[ i ].m_Dmg = 0;
			}

			if ( ! Common.m_SaveData.m_HardModeDisclosure )
			{
				m_SinglePanel[2].m_Atb = 5;
			}

			m_SinglePanel[ m_SingleCursor ].m_Atb = 1;
			m_SinglePanel[ m_SingleCursor ].m_Dmg = m_Flash;

			m_SingleCursorSpr.transform.SetPosY ( m_SinglePanel[m_SingleCursor].transform.position.y );

			if ( m_Input.TrgUp() )
			{
				m_WasitTimer = 0;
				SoundManager.StartSound( 16388 );

				m_SingleCursor--;
				if ( m_SingleCursor < 0 )
				{
					m_SingleCursor = m_SinglePanel.Length + ((Common.m_SaveData.m_HardModeDisclosure)?-1:-2);
				}
			}
			if ( m_Input.TrgDown() )
			{
				m_WasitTimer = 0;
				SoundManager.StartSound( 16388 );

				m_SingleCursor = ( m_SingleCursor + 1 ) % (m_SinglePanel.Length + ((Common.m_SaveData.m_HardModeDisclosure)?0:-1));
			}

			if (m_Input.TrgSubmit())
			{
				SoundManager.StartSound ( 16389 );
				StartCoroutine ( "DecideGameStartSeq" );
				m_Step = Step.Wait;
			}
			else if ( m_Input.TrgCancel() )
			{
				SoundManager.StartSound ( 16464 );
				m_Step = Step.MainInit;
			}
			break;

		case Step.MultiInit:
			m_AllMenu.SetActive(true);
			m_MainMenu.SetActive ( false );
			m_SingleMenu.SetActive ( false );
			m_MultiMenu.SetActive ( true );
			m_Step++;
			goto case Step.MultiMenu;

		case Step.MultiMenu:
			for ( int i=0; i<m_MultiPanel.Length; i+=1 )
			{
				m_MultiPanel[ i ].m_Atb = 0;
				m_MultiPanel[ i ].m_Dmg = 0.0f;
			}

			m_MultiPanel[ m_MultiCursor ].m_Atb = 1;
			m_MultiPanel[ m_MultiCursor ].m_Dmg = m_Flash;

			m_MultiCursorSpr.transform.SetPosY ( m_MultiPanel[m_MultiCursor].transform.position.y );

			if ( m_Input.TrgUp() )
			{
				SoundManager.StartSound ( 16388 );
				m_MultiCursor = ( m_MultiCursor + m_MultiPanel.Length - 1 ) % m_MultiPanel.Length;
			}
			if ( m_Input.TrgDown() )
			{
				SoundManager.StartSound ( 16388 );
				m_MultiCursor = ( m_MultiCursor + 1 ) % m_MultiPanel.Length;
			}

			if ( m_Input.TrgSubmit() )
			{
				SoundManager.StartSound ( 16389 );
				StartCoroutine ( "DecideGameStartSeq" );
				m_Step = Step.Wait;
			}
			else if ( m_Input.TrgCancel() )
			{
				SoundManager.StartSound ( 16464 );
				m_Step = Step.MainInit;
			}
			break;

		case Step.Wait:	break;
		}
	}

	public IEnumerator DecideGameStartSeq()
	{
		float ff = 1.0f;
		for ( ; ff<32.0f; ff+=Time.deltaTime*60f )
		{
			m_SinglePanel[ m_SingleCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			m_MultiPanel[ m_MultiCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
		}

		Common.ClearButtonCaption();
		Common.SubFadeOut(1.0f, Color.black );
		for ( ; ff<320.0f; ff+=Time.deltaTime*60f )
		{
			m_SinglePanel[ m_SingleCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			m_MultiPanel[ m_MultiCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
			if ( Common.FadeSync() ) break;
		}

		if ( m_MainCursor == 0 )
		{
			GameMain.m_StartPlayerNum = 1;
			GameMain.m_GameDifficulty = m_SingleCursor;

			GameMain.InitGame();
			UnityEngine.SceneManagement.SceneManager.LoadScene ( "PlayerSelectSingle" );
		}
		else
		{
			GameMain.m_StartPlayerNum = 2 + m_MultiCursor;
			GameMain.m_GameDifficulty = 0;

			GameMain.InitGame();
			UnityEngine.SceneManagement.SceneManager.LoadScene ( "PlayerSelectMulti" );
		}
	}

	public IEnumerator DecideSingleSeq()
	{
		Common.ClearButtonCaption();

		for ( float ff=1.0f; ff<32.0f; ff+=Time.deltaTime*60f )
		{
			m_MainPanel[ m_MainCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
		}
		Common.SetButtonCaption();

		m_Step = Step.SingleInit;
		yield return null;
	}

	public IEnumerator DecideMultiSeq()
	{
		Common.ClearButtonCaption();
		for ( float ff=1.0f; ff<32.0f; ff+=Time.deltaTime*60f )
		{
			m_MainPanel[ m_MainCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
		}
		Common.SetButtonCaption();

		m_Step = Step.MultiInit;
		yield return null;
	}

	public IEnumerator DecideRankingSeq()
	{
		for ( float ff=1.0f; ff<32.0f; ff+=Time.deltaTime*60f )
		{
			m_MainPanel[ m_MainCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
		}

		Common.ClearButtonCaption();
		Common.SubFadeOut(1.0f, Color.black );
		for ( float ff=1.0f; ff<320.0f; ff+=Time.deltaTime*60f )
		{
			m_MainPanel[ m_MainCursor ].m_Atb = ( (int)ff & 4 )==0 ? 1 : 2;
			yield return null;
			if ( Common.FadeSync() ) break;
		}

		UnityEngine.SceneManagement.SceneManager.LoadScene ( "Ranking" );
		yield return null;
	}

	public IEnumerator DecideOptionSeq()
	{
		Scene mainScene = SceneManager.GetSceneByName("MainMenu");
		
		if(mainScene.isLoaded)
		{
			yield break;
		}

		Common.ClearButtonCaption();
		m_Input.m_Enabled = false;

		MainMenu.m_Mode = MainMenu.Mode.Title;
		AsyncOperation async = SceneManager.LoadSceneAsync ( "MainMenu", LoadSceneMode.Additive );

		while(!async.isDone)
		{
			yield return null;
		}

		while( SceneManager.GetSceneByName("MainMenu").isLoaded ) { yield return null; }
		Common.SetButtonCaption("ButtonCaptionQuit","ButtonCaptionOK");
		m_Step = Step.MainInit;
		m_Input.m_Enabled = true;
	}

	public IEnumerator StartDemoSeq()
	{
		Common.ClearButtonCaption();
		Common.SubFadeOut(1.0f, Color.black );
		while ( ! Common.FadeSync() ) { yield return null; }

		m_DemoNum += 1;
		if ( m_DemoNum > 4 ) m_DemoNum = 1;
		SceneManager.LoadScene( "CutInOpDemo" );
	}

	public IEnumerator DebugAllUnlockSeq()
	{
		m_Input.m_Enabled = false;
		SoundManager.StartSound ( 49171 );
		for ( int i=0; i<4; i+=1 )
		{
			Common.m_SaveData.m_ColorMax[i] = 8;
		}
		Common.m_SaveData.m_HardModeDisclosure = true;
		Common.m_SaveData.m_OldSoundDisclosure = true;

		Common.EnableSaveAnm(true);
		SaveDataManager.Save();
		while ( SaveDataManager.state == SaveDataSys.State.Working ) { yield return null; }
		Common.EnableSaveAnm(false);
		m_Input.m_Enabled = true;
	}

	public void DebugFlagColorOn()
	{
		for ( int i=0; i<4; i+=1 )
		{
			Common.m_SaveData.m_ColorMax[i] = 8;
		}
		StartCoroutine ( "FlagSaveSeq" );
	}

	public void DebugFlagHardOn()
	{
		Common.m_SaveData.m_HardModeDisclosure = true;
		StartCoroutine ( "FlagSaveSeq" );
	}

	public void DebugFlagSoundOn()
	{
		Common.m_SaveData.m_OldSoundDisclosure = true;
		StartCoroutine ( "FlagSaveSeq" );
	}

	public void DebugClearAllAchievement()
	{
		
		#if !UNITY_EDITOR
		Steamworks.SteamUserStats.ResetAllStats(true);
		#endif
	}

	private IEnumerator FlagSaveSeq()
	{
		m_Input.m_Enabled = false;
		SoundManager.StartSound ( 49171 );
		Common.EnableSaveAnm(true);
		SaveDataManager.Save();
		while ( SaveDataManager.state == SaveDataSys.State.Working ) { yield return null; }
		Common.EnableSaveAnm(false);
		m_Input.m_Enabled = true;
	}

	private IEnumerator StartQuitSeq()
	{
		Common.SubFadeOut(1.0f, Color.black );
		while ( ! Common.FadeSync() ) { yield return null; }

		Application.Quit();
		yield return null;
	}
}
