/*
 * Shows one help panel at a time and slides between panels with left and right. The panel array is
 * chosen by language and re-chosen on every fade start. m_Cursor comes from MenuBase and is kept
 * across reopenings. Input is taken only while the current panel is idle, and cancel returns to
 * the Option submenu.
 */
using UnityEngine;
using UnityEngine.UI;

// 操作説明メニュー
public class ManualMenu : MenuBase {

	// パネル
	public ManualPanel[] m_ManualPanelJp;
	public ManualPanel[] m_ManualPanelEn;

	ManualPanel[] m_ManualPanel;		// 操作方法説明パネル

	// カーソル
	public Image m_CurL;
	public Image m_CurR;

	int m_Timer;

	void Awake() {
		SetManualPanel();
	}
	void Start () {
		base.Start();
	}
	void Update () {
		m_Timer++;
		switch( m_Step ){
		case Step.Operation:

			m_CurL.enabled = false;
			m_CurR.enabled = false;

			// Ignores all input until the current panel's slide ends.
			if( m_ManualPanel != null && !m_ManualPanel[m_Cursor].FadeSync() ){
				break;
			}

			if( m_Input.TrgCancel() ){
				// キャンセル音
				SoundManager.StartSound( 16464 );
				m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
				break;
			}
			// Moving left slides the old panel out toward positive x (scale 1) and brings the new
			// one in from negative x (scale -1). Moving right mirrors this.
			if( m_Input.RptLeft() ){
				if( m_Cursor > 0 ){
					m_ManualPanel[m_Cursor].StartFade( -30, 1.0f );
					m_Cursor--;
					m_ManualPanel[m_Cursor].StartFade( 30, -1.0f );
				}
			}
			if( m_Input.RptRight() ){
				if( m_Cursor < m_ManualPanel.Length-1 ){
					m_ManualPanel[m_Cursor].StartFade( -30, -1.0f );
					m_Cursor++;
					m_ManualPanel[m_Cursor].StartFade( 30, 1.0f );
				}
			}

			if( m_ManualPanel != null ){
				// m_Timer&31 gives a 32-frame cycle, so the arrow size is 40±5. For example, timer
				// 8 gives sin(π/2)=1, a 45 by 67.5 arrow.
				float cursiz = 40.0f + Mathf.Sin( (Mathf.PI*2.0f)*(m_Timer&31)/32.0f )*5.0f;
				// Each arrow shows only if another panel lies in that direction.
				if( m_Cursor != 0 ){
					m_CurL.enabled = true;
					m_CurL.rectTransform.sizeDelta = new Vector2( cursiz, cursiz*1.5f );
				}
				if( m_Cursor != m_ManualPanel.Length-1 ){
					m_CurR.enabled = true;
					m_CurR.rectTransform.sizeDelta = new Vector2( cursiz, cursiz*1.5f );
				}
			}
			break;
		}
	}
	void SetManualPanel() {
		m_ManualPanel = ( LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.JP ) ?
            m_ManualPanelJp : m_ManualPanelEn;
	}
	public override void FadeInStart() {
		SetVisible( true );
		SetManualPanel();
		m_ManualPanel[m_Cursor].StartFade( 30, 0.0f );
	}
	public override void FadeOutStart() {
		SetManualPanel();
		m_ManualPanel[m_Cursor].StartFade( -30, 0.0f );
	}
	public override bool FadeSync() {
		return( m_ManualPanel[m_Cursor].FadeSync() );
	}
}
