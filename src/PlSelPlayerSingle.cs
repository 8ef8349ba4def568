/*
 * Animates one character panel on the single-player select screen. The owner drives it through
 * Init, Select, Submit, ApplyFade and ColorAdd, and Update turns that state into material values,
 * cursor visibility and x positions. Colors are kept in the static
 * PlayerSelectSingle.m_PlayerColor, indexed by the character enum value minus one.
 */
using UnityEngine;

public class PlSelPlayerSingle : MonoBehaviour {
	
	public GameMain.ChrIndex m_ChrIndex;
	public MeshRenderer m_Main;
	public MeshRenderer m_Shadow;
	public SFCGSpriteRenderer m_ChrName;
	public SFCGSpriteRenderer m_CursorL;
	public SFCGSpriteRenderer m_CursorR;
	
	private bool	m_Selected;
	private bool	m_Submit;
	private float	m_SelFade;
	private float	m_Fade;
	private Vector3 m_StartPosMain;
	private Vector3 m_StartPosShadow;
	private float	m_Timer;

	void Start()
	{
		m_StartPosMain = m_Main.transform.localPosition;
		m_StartPosShadow = m_Shadow.transform.localPosition;
	}
	
	void Update()
	{
		if(m_Selected)
		{
			// The selection highlight ramps over 10 frames at 60 fps, lowering _Dmg from 0.75 to
			// 0.
			m_SelFade += Time.deltaTime * 60.0f / 10.0f;
			m_SelFade = Mathf.Min(1.0f, m_SelFade);
		}
		else
		{
			m_SelFade = 0;
		}
		
		m_Main.material.SetFloat("_Dmg", Mathf.Lerp(0.75f, 0.00f, m_SelFade));
		m_Main.material.SetFloat("_Atb", (float)(PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] * 2));
		m_CursorL.enabled = m_Selected && !m_Submit;
		m_CursorR.enabled = m_Selected && !m_Submit;
		m_ChrName.m_Atb = m_Selected ? 0 : 1;
		
		if(m_Submit)
		{
			m_Timer += Time.deltaTime * 60.0f;
			if(m_Timer > 256.0f)
			{
				m_Timer -= 256.0f;
			}
			m_ChrName.m_Atb = ((int)m_Timer & 4) == 0 ? 0 : 2;
			m_Shadow.transform.SetLocalPosZ(40.0f);
			m_Shadow.material.SetFloat("_Atb", (float)((int)m_Timer & 2));
		}
		
		// Spreads main and shadow around their midpoint. With start x values 20 and 0, the
		// midpoint is 10. A fully selected panel with m_Fade 0 gives factor 1.5, placing them at
		// 25 and -5. With m_Fade 1 and no selection, both collapse to 10.
		float fade = 1-m_Fade+m_SelFade*0.5f;
		Vector3 origin = Vector3.Lerp(m_StartPosMain, m_StartPosShadow, 0.5f);
		m_Main.transform.SetLocalPosX( Mathf.Round(origin.x+(m_StartPosMain.x-origin.x)*fade) );
		m_Shadow.transform.SetLocalPosX( Mathf.Round(origin.x+(m_StartPosShadow.x-origin.x)*fade) );
	}
	
	public void ApplyFade(float Val)
	{
		m_Fade = Val;
	}
	
	public void Init(bool sw)
	{
		m_Selected = sw;
		m_SelFade = sw ? 1 : 0;
	}
	
	public void Select(bool sw)
	{
		m_Selected = sw;
	}
	
	public void Submit()
	{
		m_Submit = true;
	}
	
	/// <summary>
	/// Wraps by one step only: with Max 3, color 2 plus 1 becomes 0, and 0 minus 1 becomes 2.
	/// </summary>
	public void ColorAdd(int Val)
	{
		SoundManager.StartSound(16388);
		int Max = Common.m_SaveData.m_ColorMax[(int)m_ChrIndex-1];
		PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] += Val;
		if(PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] < 0)
		{
			PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] = Max-1;
		}
		if(PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] >= Max)
		{
			PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] = 0;
		}
	}
	
	public int GetColor()
	{
		return PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1];
	}
}
