/*
 * Drives one menu row: a caption, plus a sub-panel whose content depends on the mode. The
 * sub-panel shows an on/off value, a number, a table string, a pad button sprite or a key caption.
 * Awake finds the child Image and Text components and gives them all one material copy, so
 * RefresFade writes each fade and brightness change only once. The owning menu calls Operation
 * with left/right triggers to change m_Value or m_KeyCode, and RefreshSub redraws the result;
 * LateUpdate also runs RefreshSub every frame. Update advances the fade and timer, and StartFade
 * and FadeSync let the owner start a slide-in and wait for it.
 */
using UnityEngine;
using UnityEngine.UI;

//	MenuA用パネル
//	Unityへの公開用に汎用化改造してはいるものの、汎用化を主眼においたソースコードじゃないんで念頭に。
public class MenuPanelA	: MonoBehaviour
{
	/// <summary>
	/// Mode chooses which children Awake looks up and how m_Value is read: Normal has no value,
	/// OnOff uses 0/1, the three Volume modes step between m_MinValue and m_MaxValue, Pad stores a
	/// button index 0–7, and Keyboard keeps the key in m_KeyCode.
	/// </summary>
	public	enum	Mode
	{
		Normal,
		OnOff,
		Volume,
		VolumeKeyword,
		VolumeString,
		Pad,
		Keyboard,
	};
	//	表示タイプ指定用フィールド
	public	Mode		m_Mode;
	//	メニューのインデックス
	public	int			m_Index;
	//	初期値(Volume,VolumeKeyword,VolumeStringで使用)
	public	int			m_Value;
	//	最小値(Volume,VolumeKeyword,VolumeStringで使用)
	public	int			m_MinValue;
	//	最大値(Volume,VolumeKeyword,VolumeStringで使用)
	public	int			m_MaxValue;
	/// <summary>
	/// Key shown as the caption when m_Keyword is empty, and the key captured in Keyboard mode.
	/// </summary>
	public	KeyCode		m_KeyCode;
	public	string		m_Keyword;
	public	string		m_CaptionKeyword;
	/// <summary>
	/// m_Value indexes this array directly in VolumeKeyword and VolumeString, so it needs at least
	/// m_MaxValue + 1 entries.
	/// </summary>
	public	string[]	m_VolumeStr;
	/// <summary>
	/// The slide-in offset in RefresFade is measured from this x.
	/// </summary>
	private	Vector3		m_StartPos;
	public	bool		m_GrayOut;
	//	表示制御
	private	float		m_Fade;							//	フェード制御(0.0〜1.0)
	/// <summary>
	/// Positive while fading in and negative while fading out; Update zeroes it once m_Fade reaches
	/// its limit.
	/// </summary>
	private	float		m_FadeSpd;						//	フェード速度
	/// <summary>
	/// Counted down in 60 Hz frame units before m_Fade begins to move.
	/// </summary>
	private	float		m_FadeDelay;					//	フェードディレイ
	private	Image		m_Image;						//	PanelA画像
	private	Text		m_Text;							//	PanelAキーワード文字
	private	GameObject	m_Sub;							//	PanelSub
	private	Text		m_SubText;						//	PanelSub文字
	private	Image[]		m_SubImages;					//	PanelSub画像
	private	Image		m_PadImage;						//	Pad画像
	//	制御系
	public	Material	m_Material;						//	マテリアル用顕示領域
	private	Material	m_MaterialInstance;				//	マテリアルインスタンス
	/// <summary>
	/// Frame count in 60 Hz units; it drives the arrow pulse and the blink and glow in RefresFade.
	/// </summary>
	private	float		m_Timer;						//	点滅用
	private	bool		isActive;						//	稼働中フラグ
	private bool		isSubmit;						//	確定フラグ
		
