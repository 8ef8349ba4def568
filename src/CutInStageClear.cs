/*
 * Runs the stage-clear results screen. Start takes the bonuses, score, player count and each
 * player's character and color from GameMain, or keeps the field defaults outside a game, then
 * shows the matching mask and character strips and starts StartSeq. StartSeq slides the characters
 * in, fades the black cover out and counts both bonuses into the score. It then awards lives for
 * each 100000 crossed, writes the score back to GameMain and loads StageSelect after a fade.
 * Update only blinks the extra-life text.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutInStageClear : MonoBehaviour
{
	public enum CharacterType
	{
		Clint = 0,
		Annie = 1,
		Doris = 2,
		Bullet = 3
	}

	public enum GameMode
	{
		Game1p = 0,
		Game2p = 1,
		Game3p = 2,
		Game4p = 3
	}

	[System.Serializable]
	public struct InitCharacter
	{
		public CharacterType m_CharacterType;

		public int m_CharacterColor;
	}

	public GameMode m_GameMode;

	/// <summary>
	/// Needs at least four entries, because in a game Start fills indexes 0 to 3 whatever the
	/// player count.
	/// </summary>
	public InitCharacter[] m_InitCharacter;

	public GameObject[] m_Mask;

	public CutInStageClearChara[] m_Character;

	public Material[] m_CharMaterial;

	public MeshRenderer m_Fade1;

	public MeshRenderer m_Fade2;

	public GameObject m_Result;

	public SFCGAsciiRenderer m_BonusText;

	public SFCGAsciiRenderer m_ItemText;

	public SFCGAsciiRenderer m_ScoreText;

	public SFCGAsciiRenderer m_1UPText;

	private bool m_isCancel;

	private float m_Timer;

	/// <summary>
	/// Kept as-is when GameMain.isInGame is false; StartSeq adds both bonuses into it.
	/// </summary>
	private int m_TotalScore = 193450;

	private int m_ItemBonus = 18;

	private int m_ClearBonus = 200000;

	private void Awake()
	{
		Common.LoadScene();
	}

	private void Start()
	{
		m_ClearBonus = GameMain.m_StageClearBonus;
		if (GameMain.isInGame)
		{
			m_ClearBonus = GameMain.m_StageClearBonus;
			m_ItemBonus = GameMain.m_StageItemBonus;
			if (GameMain.m_StartPlayerNum == 1)
			{
				m_TotalScore = (int)GameMain.GetPlayerInfo(0).m_Score;
			}
			else
			{
				m_TotalScore = (int)GameMain.m_TotalScore;
			}
			// Player counts 1 to 4 map to modes 0 to 3, which also serve as the mask index and the
			// last active character index.
			m_GameMode = (GameMode)(GameMain.m_StartPlayerNum - 1);
			for (int i = 0; i < 4; i++)
			{
				// ChrIndex is one-based: 1 gives Clint, and the enum value is also the index into
				// m_CharMaterial.
				m_InitCharacter[i].m_CharacterType = (CharacterType)(GameMain.GetPlayerInfo(i).m_ChrIndex - 1);
				m_InitCharacter[i].m_CharacterColor = GameMain.GetPlayerInfo(i).m_Color;
			}
		}
		m_BonusText.m_Text = m_ClearBonus.ToString();
		m_ItemText.m_Text = m_ItemBonus.ToString();
		m_ScoreText.m_Text = m_TotalScore.ToString();
		m_1UPText.enabled = false;
		m_Mask[0].SetActive(value: false);
		m_Mask[1].SetActive(value: false);
		m_Mask[2].SetActive(value: false);
		m_Mask[3].SetActive(value: false);
		m_Mask[(int)m_GameMode].SetActive(value: true);
		m_Character[0].gameObject.SetActive(value: false);
		m_Character[1].gameObject.SetActive(value: false);
		m_Character[2].gameObject.SetActive(value: false);
		m_Character[3].gameObject.SetActive(value: false);
		// For example, mode 2 (three players) activates and lays out characters 0, 1 and 2.
		for (int j = 0; j < (int)(m_GameMode + 1); j++)
		{
			m_Character[j].gameObject.SetActive(value: true);
			m_Character[j].Init((int)m_GameMode, j, m_CharMaterial[(int)m_InitCharacter[j].m_CharacterType], m_InitCharacter[j].m_CharacterColor);
		}
		Common.SubFadeIn(0f);
		SoundManager.StartSound(13);
		m_Fade1.material.SetColor("_Color", new Color(0f, 0f, 0f, 1f));
		m_Result.SetActive(value: false);
		StartCoroutine("StartSeq");
	}

	public IEnumerator StartSeq()
	{
		yield return null;
		switch (m_GameMode)
		{
		case GameMode.Game1p:
			m_Character[0].In();
			break;
		case GameMode.Game2p:
			m_Character[0].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[1].In();
			break;
		case GameMode.Game3p:
			m_Character[0].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[1].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[2].In();
			break;
		case GameMode.Game4p:
			m_Character[0].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[1].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[2].In();
			yield return new WaitForSeconds(0.1f);
			m_Character[3].In();
			break;
		}
		yield return new WaitForSeconds(0.3f);
		// The counter falls by 60 per second, so alpha goes from 1 to 0 over about 40 frames at 60
		// fps (about 0.67 s) at any frame rate.
		for (float a = 40f; a >= 0f; a -= Time.deltaTime * 60f)
		{
			float f = a / 40f;
			m_Fade1.material.SetColor("_Color", new Color(0f, 0f, 0f, f));
			yield return null;
		}
		m_Fade1.material.SetColor("_Color", new Color(0f, 0f, 0f, 0f));
		m_Fade1.enabled = false;
		yield return new WaitForSeconds(0.1f);
		m_Fade2.material.SetColor("_Color", new Color(0f, 0f, 0f, 0.75f));
		m_Result.SetActive(value: true);
		// This is the score before any bonus, kept to count how many 100000 marks the bonuses
		// cross.
		int currentScore = m_TotalScore;
		yield return new WaitForSeconds(1f);
		// Each tick moves 10000 from the bonus to the score, and after the loop the label is set
		// to 0 whatever value the countdown ended on.
		while (m_ClearBonus > 0)
		{
			SoundManager.StartSound(16423);
			m_ClearBonus -= 10000;
			m_TotalScore += 10000;
			m_BonusText.m_Text = m_ClearBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();
			yield return new WaitForSeconds(0.15f);
		}
		m_BonusText.m_Text = 0.ToString();
		yield return new WaitForSeconds(0.5f);
		while (m_ItemBonus > 0)
		{
			SoundManager.StartSound(16423);
			m_ItemBonus--;
			m_TotalScore += 500;
			m_ItemText.m_Text = m_ItemBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		m_ItemText.m_Text = 0.ToString();
		// With the field defaults the total is 193450 + 200000 + 18 × 500 = 402450, so this gives
		// 4 - 1 = 3 lives.
		int num = m_TotalScore / 100000 - currentScore / 100000;
		if (num > 0)
		{
			yield return new WaitForSeconds(0.5f);
			SoundManager.StartSound(49171);
			if (num > 1)
			{
				SteamUserStats.SetAchievement("WGR_ETC4");
			}
			if (num == 1)
			{
				m_1UPText.m_Text = "GANHOU UMA VIDA!";
			}
			else
			{
				m_1UPText.m_Text = "GANHOU " + num + " VIDAS!";
			}
			m_1UPText.enabled = true;
			GameMain.GetPlayerInfo(0).m_Zanki += num;
			GameMain.m_TotalPlayerStock += num;
			yield return new WaitForSeconds(0.5f);
		}
		// A single-player game keeps the score on player 0; otherwise the shared total is written.
		if (GameMain.m_StartPlayerNum == 1)
		{
			GameMain.GetPlayerInfo(0).m_Score = new ScrambleInt(m_TotalScore);
			GameMain.GetPlayerInfo(0).m_ScoreBackUp = m_TotalScore;
		}
		else
		{
			GameMain.m_TotalScore = new ScrambleInt(m_TotalScore);
			GameMain.m_TotalScoreBackUp = m_TotalScore;
		}
		yield return new WaitForSeconds(1f);
		Common.SubFadeOut(1f, Color.black);
		while (true)
		{
			yield return null;
			if (Common.FadeSync())
			{
				SceneManager.LoadScene("StageSelect");
				break;
			}
		}
	}

	private void Update()
	{
		// The timer runs at 60 ticks per second and wraps at 256, and bit 2 flips every 4 ticks,
		// so _Atb alternates between 10 and 11: tick 5 gives 11 and tick 9 gives 10.
		m_Timer += Time.deltaTime * 60f;
		if (m_Timer > 256f)
		{
			m_Timer -= 256f;
		}
		m_1UPText.m_Renderer.material.SetFloat("_Atb", 10 + ((int)m_Timer >> 2 & 1));
	}
}
