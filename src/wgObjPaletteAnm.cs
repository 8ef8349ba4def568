/*
 * Animates a render texture that starts as a copy of a source texture by rewriting small runs of
 * its pixels each game step. OnEnable creates the drawing material and, after the end of the
 * frame, blits the source into the target; Update and _Step blit again whenever the render texture
 * has been lost. _Step advances m_Timer and, by m_Mode, copies source runs with CopyTex, sets
 * single pixels with PSetTex, or blends two source runs with CopyTexBlend.
 */
using UnityEngine;
using System.Collections;

// 経過フレームによって描画結果を変えられるレンダーテクスチャ
[ExecuteInEditMode]
public class wgObjPaletteAnm : wgObjBase
{
	public enum MODE
	{
		Nop,
		CommonBar,
		CommonItem,
		CommonDrone,

		St1_ = 100,
		St2_ = 200,
		St4_2 = 420,
		St8_3 = 830,
		St8_3Flash = 831,
		St5 = 500,
		St4_Boss = 430,
		St3_Boss = 330,
		St3_BossFlash = 331,
		St2_Boss = 230,
		St7_1 = 710,
		St6_Boss = 630,
		St7_3BossOff = 730,
		St7_3BossOn = 731,
	}
	public Texture2D	m_SorceTex;
	public RenderTexture m_TargetTex;
	public MODE m_Mode = MODE.Nop;

	int	m_Timer;
	float	m_Fade;

	[HideInInspector]
	public Texture2D	m_WhiteTex;
	public Shader	m_SFCPalDrawTextureShader;
	public Material	m_SFCDrawTextureMaterial;

	void Reset()
	{
	}
	
	public void OnEnable()
	{
		StartCoroutine("InitRenderTextureSeq");

		m_SFCDrawTextureMaterial = new Material( m_SFCPalDrawTextureShader );
	}
	
	void OnDestroy()
	{
		if( m_SFCDrawTextureMaterial )
		{
			DestroyImmediate( m_SFCDrawTextureMaterial );
		}
	}

	IEnumerator InitRenderTextureSeq()
	{
		yield return new WaitForEndOfFrame();

		InitRenderTexture();
	}

	void InitRenderTexture()
	{
		// A size mismatch only logs and pauses the editor; the blit below still runs.
		if( m_TargetTex.width != m_SorceTex.width || m_TargetTex.height != m_SorceTex.height)
		{
			string	ErrStr = "m_SorceTex:" + m_SorceTex.name + " m_TargetTex:" + m_TargetTex.name;
			Debug.LogError("レンダーテクスチャのサイズは事前に合わせる必要があります" + ErrStr);
			Debug.Break();
		}

		if( !m_TargetTex.IsCreated() )
		{
			m_TargetTex.Create();
		}

		if( m_TargetTex.IsCreated() )
		{
			RenderTexture.active = m_TargetTex;
			Graphics.Blit(m_SorceTex, m_TargetTex);
		}
	}

	public override void _Init()
	{
		base._Init();

		m_ApplyPosBackUp = false;
	}

	public void PSetTex( int TexX, int TexY, Color Col )
	{
		Color	NewCol = Col * 0.5f;
		NewCol.a = Col.a;
		RenderTexture.active = m_TargetTex;
		GL.PushMatrix();
		// The pixel matrix has its top at 0, so the row is flipped: on a 16-pixel-high target,
		// TexY 0 is drawn at y 15.
		GL.LoadPixelMatrix(0, m_TargetTex.width, m_TargetTex.height, 0);
		m_SFCDrawTextureMaterial.SetColor("_Color", Col);
		Graphics.DrawTexture ( new Rect( TexX, m_TargetTex.height - TexY - 1, 1, 1 ), m_WhiteTex, new Rect( 0, 0, 1, 1 ), 0, 0, 0, 0, Col , m_SFCDrawTextureMaterial );
		GL.PopMatrix();
		RenderTexture.active = null;
	}

