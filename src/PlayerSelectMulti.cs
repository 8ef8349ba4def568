/*
 * Runs the multiplayer character select screen through a step machine in Update. On the first
 * frame Update starts the StartSeq coroutine, which fades in and then moves the step to Select.
 * While in Select, Update checks the connected joysticks and watches each active PlSelPlayerMulti
 * until either cancel is pressed or every player has submitted. SubmitSeq writes each player's
 * character and colour into GameMain and loads StageSelect. CancelSeq loads Title instead. Every
 * frame the logo is raised by the fade value and a flag on its material flickers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerSelectMulti : MonoBehaviour
{


	public MeshRenderer m_Logo;
	private Vector3 m_LogoStartPos;

	private Step m_Step = Step.StartInit;

	private float m_Timer = 0;
	private Common.InputManager m_Input = new Common.InputManager();

	private float m_FadeVal = 0;

	/// <summary>
	/// Only the first GameMain.m_StartPlayerNum entries take part; Start disables the rest, and the
	/// later loops stop at that count.
	/// </summary>
	public PlSelPlayerMulti[] m_Player = new PlSelPlayerMulti[4];
	public Renderer[] m_PlayerNum = new Renderer[4];

	static public int[] m_ChrIndex = new int[4] { 0, 1, 2, 3 };
	static public int[][] m_ColIndex = new int[4][] { new int[4], new int[4], new int[4], new int[4] };	// ボタンへ登録するプレイヤーのインデックスを示す

	int m_CursorIndex = 1;	// どのプレイヤーを指しているか示す

	/// <summary>
	/// SubmitSeq uses this table to turn each player's slot from GetChrIndex into the game's
	/// character id.
	/// </summary>
	static public GameMain.ChrIndex[] ChrIndexTbl = new GameMain.ChrIndex[4]
	{
		GameMain.ChrIndex.Clint, GameMain.ChrIndex.Annie, GameMain.ChrIndex.Bullet, GameMain.ChrIndex.Dolis
	};




	/// <summary>
	/// Indexed by player count; entries 0 and 1 go unused because Start raises the count to at
	/// least 2.
	/// </summary>
	string[] MultiControllerCaption = new string[5]
	{
		string.Empty,
		string.Empty,
		"Multi2PController",	// ２Ｐ用
		"Multi3PController",	// ３Ｐ用
		"Multi4PController",	// ４Ｐ用

	};

	//--------------------------------------

	void Awake()
	{
		Common.LoadScene();
	}

	//--------------------------------------

	void Start()
	{
		if (GameMain.m_StartPlayerNum < 2) GameMain.m_StartPlayerNum = 2;       // とりあえずどのプレイヤー数でも使えるように・・・

		m_LogoStartPos = m_Logo.transform.position;
		for (int i = 0; i < 4; i++)
		{
			// Active slots get a full white tint on their number and inactive ones a dim grey.
			if (i < GameMain.m_StartPlayerNum)
				m_PlayerNum[i].material.SetColor("_TintColor", new Color(1f, 1f, 1f, 1f));
			else
			{
				m_Player[i].Disable();
				m_PlayerNum[i].material.SetColor("_TintColor", new Color(.3f, .3f, .3f, 1f));
			}
		}
	}

	//--------------------------------------
	// 開始シーケンス

	public IEnumerator StartSeq()
	{
		SoundManager.StartSound(2);
		Common.SubFadeIn(.5f, Color.black);

		while (!Common.FadeSync()) yield return null;

		Common.SetButtonCaption();

		// Players are put into their waiting state only once the fade-in has finished; the step
		// then moves from StartSync to Select, so Update begins reading input.
		for (int i = 0; i < GameMain.m_StartPlayerNum; i++) m_Player[i].SetStepWait();

		m_Step++;   // 次へ
	}

	//--------------------------------------
	// 選択確定シーケンス

	public IEnumerator SubmitSeq()
	{
		SoundManager.StartSound(16389);

		yield return new WaitForSeconds(1.0f);			// セレクト終了の言葉が聞こえるまでちょっと待つ

		Common.ClearButtonCaption();

		SoundManager.StopByCategory(SoundCategory.BGM, 1);

		Common.SubFadeOut(1f);

		while (!Common.FadeSync()) yield return null;   // フェード完了まで

		// ●データを格納する
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;

		// All four slots were cleared above, so slots beyond the player count never keep a
		// character from an earlier session.
		for( int i = 0; i < GameMain.m_StartPlayerNum; i++ )
		{
			GameMain.GetPlayerInfo(i).m_ChrIndex = ChrIndexTbl[m_Player[i].GetChrIndex()];
			GameMain.GetPlayerInfo(i).m_Color = m_Player[i].GetColor();
		}

		SceneManager.LoadScene("StageSelect");
	}

	//--------------------------------------
	// 戻るシーケンス

	public IEnumerator CancelSeq()
	{
		Common.ClearButtonCaption();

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

				// Moving to StartSync at once keeps the coroutine from being started again next
				// frame; StartSeq itself advances to Select.
				m_Step++;
				break;

			case Step.StartSync:
				// Only this step reads the fade value, so during Select the logo keeps the offset
				// from the last StartSync frame.
				m_FadeVal = Common.GetFadeVal();

				break;

			case Step.Select:
				// キャプションの表示

				var joyStickNames = Input.GetJoystickNames();
				// Counts joystick names up to the first empty one; for example, names {"A","B",""}
				// give 2, so with three players the 3P caption is shown.
				int cnt = 0;

				for (int i = 0; i < joyStickNames.Length; i++)
				{
					if (string.IsNullOrEmpty(joyStickNames[i])) break;
					cnt++;
				}

				if (cnt < GameMain.m_StartPlayerNum)
				{
					// 足りない時は表示する
					Common.SetCaptionText(MultiControllerCaption[GameMain.m_StartPlayerNum], -280);
				}
				else
				{
					// 問題なければ表示しない
					Common.SetCaptionText(null, -400);
				}
				
				// キャンセル //

				if (m_Input.TrgCancel())
				{
					for (int i = 0; i < GameMain.m_StartPlayerNum; i++)
					{
						m_Player[i].SetStepCancel();
					}
					Common.SetCaptionText(null, -400);
					StartCoroutine("CancelSeq");

					// Moves to Finish, where Update does nothing, so no further input is read
					// while CancelSeq fades out.
					m_Step++;

					return;
				}

				//　選択確定　//

				// 全員が選択を終えたか？
				bool isComplete = true;
				// One player who has not yet submitted is enough to keep the screen in Select.
				for (int i = 0; i < GameMain.m_StartPlayerNum; i++)
				{
					if (!m_Player[i].isSubmit())
						isComplete = false;
				}
				if (isComplete)
				{
					Common.SetCaptionText(null, -400);
					StartCoroutine("SubmitSeq");

					m_Step++;

					return;
				}
				break;

			case Step.Finish:

				break;
		}

		//--------

		// ロゴベースの処理
		Vector3 pos = m_LogoStartPos;
		// The offset grows with the square of the fade value; for example, 0.5 gives 0.25 * 32 = 8
		// units up, rounded to a whole number.
		pos.y += Mathf.RoundToInt(Mathf.Pow(m_FadeVal, 2) * 32);
		m_Logo.transform.position = pos;

		// The timer counts 60 per second and wraps past 256; the flag is 1 only when bits 0 and 2
		// of its integer part are both clear, so 8 gives 1 and 9 gives 0.
		m_Timer += Time.deltaTime * 60;
		if (m_Timer > 256) m_Timer -= 256;
		m_Logo.material.SetFloat("_Atb", ((int)m_Timer & 5) != 0 ? 0 : 1);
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
