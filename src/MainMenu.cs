/*
 * Runs the menu scene as a small sequencer: Start picks the first submenu from the static m_Mode,
 * Update launches the opening coroutine once, and ChangeMenu, UnLoadScene and LoadScene each start
 * a coroutine that fades the current MenuBase out. m_Menu and m_TitleText are both indexed by
 * casting MenuType, so their inspector order must match the enum. Each public entry point sets
 * m_Step to Wait, and only StartSeq puts it back to Operation. Save data is written when leaving
 * from Title mode or when switching to the Pause submenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

// メインメニューシステム
public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Static so it can be set before this scene loads; Start reads it to choose the first submenu.
	/// </summary>
	public enum Mode {			// 動作モード
		Title,					//   タイトルから
		Pause,					//   ポーズから
	}
	public static Mode m_Mode;

	public enum MenuType {
		Option,
		Pause,
		Display,
		Input,
		Manual,
		Keyboard,
	}
	/// <summary>
	/// Index into m_Menu and m_TitleText for the submenu currently shown.
	/// </summary>
	[System.NonSerialized] public MenuType m_MenuMode = MenuType.Pause;

	public Camera m_Camera;

	public Image m_ImageBorder;
	public GameObject m_ObjTitle;
	public Text[] m_TitleText;
	public MenuBase[] m_Menu;

	private enum Step {
		Start,
		Operation,
		Exit,
		Wait,
	}
	private Step m_Step = Step.Start;
	private Common.InputManager m_Input = new Common.InputManager();

	/// <summary>
	/// Captured in Start so the fade loops can return the border alpha and title position to their
	/// authored values.
	/// </summary>
	private Color StartBorderColor;
	private	Vector3 StartObjTitlePos;

	void Awake(){
		Common.LoadScene();
	}
	/// <summary>
	/// A Pause entry opens the Pause submenu, while a Title entry opens Option.
	/// </summary>
	void Start(){
		if( m_Mode == Mode.Pause ){
			m_MenuMode = MenuType.Pause;
		} else {
			m_MenuMode = MenuType.Option;
		}
		StartBorderColor = m_ImageBorder.color;
		StartObjTitlePos = m_ObjTitle.transform.localPosition;
		// The scene's own camera is switched off.
		m_Camera.gameObject.SetActive( false );
	}
	void Update(){
		Common.SoundRefresh();
		switch( m_Step ){
		case Step.Start:
			// Started only once, because the step moves to Wait straight away and stays there
			// until StartSeq ends.
			StartCoroutine("StartSeq");
			m_Step = Step.Wait;
			break;
		case Step.Operation:
			break;
		}
	}
	/// <summary>
	/// Hides every submenu and title, then fades in only the selected one.
	/// </summary>
	public IEnumerator StartSeq() {
		Common.SetCaptionText( string.Empty );
		for( int i=0 ; i<m_TitleText.Length ; i++ ){
			m_TitleText[i].color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		}
		for( int i=0 ; i<m_Menu.Length ; i++ ){
			m_Menu[i].SetVisible( false );
			m_Menu[i].SetEnable( false );
		}
		m_Menu[(int)m_MenuMode].gameObject.SetActive( true );
		m_Menu[(int)m_MenuMode].FadeInStart();
		m_TitleText[(int)m_MenuMode].color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		// fade rises by deltaTime*60/20, so the loop takes about 20 frames at 60 fps. The title
		// drops from (1-fade)²*400 above its start, e.g. 400 at fade 0 and 100 at fade 0.5, while
		// the border alpha climbs from 0 to its authored value.
		for( float fade=0.0f ; fade<1.0f ; fade+=Time.deltaTime*60.0f/20.0f ){
			m_ObjTitle.transform.SetLocalPosY( StartObjTitlePos.y + (1.0f-fade)*(1.0f-fade)*400.0f );
			m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, fade * StartBorderColor.a );
			yield return null;
		}
		// Snaps to the exact end values, since the loop stops on the frame before fade reaches 1.
		m_ObjTitle.transform.SetLocalPosY( StartObjTitlePos.y );
		m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, StartBorderColor.a );
		// Input stays disabled until the submenu's own panels have finished fading.
		while(	!m_Menu[(int)m_MenuMode].FadeSync() ){
			yield return null;
		}
		
		m_Menu[(int)m_MenuMode].SetEnable( true );

		Common.SetButtonCaption();

		m_Step = Step.Operation;
	}
	/// <summary>
	/// The reverse of StartSeq; the title rises and the border clears.
	/// </summary>
	public IEnumerator EndSeq() {
		Common.SetCaptionText( string.Empty );
		Common.ClearButtonCaption();
		m_Menu[(int)m_MenuMode].FadeOutStart();
		m_Menu[(int)m_MenuMode].SetEnable( false );
		for( float fade=1.0f ; fade>0.0f ; fade-=Time.deltaTime*60.0f/20.0f ){
			m_ObjTitle.transform.SetLocalPosY( StartObjTitlePos.y + (1.0f-fade)*(1.0f-fade)*400.0f );
			m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, fade * StartBorderColor.a );
			yield return null;
		}
		// Waits while SaveDataManager reports Working, with the save animation shown in the
		// meantime, before the scene is unloaded.
		if( m_Mode == Mode.Title ){
			Common.EnableSaveAnm( true );
			SaveDataManager.Save();
			while( SaveDataManager.state == SaveDataSys.State.Working ){
				yield return null;
			}
			Common.EnableSaveAnm( false );
		}
		m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
		SceneManager.UnloadScene( "MainMenu" );
	}
	public void UnLoadScene(){
		StartCoroutine("EndSeq");
		m_Step = Step.Wait;
	}
	/// <summary>
	/// Here the border darkens to full black rather than clearing: with an authored alpha of 0.5,
	/// fade 0.5 gives 0.5+0.5*0.5 = 0.75.
	/// </summary>
	public IEnumerator LoadSceneSeq( string SceneName ) {
		Common.SetCaptionText( string.Empty );
		Common.ClearButtonCaption();
		m_Menu[(int)m_MenuMode].FadeOutStart();
		m_Menu[(int)m_MenuMode].SetEnable( false );
		for( float fade=1.0f ; fade>0.0f ; fade-=Time.deltaTime*60.0f/20.0f ){
			m_ObjTitle.transform.SetLocalPosY( StartObjTitlePos.y + (1.0f-fade)*(1.0f-fade)*400.0f );
			m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, StartBorderColor.a + (1.0f-StartBorderColor.a)*(1.0f-fade) );
			yield return null;
		}
		m_ImageBorder.color = new Color( 0.0f, 0.0f, 0.0f, 1.0f );
		while(	!m_Menu[(int)m_MenuMode].FadeSync() ){
			yield return null;
		}

		// After the panels finish, half a second passes on the black screen before the new scene
		// loads.
		yield return new WaitForSeconds( 0.5f );

		SceneManager.LoadScene( SceneName );
	}
	public void LoadScene( string SceneName ){
		StartCoroutine("LoadSceneSeq",SceneName);
		m_Step = Step.Wait;
	}
	/// <summary>
	/// Cross-fades the two title texts while the old menu fades out and the new one fades in.
	/// </summary>
	public IEnumerator ChangeMenuSeq( MenuType Mode ) {
		Common.ClearButtonCaption();
		m_Menu[(int)m_MenuMode].FadeOutStart();
		m_Menu[(int)m_MenuMode].SetEnable( false );
		Common.SetCaptionText( string.Empty );
		m_Menu[(int)Mode].FadeInStart();
		for( float fade=1.0f ; fade>0.0f ; fade-=Time.deltaTime*60.0f/20.0f ){
			m_TitleText[(int)m_MenuMode].color = new Color( 1.0f, 1.0f, 1.0f, fade );
			m_TitleText[(int)Mode].color = new Color( 1.0f, 1.0f, 1.0f, 1.0f-fade );
			yield return null;
		}
		m_TitleText[(int)m_MenuMode].color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		m_TitleText[(int)Mode].color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		m_Menu[(int)m_MenuMode].SetVisible( false );
		// m_MenuMode changes only after the old menu is hidden, so everything before this line
		// refers to the old menu.
		m_MenuMode = Mode;
		while(	!m_Menu[(int)m_MenuMode].FadeSync() ){
			yield return null;
		}
		// Entering the Pause submenu saves before input is enabled.
		if( m_MenuMode == MenuType.Pause ){
			Common.EnableSaveAnm( true );
			SaveDataManager.Save();
			while( SaveDataManager.state == SaveDataSys.State.Working ){
				yield return null;
			}
			Common.EnableSaveAnm( false );
		}

		m_Menu[(int)m_MenuMode].SetEnable( true );
		// The Manual submenu gets the back-only button caption.
		if( m_MenuMode == MenuType.Manual ){
			Common.SetButtonCaptionBack();
		} else {
			Common.SetButtonCaption();
		}
	}
	public void ChangeMenu( MenuType Mode ){
		StartCoroutine("ChangeMenuSeq",Mode);
		m_Step = Step.Wait;
	}
}