	/// <summary>
	/// Reads source pixels on the CPU, so m_SorceTex must be readable; Alp 0 gives run A, 1 gives
	/// run B, and each blended pixel costs one PSetTex draw.
	/// </summary>
	public void CopyTexBlend( int TexX, int TexY, int STexXA, int STexYA, int STexXB, int STexYB, int Width, float Alp )
	{
		for( int xc = 0; xc < Width; xc++ )
		{
			Color	SorceColA = m_SorceTex.GetPixel(STexXA + xc, STexYA);
			Color	SorceColB = m_SorceTex.GetPixel(STexXB + xc, STexYB);
			Color	SorceCol = Color.Lerp(SorceColA, SorceColB, Alp);
			PSetTex( TexX + xc, TexY, SorceCol );
		}
	}

	public void CopyTex( int TexX, int TexY, int STexX, int STexY, int Width )
	{
		RenderTexture.active = m_TargetTex;
		GL.PushMatrix();
		GL.LoadPixelMatrix(0, m_TargetTex.width, m_TargetTex.height, 0);
		// Source coordinates become UVs: with a 256-wide source, STexX 240 and Width 16 give u
		// 0.9375 and width 0.0625, one texel row high.
		float	TSTX = (float)STexX / m_SorceTex.width;
		float	TSTY = (float)STexY / m_SorceTex.height;
		float	TWidth = (float)Width / m_SorceTex.width;
		float	THeight = 1.0f / m_SorceTex.height;
		m_SFCDrawTextureMaterial.SetColor("_Color", new Color(1,1,1,1));
		Graphics.DrawTexture ( new Rect( TexX, m_TargetTex.height - TexY - 1, Width, 1 ), m_SorceTex, new Rect( TSTX, TSTY, TWidth, THeight ), 0, 0, 0, 0, m_SFCDrawTextureMaterial );
 		GL.PopMatrix();
		RenderTexture.active = null;
 	}
	
	void Update()
	{
		if( !m_TargetTex.IsCreated() )
		{
			Graphics.Blit(m_SorceTex, m_TargetTex);
		}
	}

