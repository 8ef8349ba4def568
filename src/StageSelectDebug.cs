/*
 * Runs a debug stage-select screen where a clicked button picks a stage by a packed number, fades
 * out and loads that scene, and cancel or the Debug button fades back to Title. The chosen
 * button's hierarchy path is kept in a static field so it outlives the scene load, letting Start
 * reselect that button on return before fading in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/////////////////////////////////////////////////
//
// ステージセレクトシーン
//
/////////////////////////////////////////////////

public class StageSelectDebug : MonoBehaviour
{
	public EventSystem	m_EventSystem;

	/// <summary>
	/// Last non-null selection seen in Update, restored whenever the EventSystem reports nothing
	/// selected.
	/// </summary>
	GameObject			m_SelectedObj;

	// 選択ボタン名（下スタートするために使用）
	static string		m_SelectedButtonName;

	///////////////////////////////////////////////////////
	//	ステージ情報

	public	struct	StageInfo
	{
		public	string	m_Name;
		public	int		m_Area;

		public	StageInfo( string Name , int Area )
		{
			m_Name	= Name;
			m_Area	= Area;
		}
	}

	Common.InputManager	m_Input = new Common.InputManager();

	//////////////////////////////////////////////////
	//	メソッド

	static string GetObjectPath( Transform transform )
	{
		return _GetObjectPath( transform , string.Empty );
	}

	/// <summary>
	/// Builds a slash-separated path from the root down by prefixing each ancestor's name. For leaf
	/// B under root A: "B/" becomes "A/B/", the root has no parent, and TrimEnd leaves "A/B".
	/// </summary>
	static string _GetObjectPath( Transform transform , string path )
	{
		path = string.Format( "{0}/{1}" , transform.name , path );
		if ( transform.parent != null )
		{
			path = _GetObjectPath( transform.parent , path );
		}

		path = path.TrimEnd( '/' );
		return path;
	}

	// Use this for initialization
	void Awake ()
	{
		//	SEとりあえず読み込んどく
		Common.LoadScene();
	}

	void Start()
	{
		GameObject		clicked = GameObject.Find( m_SelectedButtonName );

		m_EventSystem.SetSelectedGameObject( clicked );

		//	フェードスタート

		Common.FadeIn( 0.5f );

	}
	
	// Update is called once per frame
	void	Update ()
	{
		if ( m_Input.TrgCancel() || m_Input.GetButtonDown( "Debug" ) )
		{
			StartCoroutine( "CancelSeq" );
		}
		else
		{
			if ( m_EventSystem.currentSelectedGameObject != null )
			{
				m_SelectedObj = m_EventSystem.currentSelectedGameObject;

			}
			else
			{
				//	ボタンを選択していない状態になったら、変にならないように元に戻す

				m_EventSystem.SetSelectedGameObject( m_SelectedObj );
			}
		}
	}

	public	void	OnClickStage( int Stage )
	{
		//	ステージ情報配列
		StageInfo[][]	stageInfo = new StageInfo[][]
		{
			new StageInfo[]
			{
				new StageInfo( "Stage1_1" , 0 ) ,
				new StageInfo( "Stage1_2" , 0 ) ,
				new StageInfo( "Stage1_Boss" , 0 )
			} ,
			new StageInfo[]
			{
				new StageInfo( "Stage2_1" , 0 ) ,
				new StageInfo( "Stage2_2" , 0 ) ,
				new StageInfo( "Stage2_Boss" , 0 )
			} ,
			new StageInfo[]
			{
				new StageInfo( "Stage3_1" , 0 ) ,
				new StageInfo( "Stage3_2" , 0 ) ,
				new StageInfo( "Stage3_Boss" , 0 )
			} ,
			new StageInfo[]
			{
				new StageInfo( "Stage4_1" , 0 ) ,
				new StageInfo( "Stage4_2" , 0 ) ,
				new StageInfo( "Stage4_Boss" , 0 )
			} ,
			new StageInfo[]
			{
				new StageInfo( "Stage5_1" , 1 ) ,
				new StageInfo( "Stage5_1" , 2 ) ,
				new StageInfo( "Stage5_1" , 3 ) ,
				new StageInfo( "Stage5_1" , 4 ) ,
				new StageInfo( "Stage5_1" , 5 )
			}
		};

		// Stage packs group and entry as group*100 + entry: 102 picks group 1 entry 2
		// (Stage2_Boss), and 402 picks the fifth group's third entry, Stage5_1 with area 3. Values
		// outside the arrays throw.
		StageInfo	si = stageInfo[Stage/100][Stage%100];

		// Reads the button that was just clicked, so a selection must exist when this runs.
		m_SelectedButtonName = GetObjectPath( m_EventSystem.currentSelectedGameObject.transform );

		// Started by name, a form that carries at most one argument, here the StageInfo.
		StartCoroutine( "DecideSeq" , si );

	}

	/// <summary>
	/// Disables the EventSystem first so no further clicks arrive during the fade. Then polls
	/// FadeSync once per frame until the fade completes, before initialising the game and loading
	/// the stage with m_Area as the start scene number.
	/// </summary>
	public	IEnumerator	DecideSeq( StageInfo si )
	{
		//	コントロールを受け付けない

		m_EventSystem.enabled = false;

		SoundManager.StartSound( 16389 );

		//	フェードスタート
		Common.FadeOut( 0.5f , Color.black );

		while ( !Common.FadeSync() )
		{
			yield return null;
		}

		GameMain.InitStage();

		GameMain.m_StartSceneNum = si.m_Area;

		//	ゲームシーンへ

		SceneManager.LoadScene( si.m_Name );
	}

	/// <summary>
	/// Same fade-and-load order as DecideSeq, with a different sound and the Title scene as
	/// destination.
	/// </summary>
	public IEnumerator	CancelSeq()
	{
		//	コントロールを受け付けない

		m_EventSystem.enabled = false;

		SoundManager.StartSound( 16464 );

		//	フェードスタート
		Common.FadeOut( 0.5f , Color.black );

		while ( !Common.FadeSync() )
		{
			yield return null;
		}

		SceneManager.LoadScene( "Title" );

	}

}