	//	初期化
	void				Awake()
	{
		//	表示制御初期化
		m_StartPos = transform.localPosition;
		// The first Image and Text in this object or its children become the main graphics; the
		// Pad and Sub children are searched under that Image.
		m_Image       = GetComponentsInChildren<Image>()[0];
		m_Text        = GetComponentsInChildren<Text>()[0];
		if(m_Mode != Mode.Normal)
		{
			if(m_Mode == Mode.Pad)
			{
				m_PadImage    = m_Image.transform.FindChild("PadImage"  ).gameObject.GetComponentsInChildren<Image>()[0];
			}
			else
			{
				m_Sub         = m_Image.transform.FindChild("Sub").gameObject;
				m_SubText     = m_Sub.GetComponentsInChildren<Text>()[0];
				// Update treats index 0 as the left arrow and index 1 as the right arrow, and only
				// when there are at least two.
				m_SubImages   = m_Sub.GetComponentsInChildren<Image>();
			}
		}
		//	制御系初期化
		m_MaterialInstance = new Material(m_Material);
		m_Image.material  = m_MaterialInstance;
		m_Text.material   = m_MaterialInstance;
		if(m_Mode != Mode.Normal)
		{
			if(m_Mode == Mode.Pad)
			{
				m_PadImage.material   = m_MaterialInstance;
			}
			else
			{
				m_SubText.material    = m_MaterialInstance;
				for(int i = 0;i < m_SubImages.Length;i++ )
				{
					m_SubImages[i].material = m_MaterialInstance;
				}
			}
		}
	}
	void				OnDestroy()
	{
		//	マテリアルインスタンス削除
		if(m_MaterialInstance)
		{
			DestroyImmediate(m_MaterialInstance);
		}
	}
	/// <summary>
	/// Runs after Awake, so the graphics are already found when the grey-out colour and the first
	/// text are set.
	/// </summary>
	void				Start()
	{
		//	グレイアウト設定
		SetGrayOut(m_GrayOut);
		//	表示を刷新
		RefreshSub();
	}
	
	public	void		SetGrayOut(bool sw)
	{
		m_GrayOut = sw;
		if(m_GrayOut)
		{
			m_Text.material.color = new Color(0.5f,0.5f,0.5f,1.0f);
		}
	}
	/// <summary>
	/// Rebuilds the caption and, except in Normal, the value text or pad sprite from m_Value and
	/// m_KeyCode. It runs every LateUpdate as well as after Operation, SetValue and SetKeyCode.
	/// </summary>
	private	void		RefreshSub()
	{
		//	キーワードから表示文字列取得
		string	text = null;
		// A localized keyword wins over a key caption; if neither gives text, the scene's text
		// stays.
		if(!string.IsNullOrEmpty(m_Keyword))
		{
			text = Common.LocalizeStr(m_Keyword, LocalizeStrArray.ConvMode.Auto);
		}
		else
			if(m_KeyCode != KeyCode.None )
			{
				text = KeyAssign.KeyCode2Caption(m_KeyCode);
			}
				
		if(m_Text == null)
		{
			return;
		}
		if(!string.IsNullOrEmpty(text))
		{
			m_Text.text = text;
		}
			
		//	表示モードに応じて処理
		if(m_Mode == Mode.Normal)
		{
			return;
		}
		if(m_Mode != Mode.Pad)
		{
			//	Subの表示切替え
			m_Sub.SetActive(m_Mode != Mode.Normal);
			if(m_Mode == Mode.OnOff)
			{
				//	OnOffモード時に値に応じてOnかOFFの文字にする
				if(m_Value == 0)
				{
					// Only 0 shows OFF; any other value, not just 1, shows ON.
					m_SubText.text = Common.LocalizeStr("MainMenuOFF", LocalizeStrArray.ConvMode.Auto);
				}
				else
				{
					m_SubText.text = Common.LocalizeStr("MainMenuON", LocalizeStrArray.ConvMode.Auto);
				}
			}
			else
			{
				if(m_Mode == Mode.Volume)
				{
					m_SubText.text = m_Value.ToString();
				}
				if(m_Mode == Mode.VolumeKeyword)
				{
					// Example: m_Value 2 looks up m_VolumeStr[2] as a keyword and shows its
					// localized text.
					m_SubText.text = Common.LocalizeStr(m_VolumeStr[m_Value], LocalizeStrArray.ConvMode.Auto);
				}
				if(m_Mode == Mode.VolumeString)
				{
					m_SubText.text = m_VolumeStr[m_Value];
				}
				if(m_Mode == Mode.Keyboard)
				{
					m_SubText.text = "[  " + KeyAssign.KeyCode2Caption(m_KeyCode) + "  ]";
				}
			}
		}
			
		//	Padモード時に値に応じて表示を変える
		if(m_Mode == Mode.Pad)
		{
			// Button sprites are numbered from 1, so pad index 0 asks for sprite 1.
			m_PadImage.sprite = Common.GetButtonSprite(m_Value + 1);
		}
	}
	/// <summary>
	/// Applies one frame of input to the value. Greyed-out and Normal panels ignore input.
	/// </summary>
	public	void		Operation(bool TrgLeft,bool TrgRight,Common.InputManager Input)
	{
		if(m_GrayOut)
		{
			return;
		}

		//	表示モードに応じて処理
		if(m_Mode == Mode.Normal)
		{
			return;
		}
		if(m_Mode == Mode.OnOff)
		{
			if(TrgLeft)
			{
				// Left always selects 0 and right selects 1; the sound plays only when the value
				// really changes.
				if(m_Value != 0)
				{
					SoundManager.StartSound(16388);
					m_Value = 0;
				}
			}
			if(TrgRight)
			{
				if(m_Value != 1)
				{
					SoundManager.StartSound(16388);
					m_Value = 1;
				}
			}
		}
		if( m_Mode == Mode.Volume
		 || m_Mode == Mode.VolumeKeyword
		 || m_Mode == Mode.VolumeString)
		{
			if(TrgLeft)
			{
				// Steps are clamped: with min 0 and max 10, left at 0 and right at 10 do nothing.
				if(m_Value > m_MinValue)
				{
					SoundManager.StartSound(16388);
					m_Value--;
				}
			}
			if(TrgRight)
			{
				if(m_Value < m_MaxValue)
				{
					SoundManager.StartSound(16388);
					m_Value++;
				}
			}
		}
		if(m_Mode == Mode.Pad)
		{
			// Pad mode ignores the triggers and polls buttons directly; when several go down in
			// one frame, the later check wins (R2 over R1).
			if(UnityEngine.Input.GetButtonDown("P1 RL"))
			{
				m_Value = 0;
			}
			if(UnityEngine.Input.GetButtonDown("P1 RU"))
			{
				m_Value = 1;
			}
			if(UnityEngine.Input.GetButtonDown("P1 RR"))
			{
				m_Value = 2;
			}
			if(UnityEngine.Input.GetButtonDown("P1 RD"))
			{
				m_Value = 3;
			}
			if(UnityEngine.Input.GetButtonDown("P1 L1"))
			{
				m_Value = 4;
			}
			if(UnityEngine.Input.GetButtonDown("P1 R1"))
			{
				m_Value = 5;
			}
			if(UnityEngine.Input.GetButtonDown("P1 L2"))
			{
				m_Value = 6;
			}
			if(UnityEngine.Input.GetButtonDown("P1 R2"))
			{
				m_Value = 7;
			}
		}
		if(m_Mode == Mode.Keyboard)
		{
			// Frames with no listed key pressed keep the previous assignment.
			KeyCode key = KeyAssign.GetKeyCode();
			if(key != KeyCode.None )
			{
				m_KeyCode = key;
			}			
		}
		RefreshSub();
	}
	