	public override void _Step()
	{
		if( !m_TargetTex.IsCreated() )
		{
			Graphics.Blit(m_SorceTex, m_TargetTex);
		}

		m_Timer++;

		// St1_ and St2_ have no case here, so they only advance m_Timer.
		switch( m_Mode )
		{
		case MODE.Nop:
			// Holding the timer at 0 means a mode switched to from Nop starts at timer 1.
			m_Timer = 0;
			break;

		case MODE.CommonBar:
			PSetTex( 15, 0, (m_Timer & 8) == 0 ? new Color(0,0.5f,0,1) : new Color(0,1,0.5f,1) );
			break;

		case MODE.CommonItem:
			// The phase steps through 0..15 every 2 steps and 11..15 fall back to 0, so the 6
			// pixels at 246 cycle through source 224..234 and rest on 224 for 12 of every 32
			// steps.
			int	ItemCol = (m_Timer >> 1) & 15;
			if( ItemCol > 10 )
			{
				ItemCol = 0;
			}
			CopyTex( 246, 0, 224 + ItemCol, 0, 6 );
			break;

		case MODE.CommonDrone:
			// Over each 8 steps the 10 pixels at 112 show source 112, 112, 144, 144, 128, 128,
			// 144, 144.
			if( (m_Timer & 2) == 0 )
			{
				CopyTex( 112, 0, (m_Timer & 4) == 0 ? 112 : 128, 0, 10 );
			}
			else
			{
				CopyTex( 112, 0, 144, 0, 10 );
			}
			break;

		case MODE.St4_Boss:
			// Phase 0 paints three 16-pixel runs from source 240. Phase 1 fades the middle run
			// over 60 steps from source 176 to 224, then advances m_Step1. Phase 2 fades pixels
			// 48..95 over 120 steps from source 208..255 to their own source colours and holds
			// there.
			switch(m_Step1)
			{
			case 0:
				CopyTex( 48, 0, 240, 0, 16 );
				CopyTex( 64, 0, 240, 0, 16 );
				CopyTex( 80, 0, 240, 0, 16 );
				m_Fade = 1.0f;
				break;

			case 1:
				m_Fade -= 1.0f / 60;
				if(m_Fade < 0 )
				{
					m_Fade = 1.0f;
					Step1Inc();
					return;
				}
				else
				{
					CopyTex( 48, 0, 240, 0, 16 );
					CopyTex( 80, 0, 240, 0, 16 );
					CopyTexBlend( 64, 0, 224, 0, 176, 0, 16, m_Fade );
				}
				break;

			case 2:
				m_Fade -= 1.0f / 120;
				if(m_Fade < 0 )
				{
					m_Fade = 0;
				}
				CopyTexBlend( 48, 0, 48, 0, 208, 0, 48, m_Fade );
				break;
				
			}
			break;

		case MODE.St4_2:
			CopyTex( 96, 0, ((m_Timer >> 3) & 15) * 16, 1, 8 );
			break;

		case MODE.St8_3:
		case MODE.St8_3Flash:
			CopyTex( 111, 0, ((m_Timer >> 2) & 15) + 240, 0, 1 );
			if( m_Mode == MODE.St8_3Flash )
			{
				if( (m_Timer & 2) == 0)
				{
					CopyTex( 111, 0, 15, 0, 1 );
				}
			}
			break;

		case MODE.St5:
			{
				// RH is 0, 1 or 2 over a 64-step sine: timer 0 gives sin 0, so 1; timer 16 gives
				// about 1, so 2; timer 47 gives about -1, so 0.
				int	RH = Mathf.RoundToInt( Mathf.Sin( Mathf.PI * 2 * (m_Timer & 63) / 63 ) ) + 1;
				CopyTex(	76, 0, RH + 227, 0, 1 );
				CopyTex(	77, 0, RH + 229, 0, 1 );
				CopyTex(	78, 0, RH + 231, 0, 1 );
				CopyTex(	108, 0, RH + 243, 0, 1 );
				CopyTex(	109, 0, RH + 245, 0, 1 );
				CopyTex(	110, 0, RH + 247, 0, 1 );
			}
			break;

		case MODE.St3_Boss:
		case MODE.St3_BossFlash:
			{
				// T runs 0..1 over 64 steps and TR swings 0..1 with it; the flash form blends
				// pixel 63 eight times as fast.
				float	T = (m_Timer & 63) / 63.0f;
				float	TR = Mathf.Sin( Mathf.PI * 2 * T ) * 0.5f + 0.5f;

				CopyTexBlend( 56, 0, 56, 0, 104, 0, 7, TR );

				CopyTex( 92, 0, 88 + (m_Timer & 6), 0, 2 );

				if( m_Mode == MODE.St3_Boss )
				{
					CopyTexBlend( 63, 0, 63, 0, 250, 0, 1, TR );
				}
				if( m_Mode == MODE.St3_BossFlash )
				{
					float	TR2 = Mathf.Sin( Mathf.PI * 2 * 8 * T ) * 0.5f + 0.5f;
					CopyTexBlend( 63, 0, 236, 0, 239, 0, 1, TR2 );
				}
			}
			break;

		case MODE.St2_Boss:
			CopyTex( 62, 0, 236 + (m_Timer & 3), 0, 1 );
			CopyTex( 63, 0, 240 + ((m_Timer >> 1) & 15), 0, 1 );
			break;

		case MODE.St7_1:
			CopyTex( 14, 0, 216 + ((m_Timer >> 3) & 7), 0, 1 );
			CopyTex( 46, 0, 232 + ((m_Timer >> 3) & 7), 0, 1 );
			CopyTex( 78, 0, 248 + ((m_Timer >> 3) & 7), 0, 1 );
			break;

		case MODE.St6_Boss:
			// Bit 1 of the timer swaps each pair every 2 steps between its own source colours and
			// source 7, 23 or 29.
			CopyTex( 87, 0, ((m_Timer >> 1) & 1) != 0 ? 7 : 87, 0, 2 );
			CopyTex( 103, 0, ((m_Timer >> 1) & 1) != 0 ? 7 : 103, 0, 2 );
			CopyTex( 135, 0, ((m_Timer >> 1) & 1) != 0 ? 135 : 23, 0, 2 );
			CopyTex( 141, 0, ((m_Timer >> 1) & 1) != 0 ? 141 : 29, 0, 2 );
			break;

		case MODE.St7_3BossOff:
			CopyTex( 30, 0, 30, 0, 1 );
			break;

		case MODE.St7_3BossOn:
			CopyTex( 30, 0, 204 + ((m_Timer >> 2) & 3), 0, 1 );
			break;
		}
	}
}
