/*
 * Draws one player's panel on the bar from GameMain's player info. _Reflesh reads score, stock,
 * gatling gauge and bomb count and passes them to Reflesh helpers that remember the last value and
 * skip work when it is unchanged. Window type and bullet count arrive through SetWindow and
 * SetBullet and take effect on the next _Reflesh. StartGameOver and StartJoinIn reset a small
 * state machine that _Reflesh advances once per call.
 */
using UnityEngine;

public class BarPlayer : MonoBehaviour
{
	public enum WindowType
	{
		Clear = 0,
		SGun = 1,
		MGun = 2,
		GGun = 3,
		LGun = 4,
		PGun = 5,
		VGun = 6,
		Dynamite = 7,
		GameOver = 8,
		JoinIn = 9,
		FaceNormal = 10,
		FaceDamage = 11,
		FaceSmile = 12,
		FaceStare = 13
	}

	public enum GameOverStep
	{
		Init = 0,
		Dead = 1,
		Flash = 2,
		Over = 3
	}

	public int m_PlIndex;

	public int m_PlCharacter;

	public int m_PlColor;

	public SFCGSpriteRenderer[] m_SprScore = new SFCGSpriteRenderer[7];

	public SFCGSpriteRenderer[] m_SprBomb = new SFCGSpriteRenderer[5];

	public SFCGSpriteRenderer m_SprWindow;

	public SFCGSpriteRenderer m_GunWindow;

	public SFCGSpriteRenderer m_Bullet10;

	public SFCGSpriteRenderer m_Bullet01;

	public SFCGSpriteRenderer m_SprPlIndex;

	public SFCGSpriteRenderer m_SprPlNum;

	public SFCGSpriteRenderer m_SprGatlingIcon;

	public SFCGSpriteRenderer m_SprGatlingGauge;

	/// <summary>
	/// These start at -1 so the first refresh with a non-negative value always redraws.
	/// </summary>
	private int m_ZankiOld = -1;

	private int m_ScoreOld = -1;

	private int m_BombOld = -1;

	private float m_GatlingOld = -1f;

	public const int DGatlingGaugeWidth = 48;

	public SFCGAsciiRenderer m_TexScore;

	public SFCGSpriteRenderer m_7KetaZero;

	private WindowType m_WindowType = WindowType.Clear;

	private WindowType m_WindowTypeOld = WindowType.Clear;

	private int m_Bullet;

	private int m_GameOverTimer;

	private GameOverStep m_GameOverStep;

	private void Start()
	{
	}

	public void InitBar()
	{
		base.gameObject.SetActive(GameMain.GetPlayerInfo(m_PlIndex).m_ChrIndex != GameMain.ChrIndex.Non);
		m_PlCharacter = (int)GameMain.GetPlayerInfo(m_PlIndex).m_ChrIndex - 1;
		// With m_WindowTypeOld still Clear, this call only refreshes the bullet digits; FaceNormal
		// then draws the face.
		RefleshWindow(WindowType.Clear);
		RefleshWindow(WindowType.FaceNormal);
		if (GameMain.GetPlayerInfo(m_PlIndex).isGameOver)
		{
			RefleshWindow(WindowType.GameOver);
			m_GameOverStep = GameOverStep.Over;
		}
		if (GameMain.m_StartPlayerNum > 1)
		{
			m_SprPlIndex.m_SpriteNum = 116 + m_PlIndex;
			m_SprPlNum.enabled = false;
		}
		_Reflesh();
	}

	private void Update()
	{
	}