	//	表示設定
	void				LateUpdate()
	{
		RefreshSub();
	}
	void				Update()
	{
		//	表示演出
		if(m_FadeDelay > 0.0f)
		{
			m_FadeDelay -= Time.deltaTime * 60.0f;
		}
		else if(m_FadeSpd > 0.0f)
		{
			// Example: StartFade(20) sets speed 0.05, so at 60 fps m_Fade reaches 1 after 20
			// frames and the speed is zeroed.
			m_Fade += m_FadeSpd * Time.deltaTime * 60.0f;
			if(m_Fade >= 1.0f)
			{
				m_Fade    = 1.0f;
				m_FadeSpd = 0.0f;
			}
		}
		else
		{
			// With zero speed m_Fade stays where it is; a negative speed fades it down to 0.
			m_Fade += m_FadeSpd * Time.deltaTime * 60.0f;
			if(m_Fade <= 0.0f)
			{
				m_Fade    = 0.0f;
				m_FadeSpd = 0.0f;
			}
		}
		RefresFade();
		//	カーソル種別でのボタン演出
		if(m_SubImages != null)
		{
			bool bL;
			bool bR;
			if(m_Mode == Mode.OnOff)
			{
				// In OnOff the left arrow is lit when the value can go to 0, and the right arrow
				// when it can go to 1.
				bL = m_Value != 0;
				bR = m_Value == 0;
			}
			else
			{
				bL = m_Value > m_MinValue;
				bR = m_Value < m_MaxValue;
			}
			// Arrow size pulses between 35 and 45 over 32 frames; masking with 31 keeps the phase
			// in 0–31.
			float a = 40.0f + Mathf.Sin(Mathf.PI*2.0f * ((int)m_Timer & 31) / 32.0f) * 5.0f;
			if(m_SubImages.Length > 1)
			{
				if(isActive && bL)
				{
					m_SubImages[0].rectTransform.sizeDelta = new Vector2(a,a * 1.5f);
				}
				else
				{
					// Inactive rows, and arrows at a limit, stay at the fixed 20×30 size.
					m_SubImages[0].rectTransform.sizeDelta = new Vector2(20.0f,30.0f);
				}
				if(isActive && bR)
				{
					m_SubImages[1].rectTransform.sizeDelta = new Vector2(a,a * 1.5f);
				}
				else
				{
					m_SubImages[1].rectTransform.sizeDelta = new Vector2(20.0f,30.0f);
				}
			}
		}
		
		m_Timer += Time.deltaTime * 60.0f;
		
	}
	/// <summary>
	/// Pushes the fade state to the transform and the material copy; StartFade also calls it so the
	/// first frame is already placed.
	/// </summary>
	private	void		RefresFade()
	{
		if(m_FadeSpd > 0.0f)
		{
			// Quadratic slide-in: at m_Fade 0 the panel is 64 units right of its start, at 0.5 it
			// is 16 right, and at 1 it is at the start.
			transform.SetLocalPosX(m_StartPos.x + 64.0f * (1.0f - m_Fade) * (1.0f - m_Fade));
		}
		else
		{
			transform.SetLocalPosX(m_StartPos.x);
		}
		
		//	シェーダーに情報貼り付け
		if(m_MaterialInstance)
		{
			m_MaterialInstance.SetFloat("_FadeVal",1.0f - m_Fade);
			// 0 while fading in, 1 otherwise.
			m_MaterialInstance.SetFloat("_FadeRev",m_FadeSpd > 0.0f ? 0.0f : 1.0f);
			// A submitted row blinks: timer bit 2 flips every 4 frames, giving brightness 2 for
			// four frames and the active or dim colour for the next four.
			if(isSubmit && (((int)m_Timer & 4) == 0 ))
			{
				float i = 2.0f;
				m_MaterialInstance.SetColor("_MainColor",new Color(i,i,i,1.0f));
			}
			else if(isActive)
			{
				// The active row glows between 0.85 and 1.15 over 64 frames; inactive rows are
				// dimmed to 0.6.
				float i = Mathf.Sin(Mathf.PI*2.0f * ((int)m_Timer & 63) / 64.0f) * 0.15f + 1.0f;
				m_MaterialInstance.SetColor("_MainColor",new Color(i,i,i,1.0f));
			}
			else
			{
				m_MaterialInstance.SetColor("_MainColor",new Color(0.6f,0.6f,0.6f,1.0f));
			}
		}
	}
	//	フェード開始処理
	public	void		StartFade(int Frame,int DelayFrame = 0)
	{
		// A positive frame count clears the submit blink before fading in.
		if(Frame > 0)
		{
			SetSubmit(false);
		}
		m_FadeDelay = DelayFrame;
		// Speed is 1/Frame per 60 Hz frame, so a negative count gives a fade-out.
		m_FadeSpd   = 1.0f / Frame;
		RefresFade();
	}
	public	bool		FadeSync()
	{
		// True once Update has clamped the fade, and also before any fade starts; owners poll it
		// to wait.
		return m_FadeSpd == 0.0f;
	}
	public	void		SetActive(bool sw)
	{
		isActive = sw;
	}
	public	void		SetSubmit(bool sw)
	{
		isSubmit = sw;
	}
	public	float		GetCursorPosX()
	{
		// Sits left of the panel by half the image width plus 92, scaled by both x scales;
		// example: width 200 at scale 1 gives localPosition.x − 192.
		return transform.localPosition.x - (m_Image.rectTransform.sizeDelta.x * 0.5f + 92.0f) * m_Image.rectTransform.localScale.x * transform.localScale.x;
	}
	public	void		SetValue(int Val)
	{
		m_Value = Val;
		RefreshSub();
	}
	public	void		SetKeyCode(KeyCode KeyCode)
	{
		m_KeyCode = KeyCode;
		RefreshSub();
	}
	public	int			GetValue()
	{
		return m_Value;
	}
	public	KeyCode		GetKeyCode()
	{
		return m_KeyCode;
	}
}

