/*
 * Base class for submenus. It holds the MenuPanelA rows, the cursor index and a Step that MainMenu
 * toggles through SetEnable. Fade methods are virtual so that subclasses such as the manual menu
 * can replace the panel behaviour. MainMenu polls FadeSync before it enables input.
 */
using UnityEngine;

// メニューベース
public class MenuBase : MonoBehaviour {
	public enum Step {		// メニュームード
		Operation,
		Wait,
	}
	[System.NonSerialized] public	int m_Cursor;

	public MainMenu m_MainMenu;
	public MenuPanelA[] m_Panel;
	public GameObject m_ObjCursor;

	[System.NonSerialized] public Step m_Step = Step.Operation;
	[System.NonSerialized]
	public Common.InputManager m_Input = new Common.InputManager();

	public void Start() {
		if( m_ObjCursor ){
			m_ObjCursor.SetActive( false );
		}
	}
	void Update () {
	}
	public virtual void FadeInStart() {
		SetVisible( true );
		for( int i=0 ; i<m_Panel.Length ; i++ ){
			// Each panel gets the same 20-frame fade plus its index times five as the second
			// argument.
			m_Panel[i].StartFade( 20, i*5 );
		}
	}
	public virtual void FadeOutStart() {
		for( int i=0 ; i<m_Panel.Length ; i++ ){
			m_Panel[i].StartFade( -20, 0 );
		}
	}
	/// <summary>
	/// True only when every panel reports its fade done. An empty m_Panel gives true at once.
	/// </summary>
	public virtual bool FadeSync() {
		for( int i=0 ; i<m_Panel.Length ; i++ ){
			if( !m_Panel[i].FadeSync() ){
				return( false );
			}
		}
		return( true );
	}
	public void SetActivePanel( int Index ) {
		m_Cursor = Index;
		for( int i=0 ; i<m_Panel.Length ; i++ ){
			m_Panel[i].SetActive( false );
		}
		m_Panel[m_Cursor].SetActive( true );
		m_ObjCursor.transform.SetLocalPosX( m_Panel[m_Cursor].GetCursorPosX() );
		m_ObjCursor.transform.SetPosY( m_Panel[m_Cursor].transform.position.y );
	}
	/// <summary>
	/// Up and down wrap around: with three panels, up from 0 lands on 2.
	/// </summary>
	public virtual void UpdateCursor() {
		m_ObjCursor.SetActive( true );
		if( m_Input.RptUp() ){
			SoundManager.StartSound( 16388 );
			m_Cursor--;
			if( m_Cursor < 0 ){
				m_Cursor = m_Panel.Length-1;
			}
		}
		if( m_Input.RptDown() ){
			SoundManager.StartSound( 16388 );
			m_Cursor++;
			if( m_Cursor >= m_Panel.Length ){
				m_Cursor = 0;
			}
		}
		SetActivePanel( m_Cursor );
		// The selected panel handles left and right input itself.
		m_Panel[m_Cursor].Operation( m_Input.RptLeft(), m_Input.RptRight(), m_Input );
		// Captions change only while the menu accepts input, and only for panels that define a
		// keyword.
		if( m_Step == Step.Operation && !string.IsNullOrEmpty(m_Panel[m_Cursor].m_CaptionKeyword) ){
			Common.SetCaptionText( m_Panel[m_Cursor].m_CaptionKeyword );
		}
	}
	public void SetVisible( bool sw ) {
		gameObject.SetActive( sw );
	}
	/// <summary>
	/// Disabling also hides the cursor object when one is assigned.
	/// </summary>
	public void SetEnable( bool sw ){
		if( sw ){
			m_Step = Step.Operation;
		} else {
			if( m_ObjCursor ){
				m_ObjCursor.SetActive( false );
			}
			m_Step = Step.Wait;
		}
	}
}