	private void OnValidate()
	{
		// Odd indices mirror their panel: index 1 puts the score at x -30 and the bombs at x -76
		// with flipped scale, and flips the window sprite.
		Vector3 localPosition = m_SprScore[0].transform.localPosition;
		localPosition.x = (((m_PlIndex & 1) == 0) ? 70 : (-30));
		m_SprScore[0].transform.localPosition = localPosition;
		Vector3 localPosition2 = m_SprPlIndex.transform.localPosition;
		localPosition2.x = (((m_PlIndex & 1) == 0) ? 16 : (-40));
		m_SprPlIndex.transform.localPosition = localPosition2;
		Vector3 localPosition3 = m_SprBomb[0].transform.localPosition;
		localPosition3.x = (((m_PlIndex & 1) == 0) ? 76 : (-76));
		m_SprBomb[0].transform.localPosition = localPosition3;
		Vector3 localScale = m_SprBomb[0].transform.localScale;
		localScale.x = (((m_PlIndex & 1) == 0) ? 1 : (-1));
		m_SprBomb[0].transform.localScale = localScale;
		m_SprPlIndex.m_SpriteNum = 31 + m_PlIndex;
		m_SprWindow.m_HRev = !((m_PlIndex & 1) == 0);
		m_SprWindow.m_SpriteNum = 50 + m_PlCharacter * 10;
		Vector3 localScale2 = m_SprGatlingIcon.transform.localScale;
		localScale2.x = (((m_PlIndex & 1) == 0) ? 1 : (-1));
		m_SprGatlingIcon.transform.localScale = localScale2;
	}

	private void RefleshScore(int Score)
	{
		if (m_ScoreOld == Score)
		{
			return;
		}
		m_ScoreOld = Score;
		// The cache holds the unclamped score. Above 9,999,990 the last digit is dropped from the
		// text and a separate zero sprite stands in, so 12,345,670 shows as 1234567 plus that
		// sprite.
		if (Score > 99999990)
		{
			Score = 99999990;
		}
		if (Score > 9999990)
		{
			m_TexScore.transform.SetLocalPosX(4f);
			m_TexScore.m_Text = (Score / 10).ToString();
			m_7KetaZero.enabled = true;
		}
		else
		{
			m_TexScore.m_Text = Score.ToString();
		}
	}

	private void RefleshBomb(int Num)
	{
		if (m_BombOld == Num)
		{
			return;
		}
		m_BombOld = Num;
		// Counts above 5 fill every slot; a count of 3 sets the first three sprites to 35 and the
		// rest to 0.
		if (Num > 5)
		{
			Num = m_SprBomb.Length;
		}
		for (int i = 0; i < m_SprBomb.Length; i++)
		{
			m_SprBomb[i].m_SpriteNum = ((i < Num) ? 35 : 0);
		}
	}

	public void SetWindow(WindowType Type)
	{
		m_WindowType = Type;
	}

	public void SetBullet(int Val)
	{
		m_Bullet = Val;
	}

	private void RefleshWindow(WindowType Type)
	{
		// Bullet digits are redrawn on every call, before the type check. A count of 37 gives
		// sprites 13 and 17, 0 blanks both, and larger counts show only their last two digits.
		if (m_Bullet == 0)
		{
			m_Bullet10.m_SpriteNum = 0;
			m_Bullet01.m_SpriteNum = 0;
		}
		else
		{
			m_Bullet10.m_SpriteNum = 10 + m_Bullet / 10 % 10;
			m_Bullet01.m_SpriteNum = 10 + m_Bullet % 10;
		}
		if (m_WindowTypeOld == Type)
		{
			return;
		}
		m_WindowTypeOld = Type;
		switch (Type)
		{
		case WindowType.Clear:
			m_SprWindow.m_SpriteNum = 0;
			break;
		case WindowType.SGun:
		case WindowType.MGun:
		case WindowType.GGun:
		case WindowType.LGun:
		case WindowType.PGun:
		case WindowType.VGun:
		case WindowType.Dynamite:
		case WindowType.GameOver:
		case WindowType.JoinIn:
			m_SprWindow.m_SpriteNum = 0;
			// Gun and status types index from 40: MGun (2) gives 41 and JoinIn (9) gives 48.
			m_GunWindow.m_SpriteNum = 40 + (int)Type - 1;
			break;
		default:
			m_SprWindow.m_Atb = GameMain.GetPlayerInfo(m_PlIndex).m_Color * 2;
			m_GunWindow.m_SpriteNum = 0;
			// Face types 10 to 13 select within the character's block of 10: character 1 with
			// FaceDamage (11) gives 50 + 10 + 1 = 61.
			m_SprWindow.m_SpriteNum = 50 + m_PlCharacter * 10 + (int)Type - 10;
			break;
		}
	}