/// <summary>
/// Table of keys that can be captured, each with a Japanese and a US caption; a missing US caption
/// reuses the Japanese one.
/// </summary>
public class KeyAssign
{
	public	KeyCode		m_KeyCode;
	public	string		m_JpCaption;
	public	string		m_UsCaption;
	
	public					KeyAssign(KeyCode KeyCode,string JpCaption,string UsCaption = null)
	{
		m_KeyCode   = KeyCode;
		m_JpCaption = JpCaption;
		m_UsCaption = UsCaption;
		if(UsCaption == null)
		{
			m_UsCaption = JpCaption;
		}
	}
	
	/// <summary>
	/// Scans in table order and returns the first listed key pressed this frame, or None; keys
	/// outside the table are never returned.
	/// </summary>
	public	static	KeyCode	GetKeyCode()
	{
		for(int i = 0;i < Tbl.Length;i++)
		{
			if(Input.GetKeyDown(Tbl[i].m_KeyCode))
			{
				return Tbl[i].m_KeyCode;
			}
		}
		return KeyCode.None;
	}
	/// <summary>
	/// Picks the JP caption when m_AutoMode is JP and the US caption otherwise; returns null for
	/// keys not in the table.
	/// </summary>
	public	static	string	KeyCode2Caption(KeyCode KeyCode)
	{
		for(int i = 0;i < Tbl.Length;i++)
		{
			if(Tbl[i].m_KeyCode == KeyCode)
			{
				return LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.JP ? Tbl[i].m_JpCaption : Tbl[i].m_UsCaption;
			}
		}
		return null;
	}
	
