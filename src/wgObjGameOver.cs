/*
 * Runs the game-over sequence as a per-frame state machine on m_Step1, and nothing happens until
 * StartGameOver sets step 1. Steps 1–4 fade out the BGM, fade in a sepia effect on the sub camera,
 * reveal the "GAME OVER" mesh through a mask and then hold. With more than one user it jumps to
 * step 99, which does score entry and then loads the title scene. Otherwise steps 10–12 show a
 * YES/NO continue prompt driven by the left, right and submit triggers. YES (step 20) reloads
 * player select, and NO (step 30) saves the score and returns to the title. m_Fade is reused by
 * every step as a 0–1 progress value, and every step but 0 re-requests the GameOver pause each
 * frame.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class wgObjGameOver : wgObjBase
{
    public MeshRenderer	m_MeshRendererA;
	public MeshRenderer	m_MeshRendererB;
	public MeshRenderer	m_MeshRendererFlash;
    public Camera		m_SubCamera;
	
	/// <summary>
	/// Shared progress value whose meaning depends on the step. In step 12 it is the cursor
	/// position: 0 means the YES side is fully selected and 1 the NO side.
	/// </summary>
	private float		m_Fade;
	/// <summary>
	/// Per-frame change of m_Fade in step 12. Its sign also records the current choice: negative is
	/// YES, positive is NO.
	/// </summary>
	private float		m_FadeSpd;

	/// <summary>
	/// Phase timers kept in [0,1) by SelectFlash and DecideFlash.
	/// </summary>
	private float		m_FlashTimerA;
	private float		m_FlashTimerB;

    // Use this for initialization
    public void Start()
    {
	    // All three meshes stay hidden until steps 3, 11 or 12 turn them on.
	    m_MeshRendererA.enabled = false;
	    m_MeshRendererB.enabled = false;
	    m_MeshRendererFlash.enabled = false;
    }

	public override void _Step()
	{
		// Once the sequence has started, the pause is also requested from the object step, not
		// only from Update.
		if( m_Step1 != 0 )
		{
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
		}
	}

	// Update is called once per frame
	public void Update()
    {
		switch( m_Step1 )
		{
		case 0:
			break;
		
		case 1:
			//　ディレクタールーチン
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			SoundManager.StopByCategory(SoundCategory.BGM, 1.0f);
			GameMain.EnablePadActive(false);
			m_Fade = 1;
			Step1Inc();
			break;

		case 2:
			//　セピアかけて
			{
				wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
				wgImageEffectSepia _Sepia = m_SubCamera.GetComponent<wgImageEffectSepia>();
				_Sepia.enabled = true;
				_Sepia.m_Fade = 1.0f-m_Fade;
				// Drops by 1/100 per frame at 60 fps. The sepia strength 1-m_Fade therefore
				// reaches full after about 100 frames, and then the sound plays.
				m_Fade -= Time.deltaTime*60/100;
				if( m_Fade <= 0 )
				{
					_Sepia.m_Fade = 1;
					SoundManager.StartSound( 15 );
					m_Fade = 0;
					Step1Inc();
				}
			}
			break;

		case 3:
			//　「GAME OVER」出して
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			m_MeshRendererA.enabled = true;
			wgTransformExtension.SetPosY( m_MeshRendererA.transform, -256 );
			// The mask uses m_Fade*2, so the text is fully revealed about halfway through the
			// 180-frame rise. It is set exactly to 1 on exit.
			m_MeshRendererA.material.SetFloat( "_MaskVal", m_Fade*2);
			m_MeshRendererA.material.SetFloat( "_MaskRev", 0);
			m_MeshRendererB.enabled = false;
			m_Fade += Time.deltaTime*60/180;
			if( m_Fade >= 1 )
			{
				m_MeshRendererA.material.SetFloat( "_MaskVal", 1);
				m_Fade = 1;
				Step1Inc();
			}
			break;
		
		case 4:
			//　ちょっと時間を置いてから
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			// m_Fade arrives here at 1 and loses 1/120 per frame, which gives a hold of about two
			// seconds at 60 fps.
			m_Fade -= Time.deltaTime*60/120;
			if( m_Fade <= 0 )
			{
				// Multi-user games skip the continue prompt entirely.
				if( GameMain.GetUserCount() > 1 )
				{
					Step1Set(99);	//　スコアエントリのみにして終了させる
				}
				else
				{
					Step1Set(10);	//　続けるかどうかを聴く
				}
			}
			break;

		case 10:
			//　ディレクタールーチン
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			m_Fade = 1;
			Step1Inc();
			break;

		case 11:
			//　「GAME OVER」YES/NO 出して
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			SelectFlash();
			
			m_MeshRendererA.enabled = true;
			wgTransformExtension.SetPosY( m_MeshRendererA.transform, -256 );
			// Both meshes are unmasked as m_Fade falls from 1 to 0 over about 30 frames. A and B
			// use opposite _MaskRev settings.
			m_MeshRendererA.material.SetFloat( "_MaskVal", m_Fade*1);
			m_MeshRendererA.material.SetFloat( "_MaskRev", 0);
			m_MeshRendererB.enabled = true;
			wgTransformExtension.SetPosY( m_MeshRendererB.transform, 0 );
			m_MeshRendererB.material.SetFloat( "_MaskVal", m_Fade*1);
			m_MeshRendererB.material.SetFloat( "_MaskRev", 1);

			m_Fade -= Time.deltaTime*60/30;
			if( m_Fade <= 0 )
			{
				wgTransformExtension.SetPosY( m_MeshRendererA.transform, 256 );
				m_MeshRendererA.material.SetFloat( "_MaskVal", 0);
				m_MeshRendererB.material.SetFloat( "_MaskVal", 0);

				m_Fade = 0;
				// Starting at m_Fade 0 with a negative speed makes step 12 open with YES selected.
				m_FadeSpd = -1;
				
				Common.SetButtonCaptionOK();
				
				Step1Inc();
			}
			break;
		
		case 12:
			//　継続か終了か待つ
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			SelectFlash();

			m_MeshRendererA.material.SetFloat( "_MaskVal", m_Fade);
			m_MeshRendererB.material.SetFloat( "_MaskVal", m_Fade);
			
			// On the YES side m_Fade keeps moving by the negative speed only while it is still >=
			// 0, so it stops just below 0. For example, after a left press m_Fade is 1 and the
			// speed is about -0.1 per frame (30/3 is integer 10), so it crosses 0 in about 11
			// frames.
			if( m_FadeSpd < 0 )
			{
				Common.SetCaptionText("ContinueCaptionYes",-400);

				if( m_Fade >= 0 )
				{
					m_Fade += m_FadeSpd;
				}

				// A right press switches to NO: m_Fade restarts at 0 and climbs by about 0.1 per
				// frame until it passes 1.
				if( Common.TrgRight )
				{
					SoundManager.StartSound(16388);
					m_Fade = 0;
					m_FadeSpd = Time.deltaTime*60/(30/3);
				}
			}
			else
			{
				Common.SetCaptionText("ContinueCaptionNo",-400);
				
				if( m_Fade <= 1 )
				{
					m_Fade += m_FadeSpd;
				}
				
				if( Common.TrgLeft )
				{
					SoundManager.StartSound(16388);
					m_Fade = 1;
					m_FadeSpd = -(Time.deltaTime*60)/(30/3);
				}
			}

			// Submit is only accepted once the slide has finished, with m_Fade <= 0 for YES or >=
			// 1 for NO. During the roughly 10-frame transition it is ignored.
			if( Common.TrgSubmit )
			{
				if( m_FadeSpd < 0 && m_Fade <= 0 )
				{
					SoundManager.StartSound(16389);
					m_MeshRendererFlash.enabled = true;
					// The flash mesh goes to x=-128 for the YES choice; the NO branch below uses
					// 128.
					wgTransformExtension.SetPosX( m_MeshRendererFlash.transform, -128 );
					Common.SetCaptionText(string.Empty,-400);
					Common.ClearButtonCaption();
					Common.SubFadeOut( 2, Color.white );
					Step1Set(20);
					break;
				}
				else if( m_FadeSpd > 0 && m_Fade >= 1 )
				{
					SoundManager.StartSound(16389);
					m_MeshRendererFlash.enabled = true;
					wgTransformExtension.SetPosX( m_MeshRendererFlash.transform, 128 );
					Common.SetCaptionText(string.Empty,-400);
					Common.ClearButtonCaption();
					Common.SubFadeOut( 2, Color.black );
					// Score entry is started here only when GameMain.m_isContinue is false.
					if (!GameMain.m_isContinue )
					{
						Common.ScoreEntryAndSave(true, true);
					}
					Step1Set(30);
					break;
				}
			}
			break;

		case 20:
			//　おさらば
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			DecideFlash();
			SelectFlash();
			if( Common.FadeSync() )
			{
				// Runs only after the white fade completes. It marks the run as continued and
				// clears isGameOver on all four player slots before the scene loads.
				GameMain.m_isContinue = true;
				for( int i = 0; i < 4; ++i )
				{
					GameMain.GetPlayerInfo(i).isGameOver = false;
				}
				GameMain.InitContine();
				UnityEngine.SceneManagement.SceneManager.LoadScene("PlayerSelectSingle");
			}
			break;

		case 30:
			//　ゲームオーバateだ
			{
				wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
				DecideFlash();
				SelectFlash();
				// Waits first for the save to report completion (false), then for the fade, before
				// loading the title.
				if( Common.ScoreEntryAndSaveSync() == false )
				{
					// スコア保存完了
					if( Common.FadeSync() )
					{
						UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
					}
				}
			}
			break;

		case 99:
			//　時間ちょい待ちスコアだけ実行
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			m_Fade = 1;
			// Runs for one frame: it starts the black fade and score entry together, and step 100
			// then polls both.
			Common.SubFadeOut( 2, Color.black );
			Common.ScoreEntryAndSave(true, true);
			Step1Inc();
			break;

		case 100:
			// スコア保存完了
			wgObjSys.Pause( wgObjSys.PAUSE_MASK.GameOver );
			if( Common.ScoreEntryAndSaveSync() == false )
			{
				if( Common.FadeSync() )
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
				}
			}
			break;
		}
    }

	private void SelectFlash()
	{
		const float	flashSpd = 32;

		// Advances 1/32 per frame and drops the integer part, so it wraps every 32 frames at 60
		// fps. The sine below turns it into a grey tint swinging between 0 and 1.
		m_FlashTimerA += Time.deltaTime*60/flashSpd;
		m_FlashTimerA -= (int)m_FlashTimerA;
		
		//　選択中のカラー変更
		float _val = Mathf.Sin( Mathf.PI*2*m_FlashTimerA )*0.5f+0.5f;
		m_MeshRendererA.material.SetColor( "_TintColor", new Color( _val, _val, _val, 1 ) );
		m_MeshRendererB.material.SetColor( "_TintColor", new Color( _val, _val, _val, 1 ) );
	}

	private void DecideFlash()
	{
		const float	flashSpd = 4;

		// Wraps every 4 frames. Alpha is 1 only in the upper half of the cycle, so the flash mesh
		// blinks on and off about every 2 frames.
		m_FlashTimerB += Time.deltaTime*60/flashSpd;
		m_FlashTimerB -= (int)m_FlashTimerB;
		
		//　選択中のカラー変更
		Color _col = m_MeshRendererFlash.material.GetColor( "_Color" );
		_col.a =  ( m_FlashTimerB > 0.5f )?  1 : 0;
		m_MeshRendererFlash.material.SetColor( "_Color", _col );
	}
	
	public void StartGameOver()
	{
		Step1Set(1);
	}
}