	private void RefleshZanki(int Num)
	{
		if (m_ZankiOld == Num)
		{
			return;
		}
		m_ZankiOld = Num;
		// Stock is capped at one digit: 3 gives sprite 13, and 12 gives 19.
		if (Num > 9)
		{
			Num = 9;
		}
		m_SprPlNum.m_SpriteNum = 10 + Num;
	}

	private void RefleshGatling(float Val)
	{
		if (m_GatlingOld == Val)
		{
			return;
		}
		m_GatlingOld = Val;
		if (Val > 1f)
		{
			Val = 1f;
		}
		// Width is the clamped value times 48, and x is 80 minus that width, so x plus width stays
		// at 80; a value of 0.5 gives width 24 at x 56.
		int num = Mathf.RoundToInt(Val * 48f);
		Vector3 localPosition = m_SprGatlingGauge.transform.localPosition;
		localPosition.x = 80 - num;
		m_SprGatlingGauge.transform.localPosition = localPosition;
		Vector3 localScale = m_SprGatlingGauge.transform.localScale;
		localScale.x = num;
		m_SprGatlingGauge.transform.localScale = localScale;
	}

	public void _Reflesh()
	{
		GameMain.PlayerInfo playerInfo = GameMain.GetPlayerInfo(m_PlIndex);
		RefleshScore((int)playerInfo.m_Score);
		RefleshZanki((int)playerInfo.m_Zanki);
		RefleshGatling(playerInfo.m_GatlingVal);
		RefleshBomb(playerInfo.m_Bomb);
		if (m_GameOverStep == GameOverStep.Init)
		{
			RefleshWindow(m_WindowType);
		}
		else
		{
			m_GameOverTimer++;
			switch (m_GameOverStep)
			{
			case GameOverStep.Dead:
				RefleshWindow(m_WindowType);
				// Dead keeps the normal window for 33 calls, then restarts the timer for Flash.
				if (m_GameOverTimer > 32)
				{
					m_GameOverTimer = 0;
					m_GameOverStep++;
				}
				break;
			case GameOverStep.Flash:
				// Bit 0x10 alternates between GameOver and the normal window every 16 calls until
				// the timer passes 96; the timer is not reset on entering Over.
				if ((m_GameOverTimer & 0x10) == 0)
				{
					RefleshWindow(WindowType.GameOver);
				}
				else
				{
					RefleshWindow(m_WindowType);
				}
				if (m_GameOverTimer > 96)
				{
					m_GameOverStep = GameOverStep.Over;
				}
				break;
			case GameOverStep.Over:
				// Over stays on GameOver when one player started or no shared stock is left;
				// otherwise it alternates between GameOver and JoinIn every 32 calls.
				if (GameMain.m_StartPlayerNum <= 1)
				{
					RefleshWindow(WindowType.GameOver);
				}
				else if ((int)GameMain.m_TotalPlayerStock == 0)
				{
					RefleshWindow(WindowType.GameOver);
				}
				else if ((m_GameOverTimer & 0x20) == 0)
				{
					RefleshWindow(WindowType.GameOver);
				}
				else
				{
					RefleshWindow(WindowType.JoinIn);
				}
				break;
			}
		}
		if (playerInfo.isGatlingMode)
		{
			// The icon shows while bit 1 or bit 2 of SystemTimer is set, which is 6 of every 8
			// ticks.
			m_SprGatlingIcon.m_SpriteNum = (((GameMain.SystemTimer & 6) != 0) ? 38 : 0);
		}
		else
		{
			m_SprGatlingIcon.m_SpriteNum = 0;
		}
	}

	public void StartGameOver()
	{
		m_GameOverTimer = 0;
		m_GameOverStep = GameOverStep.Dead;
	}

	public void StartJoinIn()
	{
		m_GameOverTimer = 0;
		m_GameOverStep = GameOverStep.Init;
	}
}