	static	KeyAssign[]	Tbl = new KeyAssign[]
	{
		new KeyAssign(KeyCode.A,"A"),
		new KeyAssign(KeyCode.B,"B"),
		new KeyAssign(KeyCode.C,"C"),
		new KeyAssign(KeyCode.D,"D"),
		new KeyAssign(KeyCode.E,"E"),
		new KeyAssign(KeyCode.F,"F"),
		new KeyAssign(KeyCode.G,"G"),
		new KeyAssign(KeyCode.H,"H"),
		new KeyAssign(KeyCode.I,"I"),
		new KeyAssign(KeyCode.J,"J"),
		new KeyAssign(KeyCode.K,"K"),
		new KeyAssign(KeyCode.L,"L"),
		new KeyAssign(KeyCode.M,"M"),
		new KeyAssign(KeyCode.N,"N"),
		new KeyAssign(KeyCode.O,"O"),
		new KeyAssign(KeyCode.P,"P"),
		new KeyAssign(KeyCode.Q,"Q"),
		new KeyAssign(KeyCode.R,"R"),
		new KeyAssign(KeyCode.S,"S"),
		new KeyAssign(KeyCode.T,"T"),
		new KeyAssign(KeyCode.U,"U"),
		new KeyAssign(KeyCode.V,"V"),
		new KeyAssign(KeyCode.W,"W"),
		new KeyAssign(KeyCode.X,"X"),
		new KeyAssign(KeyCode.Y,"Y"),
		new KeyAssign(KeyCode.Z,"Z"),
		new KeyAssign(KeyCode.Alpha1,"1"),
		new KeyAssign(KeyCode.Alpha2,"2"),
		new KeyAssign(KeyCode.Alpha3,"3"),
		new KeyAssign(KeyCode.Alpha4,"4"),
		new KeyAssign(KeyCode.Alpha5,"5"),
		new KeyAssign(KeyCode.Alpha6,"6"),
		new KeyAssign(KeyCode.Alpha7,"7"),
		new KeyAssign(KeyCode.Alpha8,"8"),
		new KeyAssign(KeyCode.Alpha9,"9"),
		new KeyAssign(KeyCode.Alpha0,"0"),
		new KeyAssign(KeyCode.Minus,"-"),
		new KeyAssign(KeyCode.Quote,"^","'"),
		new KeyAssign(KeyCode.BackQuote,"@","`"),
		new KeyAssign(KeyCode.LeftBracket,"["),
		new KeyAssign(KeyCode.Equals,";","="),
		new KeyAssign(KeyCode.Semicolon,":",";"),
		new KeyAssign(KeyCode.RightBracket,"]"),
		new KeyAssign(KeyCode.Comma,","),
		new KeyAssign(KeyCode.Period,"."),
		new KeyAssign(KeyCode.Slash,"/"),
		new KeyAssign(KeyCode.Backslash,"\\"),
		new KeyAssign(KeyCode.Space,"Space"),
	};
}
