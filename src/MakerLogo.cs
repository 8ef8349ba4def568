/*
 * Plays the startup logo sequence, a state machine in Update that shows three logo images in turn.
 * Each logo fades in from a white overlay, holds, then fades out, except the last, which fades to
 * black. m_Step and m_Timer are the shared state, and each stage resets m_Timer when it advances.
 * Most stages let a submit press jump ahead through SkipStep. The first step starts sound, save
 * data and networking, and the final step waits until they report ready before loading the Title
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MakerLogo: MonoBehaviour
{
    /// <summary>
    /// Durations are in seconds. With these values an unskipped logo takes 0.75 + 1.5 + 0.75 = 3
    /// seconds.
    /// </summary>
    private const float DFadeInTime = 0.75f;
    private const float DFadeWaitTime = 1.5f;
    private const float DFadeOutTime = 0.75f;
	public Image m_BackGround;
	public Image m_MelnotixInc;
	public Image m_MelnotixLanlevex;
	public Image m_BelberaProject;
	public Image m_FadePanel;
	private Step m_Step;
	private float m_Timer;
	
	private Common.InputManager m_Input = new Common.InputManager();
	
	/// <summary>
	/// Several cases advance with m_Step++, so reordering or inserting members changes which stage
	/// follows.
	/// </summary>
	private enum Step
	{
		Init ,
		BackOut ,
		IncIn ,
		IncWait ,
		IncOut ,
		NaIn ,
		NaWait ,
		NaOut ,
		BelberaIn ,
		BelberaWait ,
		BelberaOut ,
		Exit
	}
	
	void
	Awake()
	{
		Common.LoadScene();
	}
	
	private void Start()
	{
		m_BackGround . gameObject . SetActive(true);
		m_MelnotixInc . gameObject . SetActive(true);
		m_MelnotixLanlevex . gameObject . SetActive(true);
		m_BelberaProject . gameObject . SetActive(true);
		m_FadePanel . gameObject . SetActive(true);
	}
	
	/// <summary>
	/// Disables the background and all three logo images, then enables only the given one. The fade
	/// panel is not touched.
	/// </summary>
	private void EnableImamge(Image img)
	{
		m_BackGround.enabled = false;
		m_MelnotixInc.enabled = false;
		m_MelnotixLanlevex.enabled = false;
		m_BelberaProject.enabled = false;
		img.enabled = true;
	}

	/// <summary>
	/// Clamps to 0..1 so timer overshoot stays in range; for example 1 - 0.9/0.75 becomes 0.
	/// </summary>
	private void SetWhiteFade(float Fade)
	{
		Fade = Mathf.Min(1.0f, Fade);
		Fade = Mathf.Max(0.0f, Fade);
		Color c = new Color(1.0f, 1.0f, 1.0f, Fade);
		m_FadePanel.color = c;
	}

	private void SetBlackFade(float Fade)
	{
		Fade = Mathf.Min(1.0f, Fade);
		Fade = Mathf.Max(0.0f, Fade);
		Color c = new Color(0.0f, 0.0f, 0.0f, Fade);
		m_FadePanel.color = c;
	}

	/// <summary>
	/// On a submit press, jumps to the given stage with a fresh timer. The caller then returns, so
	/// that frame's stage does no more work.
	/// </summary>
	private bool SkipStep(Step step)
	{
		if(m_Input.TrgSubmit())
		{
			m_Step = step;
			m_Timer = 0f;
			return true;
		}
		return false;
	}
	
	private void Update()
	{
		// The timer advances before the switch, so a stage entered by goto case in the same frame
		// starts from zero.
		m_Timer += Time.deltaTime;
		switch(m_Step)
		{
		case Step.Init:
			SoundManager.Initialize();
			SaveDataManager.Load();
            NetManager.Initialize();
            m_FadePanel.enabled = true;
			EnableImamge(m_BackGround);
			SetWhiteFade(0.0f);
			m_Timer = 0.0f;
			m_Step = Step.IncIn;
			goto case Step.IncIn;
		case Step.BackOut:
			EnableImamge(m_BackGround);
			SetWhiteFade(m_Timer / DFadeInTime);
			if(m_Timer > DFadeInTime)
			{
				m_Timer = 0.0f;
				m_Step = Step.IncIn;
				goto case Step.IncIn;
			}
			break;
		case Step.IncIn:
			EnableImamge(m_MelnotixInc);
			// Overlay alpha falls from 1 to 0 across DFadeInTime; at 0.375 seconds it is 0.5.
			SetWhiteFade(1.0f - m_Timer / DFadeInTime);
			if(m_Timer > DFadeInTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.IncWait))
			{
				return;
			}
			break;
		case Step.IncWait:
			EnableImamge(m_MelnotixInc);
			SetWhiteFade(0f);
			if(m_Timer > DFadeWaitTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.NaWait))
			{
				return;
			}
			break;
		case Step.IncOut:
			EnableImamge(m_MelnotixInc);
			SetWhiteFade(m_Timer / DFadeOutTime);
			if(m_Timer > DFadeOutTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.NaWait))
			{
				return;
			}
			break;
		case Step.NaIn:
			EnableImamge(m_MelnotixLanlevex);
			SetWhiteFade(1.0f - m_Timer / DFadeInTime);
			if(m_Timer > DFadeInTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.NaWait))
			{
				return;
			}
			break;
		case Step.NaWait:
			EnableImamge(m_MelnotixLanlevex);
			SetWhiteFade(0f);
			if(m_Timer > DFadeWaitTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.BelberaWait))
			{
				return;
			}
			break;
		case Step.NaOut:		
			EnableImamge(m_MelnotixLanlevex);
			SetWhiteFade(m_Timer / DFadeOutTime);
			if(m_Timer > DFadeOutTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.BelberaWait))
			{
				return;
			}
			break;
		case Step.BelberaIn:
			EnableImamge(m_BelberaProject);
			SetWhiteFade(1.0f - m_Timer / DFadeInTime);
			if(m_Timer > DFadeInTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.BelberaWait))
			{
				return;
			}
			break;
		case Step.BelberaWait:
			EnableImamge(m_BelberaProject);
			SetWhiteFade(0f);
			if(m_Timer > DFadeWaitTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.Exit))
			{
				return;
			}
			break;
		case Step.BelberaOut:
			EnableImamge(m_BelberaProject);
			SetBlackFade(m_Timer / DFadeOutTime);
			if(m_Timer > DFadeOutTime)
			{
				m_Timer = 0.0f;
				m_Step ++;
			}
			if(SkipStep(Step.Exit))
			{
				return;
			}
			break;
		case Step.Exit:
			SetBlackFade(1.0f);
			if(SoundManager.IsInitialized())
			{
				// Loading waits for initialized sound and for save data that is not working. The
				// network indicator stays on while network work continues and is switched off just
				// before the scene change.
				if(SaveDataManager.state != SaveDataSys.State.Working)
				{
					Common.EnableNetworkAnm( true );
					if(NetManager.instance.state != NetManager.State.Working)
					{
						Common.EnableNetworkAnm( false );
						Common.RefleshLoadData();
						SceneManager.LoadScene("Title");
					}
				}
			}
			break;
		}
	}
}
