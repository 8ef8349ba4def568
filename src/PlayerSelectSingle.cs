/*
 * Runs the single-player character select screen through a step machine in Update. StartSeq fades
 * in, sets the button captions and moves the step to Select. In Select, left and right move a
 * shared cursor across the four PlSelPlayerSingle slots, up and down change that slot's colour,
 * and submit or cancel start SubmitSeq or CancelSeq. SubmitSeq stores player 0's character and
 * colour in GameMain and loads StageSelect, while CancelSeq loads Title. Every frame the fade, the
 * logo and a colour marker that follows the cursor are updated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerSelectSingle : MonoBehaviour
{
	public MeshRenderer m_Logo;
	private Vector3 m_LogoStartPos;

	public GameObject m_Color;

	public SFCGSpriteRenderer m_ColorCol;
	public SFCGSpriteRenderer m_ColorNum;

	private Step m_Step = Step.StartInit;

	private float m_Timer = 0;
	private Common.InputManager m_Input = new Common.InputManager();

	/// <summary>
	/// Static, so the cursor position survives scene reloads and the last picked character is
	/// pointed at again on return.
	/// </summary>
	static int m_CursorIndex = 1;	// ビジュアル側インデックス
	static public int[] m_PlayerColor = new int[4];			// プレイヤーのカラー

	public PlSelPlayerSingle[] m_Player = new PlSelPlayerSingle[4];

	private float m_FadeVal = 0;

	/// <summary>
	/// Maps the visual cursor slot to a character id; its order differs from the multiplayer table.
	/// </summary>
	private GameMain.ChrIndex[] _ChrIndexTbl = new GameMain.ChrIndex[4]
	{
		GameMain.ChrIndex.Bullet, GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie, GameMain.ChrIndex.Dolis
	};

	//--------------------------------------

	void Awake()
	{
		Common.LoadScene();
	}

	//--------------------------------------

	void Start()
	{
		m_LogoStartPos = m_Logo.transform.position;
		// Only the slot under the cursor is initialised with true.
		m_Player[m_CursorIndex].Init(true);
	}

	//--------------------------------------
	// 開始シーケンス

	public IEnumerator StartSeq()
	{
		SoundManager.StartSound(2);
		// The colour marker stays hidden until the fade-in ends.
		m_Color.SetActive(false);
		Common.SubFadeIn(.5f);

		while (!Common.FadeSync()) yield return null;

		// In continue mode only an OK caption is shown, which matches Update ignoring cancel in
		// that mode.
		if( GameMain.m_isContinue ) Common.SetButtonCaptionOK();
		else Common.SetButtonCaption();

		m_Color.SetActive(true);

		m_Step++;   // 次へ
	}

	//--------------------------------------
	// 選択確定シーケンス

	public IEnumerator SubmitSeq()
	{
		SoundManager.StartSound(16389);
		m_Color.SetActive(false);

		yield return new WaitForSeconds(1.0f);			// セレクト終了の言葉が聞こえるまでちょっと待つ

		Common.ClearButtonCaption();

		// BGM is stopped only when stage 0 is not cleared or exactly four of stages 1 to 6 are;
		// for example, with stage 0 cleared and three later stages cleared, the music is not
		// stopped here.
		bool isContinue = false;

		if (!GameMain.isStageClear[0]) isContinue = true;

		int  _Num = 0;
		for (int i = 1; i < 7; i++)
		{
			if (GameMain.isStageClear[i]) _Num++;
		}

		if (_Num == 4) isContinue = true;

		if (isContinue) SoundManager.StopByCategory(SoundCategory.BGM, 1);

		Common.SubFadeOut(1f);

		while (!Common.FadeSync()) yield return null;   // フェード完了まで

		// ●データを格納する
		GameMain.GetPlayerInfo(0).m_ChrIndex = _ChrIndexTbl[m_CursorIndex];
		GameMain.GetPlayerInfo(0).m_Color = m_Player[m_CursorIndex].GetColor();
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;

		SceneManager.LoadScene("StageSelect");
	}

	//--------------------------------------
	// 戻るシーケンス

	public IEnumerator CancelSeq()
	{
		Common.ClearButtonCaption();
		m_Color.SetActive(false);
		SoundManager.StartSound(16464);
		SoundManager.StopByCategory(SoundCategory.BGM, .5f);

		Common.SubFadeOut(.5f);

		while (!Common.FadeSync()) yield return null;   // フェード完了まで

		SceneManager.LoadScene("Title");
	}


	//--------------------------------------

	void Update()
	{
		switch (m_Step)
		{
			case Step.StartInit:
				StartCoroutine("StartSeq");

				m_Step++;
				break;

			case Step.StartSync:
				m_FadeVal = Common.GetFadeVal();

				break;

			case Step.Select:
				m_FadeVal = Common.GetFadeVal();

				// カーソルの処理
				if (m_Input.TrgLeft())
				{
					// The cursor is clamped to 0..Length-1 with no wrap, and the move sound plays
					// only when it actually moves.
					if (m_CursorIndex > 0)
					{
						SoundManager.StartSound(16388);
						m_CursorIndex--;
					}
				}

				if (m_Input.TrgRight())
				{
					if (m_CursorIndex < m_Player.Length - 1)
					{
						SoundManager.StartSound(16388);
						m_CursorIndex++;
					}
				}

				// Up and down change only the pointed character's colour, one step at a time.
				if( m_Input.TrgUp() )
				{
					m_Player[m_CursorIndex].ColorAdd(-1);
				}

				if( m_Input.TrgDown() )
				{
					m_Player[m_CursorIndex].ColorAdd(1);
				}

				// プレイヤーの選択状態反映
				for (int i = 0; i < m_Player.Length; i++)
				{
					// Clearing every slot and then setting the cursor slot leaves exactly one
					// player selected each frame.
					m_Player[i].Select(false);
				}

				m_Player[m_CursorIndex].Select(true);

				// 選択確定
				if (m_Input.TrgSubmit())
				{
					m_Player[m_CursorIndex].Submit();
					StartCoroutine("SubmitSeq");

					// Finish does nothing, so no further input is read while SubmitSeq runs.
					m_Step++;

					return;
				}


				// 戻る //

				if (m_Input.TrgCancel() && !GameMain.m_isContinue)
				{
					StartCoroutine("CancelSeq");

					m_Step++;

					return;
				}

				break;

			case Step.Finish:

				break;
		}

		//--------

		// 不透明度の反映
		for (int i = 0; i < m_Player.Length; i++)
		{
			// Runs in every step with the last fade value read; Finish does not refresh that
			// value.
			m_Player[i].ApplyFade(m_FadeVal);
		}

		// ロゴベースの処理
		Vector3 pos = m_LogoStartPos;
		pos.y += Mathf.RoundToInt(Mathf.Pow(m_FadeVal, 2) * 32);
		m_Logo.transform.position = pos;

		// Same 60-per-second timer and flicker flag as the multiplayer screen.
		m_Timer += Time.deltaTime * 60;
		if (m_Timer > 256) m_Timer -= 256;
		m_Logo.material.SetFloat("_Atb", ((int)m_Timer & 5) != 0 ? 0 : 1);

		// カラー
		m_Color.transform.SetPosX( m_Player[m_CursorIndex].m_ChrName.transform.position.x );
		// Swaps between sprites 13 and 14 whenever bit 3 of the timer changes, which is every 8
		// ticks or about 0.13 s.
		m_ColorCol.m_SpriteNum = ( ( (int)m_Timer & 8 ) != 0 ) ? 14 : 13;
		// For example, colour 2 shows sprite 18.
		m_ColorNum.m_SpriteNum = 16 + m_Player[m_CursorIndex].GetColor();
	}

	//--------------------------------------

	enum Step
	{
		StartInit = 0,
		StartSync,
		Select,
		Finish
	}
}
