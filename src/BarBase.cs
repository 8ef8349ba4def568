/*
 * Drives the heads-up bar: countdown digits, per-player panels, shared life and score text in
 * multiplayer, and the stage fade masks with camera bloom. Setters such as SetStageFade,
 * FlashTimer and the player setters only store values; AllReflesh applies them and refreshes every
 * panel, so nothing changes on screen until it runs. Start picks the title-demo or play layout and
 * caches the camera's Bloom, which may be absent.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BarBase : MonoBehaviour
{
	private delegate void BarPlayerCallFunc(BarPlayer Player);

	public Camera m_Camera;

	public BarTimer m_BarTimer;

	public GameObject m_StageFadeMaskA;

	public GameObject m_MaskL;

	public GameObject m_MaskR;

	public GameObject m_StageFadeMaskB;

	public GameObject m_MultiPlayer;

	public SFCGAsciiRenderer m_MultiPlayerLife;

	public SFCGAsciiRenderer m_MultiPlayerScore;

	public AnimationCurve m_FadeCurve;

	public AnimationCurve m_FadeBloomCurve;

	public BarPlayer[] m_BarPlayer = new BarPlayer[4];

	public MeshRenderer m_RenderTex;

	public MeshRenderer m_RenderTexMask;

	public MeshRenderer m_WildGunsLogo;

	private Bloom m_Bloom;

	private float m_FlashTimer;

	private float m_StageFade;

	private int m_StageFadeType;

	private void Start()
	{
		if (GameMain.isTitleDemo && !GameMain.isReplayRecMode)
		{
			m_RenderTex.transform.SetPosY(-16f);
			m_RenderTexMask.enabled = true;
			m_WildGunsLogo.enabled = true;
			base.gameObject.SetActive(false);
		}
		else
		{
			m_WildGunsLogo.enabled = false;
		}
		if (GameMain.m_StartPlayerNum > 1)
		{
			m_MultiPlayer.SetActive(true);
		}
		else
		{
			m_MultiPlayer.SetActive(false);
		}
		m_Bloom = m_Camera.GetComponent<Bloom>();
		// m_StageFadeType is still 0 here, so this opens with mask A and bloom at the curves'
		// values for 1.
		RefreshStageFade(1f);
	}

	private void Update()
	{
	}

	public void SetTimer(float Time)
	{
		// Rounds up, then writes two digits offset by 20 into the sprite numbers: 12.3 becomes 13,
		// giving ones sprite 23 and tens sprite 21; 100 shows as 00.
		int num = Mathf.CeilToInt(Time);
		m_BarTimer.m_Keta[0].m_SpriteNum = num % 10 + 20;
		m_BarTimer.m_Keta[1].m_SpriteNum = num / 10 % 10 + 20;
	}

	public void FlashTimer(float Time = 8f)
	{
		m_FlashTimer = Time;
	}

	public BarPlayer GetBarPlayer(int PlIndex)
	{
		if (PlIndex >= m_BarPlayer.Length)
		{
			return null;
		}
		return m_BarPlayer[PlIndex];
	}

	private void BarPlayerCall(int PlIndex, BarPlayerCallFunc Func)
	{
		// Indexes past the array end and empty slots are ignored.
		if (PlIndex >= m_BarPlayer.Length || m_BarPlayer[PlIndex] == null)
		{
			return;
		}
		Func(m_BarPlayer[PlIndex]);
	}

	public void SetPlayerWindow(int PlIndex, BarPlayer.WindowType Type)
	{
		BarPlayerCall(PlIndex, delegate(BarPlayer Player)
		{
			Player.SetWindow(Type);
		});
	}

	public void SetPlayerBullet(int PlIndex, int Bullet)
	{
		BarPlayerCall(PlIndex, delegate(BarPlayer Player)
		{
			Player.SetBullet(Bullet);
		});
	}

	public void SetStageFade(int Type, float Val)
	{
		m_StageFade = Val;
		m_StageFadeType = Type;
	}

	public void RefreshStageFade(float Val)
	{
		// Zero hides both masks and turns bloom off; nonzero values activate only the mask chosen
		// by the stored type (0: mask A plus bloom, 1: mask B).
		if (Val == 0f)
		{
			m_StageFadeMaskA.SetActive(false);
			m_StageFadeMaskB.SetActive(false);
			if ((bool)m_Bloom)
			{
				m_Bloom.enabled = false;
			}
			return;
		}
		switch (m_StageFadeType)
		{
		case 0:
			m_StageFadeMaskA.SetActive(true);
			if ((bool)m_Bloom)
			{
				m_Bloom.enabled = true;
			}
			break;
		case 1:
			m_StageFadeMaskB.SetActive(true);
			break;
		}
		float num = m_FadeCurve.Evaluate(Val);
		// The side masks close inward as the curve rises: at curve 0 they sit at plus or minus
		// 0.75 screen widths, and at curve 1 both reach x 0.
		m_MaskL.transform.SetPosX(-0.75f * GameMain.ScrW * (1f - num));
		m_MaskR.transform.SetPosX(0.75f * GameMain.ScrW * (1f - num));
		if ((bool)m_Bloom)
		{
			m_Bloom.bloomIntensity = m_FadeBloomCurve.Evaluate(Val) * 25f;
		}
		m_StageFadeMaskB.GetComponent<Renderer>().material.color = new Vector4(0f, 0f, 0f, Val);
	}

	public void AllReflesh()
	{
		if (m_FlashTimer > 0f)
		{
			// The sprite follows the remaining count halved with integer division: starting from
			// 8, successive calls show 131, 131, 130, 130, 129, 129, 128, 128, and the next call
			// hides the flash.
			m_FlashTimer -= 1f;
			m_BarTimer.m_Flash.enabled = true;
			m_BarTimer.m_Flash.GetComponent<SFCGSpriteRenderer>().m_SpriteNum = 128 + (int)m_FlashTimer / 2;
		}
		else
		{
			m_BarTimer.m_Flash.enabled = false;
		}
		BarPlayer[] barPlayer = m_BarPlayer;
		foreach (BarPlayer barPlayer2 in barPlayer)
		{
			if ((bool)barPlayer2)
			{
				barPlayer2._Reflesh();
			}
		}
		m_MultiPlayerLife.m_Text = GameMain.m_TotalPlayerStock.Get().ToString();
		int num = (int)GameMain.m_TotalScore;
		if (num > 99999990)
		{
			num = 99999990;
		}
		m_MultiPlayerScore.m_Text = num.ToString();
		RefreshStageFade(m_StageFade);
	}
}
