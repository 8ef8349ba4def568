/*
 * Runs the ending scene as a chain of coroutines, with m_Step recording the current phase. Start
 * launches DemoSeq and the endless TrueEndAnmSeq. DemoSeq plays the explosion demo with the
 * surviving player characters, pauses play and starts ResultSeq, which tallies each bonus into the
 * score and then starts CreditSeq. CreditSeq scrolls the credits and starts ExitSeq itself unless
 * a Submit press in Update got there first. ExitSeq fades out and loads the "UnLock" scene, and
 * m_Skip ensures it is started only once.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

//エンディング

public class Ending : wgObjBase
{
	/// <summary>
	/// Phase of the ending; Update reacts only in Credit. Wait is the value m_Step holds until
	/// Start sets Demo.
	/// </summary>
	private enum Step
	{
		Wait,
		Demo,
		Result,
		Credit,
		Exit
	}
	
	public GameObject m_BombA;
	public GameObject m_BombB;
	public GameObject m_MapA;
	public GameObject m_MapB;
	public GameObject m_Map1B;
	public GameObject m_Map1BDMG;
	public MeshRenderer m_Window;
	public GameObject m_Result;
	public SFCGAsciiRenderer m_BonusText;
	public SFCGAsciiRenderer m_ItemText;
	public SFCGAsciiRenderer m_RankBonusText;
	public SFCGAsciiRenderer m_LifeBonusText;
	public SFCGAsciiRenderer m_ScoreText;
	
	public GameObject m_PlayerPrefabClint;
	public GameObject m_PlayerPrefabAnnie;
	public GameObject m_PlayerPrefabDolis;
	public GameObject m_PlayerPrefabBullet;
	public GameObject m_PlayerMini;
	public GameObject m_CreditMain;

	public EndingRoll m_Credit;
	public GameObject m_LogoGaldeVan;
	public GameObject m_LogoIxnoRo;
	public GameObject m_LogoTeldanoInc;
	public GameObject m_LogoTheEnd;
	public GameObject m_TrueEnd;

	public SFCGSpriteRenderer m_TrueEndSprA;
	public SFCGSpriteRenderer m_TrueEndSprB;

	/// <summary>
	/// Frame counters advanced at 60 per second and wrapped by TrueEndAnmSeq to the length of their
	/// sprite tables.
	/// </summary>
	float m_TrueEndSprCountA;
	float m_TrueEndSprCountB;

	Step m_Step;
	bool m_Pause;
	int m_ItemBonus;
	int m_LifeBonus;
	wgObjPlayer[] m_ObjPlayer = new wgObjPlayer[4];
	float m_CreditPosY = -200;
	/// <summary>
	/// Starts true so Submit is ignored until CreditSeq clears it after its 3 second wait.
	/// Whichever of Update or CreditSeq starts ExitSeq first sets it back to true, so the other
	/// path does nothing.
	/// </summary>
	bool m_Skip = true;

	/// <summary>
	/// Placeholder figures shown when GameMain.isInGame is false; otherwise ResultSeq overwrites
	/// them from GameMain.
	/// </summary>
	int m_TotalScore = 123450;
	int m_ClearBonus = 300000;
	int m_RankBonus = 500000;
	
	void Awake()
	{
		// Set in Awake so the flag is already on before any object's Start runs.
		GameMain.m_isEnding = true;
	}

	// Use this for initialization
	void Start() {
		GameMain.GetPlayerInfo(0).isGatlingMode = false;
		GameMain.GetPlayerInfo(1).isGatlingMode = false;
		GameMain.GetPlayerInfo(2).isGatlingMode = false;
		GameMain.GetPlayerInfo(3).isGatlingMode = false;

		// The credit root sits at y 0 while the text is converted and the logos are placed. That
		// way the world y read from the TeldanoInc logo is its unscrolled height; only afterwards
		// does the root move down to its start offset.
		m_CreditMain.transform.SetPosY(0);
		m_Credit.TextConvert(false);

		m_LogoGaldeVan.transform.SetLocalPosY(m_Credit.m_LinePosY - 128);
		m_LogoTheEnd.transform.SetLocalPosY(m_LogoTeldanoInc.transform.position.y - 256);

		m_CreditMain.transform.SetPosY(m_CreditPosY);

		StartCoroutine("DemoSeq");
		StartCoroutine("TrueEndAnmSeq");

		m_Step = Step.Demo;
	}
	
	// Update is called once per frame
	void Update() {
	    switch (m_Step)
		{
		case Step.Wait:
			break;
		case Step.Demo:
			break;
		case Step.Result:
			break;
		case Step.Credit:
			//スキップ
			if (Common.TrgSubmit)
			{
				if (!m_Skip)
				{
					m_Skip = true;
					
					m_Step = Step.Exit;
					StartCoroutine("ExitSeq");
				}
			}
			break;
		case Step.Exit:
			break;
		}
	}
	
	public IEnumerator DemoSeq() {

		// Row is the player count minus one, column is the player slot. With 3 players, slots 0, 1
		// and 2 stand at x = 0, 60 and -60.
		int[][] DemoPlPos = new [] {
			new int[4],
			new [] {-30,30,0,0},
			new [] {0,60,-60,0},
			new [] {-30,30,-90,90},
		};

		GameObject[] DemoPlPrefab = new [] {
			m_PlayerPrefabClint,
			m_PlayerPrefabAnnie,
			m_PlayerPrefabDolis,
			m_PlayerPrefabBullet,
		};

		m_Window.gameObject.SetActive(false);
		m_Result.SetActive(false);

		// Jumps to white at once, then fades in from white over 2 seconds after one frame.
		Common.SubFadeOut(0.0f, new Color(1f, 1f, 1f, 1f));

		yield return null;
		
		Common.SubFadeIn(2.0f, new Color(1f, 1f, 1f, 1f));

		while (Common.FadeSync() == false) yield return null;

		yield return new WaitForSeconds(1.0f);

		//配置するキャラクターが設定されていない場合、設定する
		if (GameMain.m_StartPlayerNum == 0) {

			//テスト用

			GameMain.m_StartPlayerNum = 1;

			GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
			GameMain.GetPlayerInfo(0).m_Color = 1;
			GameMain.GetPlayerInfo(0).isGameOver = false;
			GameMain.m_StartPlayerNum = 2;
			GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Annie;
			GameMain.GetPlayerInfo(1).m_Color = 2;
			GameMain.GetPlayerInfo(1).isGameOver = false;
			GameMain.m_StartPlayerNum = 3;
			GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Dolis;
			GameMain.GetPlayerInfo(2).m_Color = 6;
			GameMain.GetPlayerInfo(2).isGameOver = false;
			GameMain.m_StartPlayerNum = 4;
			GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Bullet;
			GameMain.GetPlayerInfo(3).m_Color = 7;
			GameMain.GetPlayerInfo(3).isGameOver = false;
		}

		//ミニキャラ表示
		for (int i = 0; i < 4; i++) {
			// A slot gets a mini character only if it is within the player count, not game over,
			// and has a character. The 0.15 second wait runs for every slot, so the timing does
			// not depend on which players are present.
			if (i < GameMain.m_StartPlayerNum && GameMain.GetPlayerInfo(i).isGameOver == false &&
				GameMain.GetPlayerInfo(i).m_ChrIndex != GameMain.ChrIndex.Non) {
				GameObject obj = (GameObject)Instantiate(m_PlayerMini, new Vector3(0, 60, 250), Quaternion.identity);
				obj.SetActive(true);
				ObjEndingMiniChr chr = obj.GetComponent<ObjEndingMiniChr>();
				chr.SetParam(i);
			}

			yield return new WaitForSeconds(0.15f);
		}

		yield return new WaitForSeconds(0.5f);
		
		//爆発表示
		m_BombA.SetActive(true);

		//爆発演出

		float cc = 0.0f;
		
		// cc grows by deltaTime*60/300 per frame, so the shake takes about 300 frames at 60 fps, 5
		// seconds. Map A rises toward 30 units and map B toward 5, rounded to whole units.
		while (cc < 1.0f)
		{
			m_MapA.transform.SetLocalPosY(Mathf.RoundToInt(cc * 30));
			m_MapB.transform.SetLocalPosY(Mathf.RoundToInt(cc * 5));
			
			yield return null;
			
			cc += Time.deltaTime * 60.0f / 300;
		}

		//配置位置等設定
		for (int i = 0; i < 4; i++) {
			if (i < GameMain.m_StartPlayerNum && GameMain.GetPlayerInfo(i).isGameOver == false &&
				GameMain.GetPlayerInfo(i).m_ChrIndex != GameMain.ChrIndex.Non) {
				Vector3 pos = new Vector3(DemoPlPos[GameMain.m_StartPlayerNum-1][i], 60, 0);
				// The character's enum value minus one indexes DemoPlPrefab, whose order Clint,
				// Annie, Dolis, Bullet must line up with it.
				GameObject obj = (GameObject)Instantiate(DemoPlPrefab[(int)GameMain.GetPlayerInfo(i).m_ChrIndex-1], pos, Quaternion.identity);
				wgObjPlayer player = obj.GetComponent<wgObjPlayerBase>().m_Player;
				// Kept so the later Step0Set loop can reach each placed player; empty slots stay
				// null and are skipped there.
				m_ObjPlayer[i] = player;
				player.m_PlIndex = i;
			}

			yield return new WaitForSeconds(0.15f);
		}

		yield return new WaitForSeconds(1.5f);

		//子爆発

		m_BombB.SetActive(true);
		
		yield return null;

		//ステージ1BD
		m_Map1B.SetActive(false);
		m_Map1BDMG.SetActive(true);
		
		yield return new WaitForSeconds(3.5f);

		for (int i = 0; i < 4; i++) {
			if (m_ObjPlayer[i] != null) m_ObjPlayer[i].Step0Set(12);
		}

		yield return new WaitForSeconds(1.5f);

		//XEDEX墜落
		GameObject obj1 = (GameObject)Instantiate(m_PlayerMini, new Vector3(-30, 140, 250), Quaternion.identity);
		obj1.SetActive(true);
		ObjEndingMiniChr chr1 = obj1.GetComponent<ObjEndingMiniChr>();
		// Index 4 lies past the four player slots used by the earlier mini characters.
		chr1.SetParam(4);


		yield return new WaitForSeconds(2.0f);

		// Play is paused under the GameOver mask before the result window counts up.
		wgObjSys.Pause(wgObjSys.PAUSE_MASK.GameOver, true);
		m_Pause = true;
		StartCoroutine("ResultSeq");
		m_Step = Step.Result;
	}

	public IEnumerator ResultSeq() {
		m_Window.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		if (GameMain.isInGame) {
			m_ClearBonus = GameMain.m_StageClearBonus;
			m_ItemBonus = GameMain.m_StageItemBonus;

			int[] DiffAdd = new [] {
				500000,
				700000,
				1000000
			};

			// Difficulty 0 to 2 selects the rank bonus; difficulty 2 gives 1,000,000.
			m_RankBonus = DiffAdd[GameMain.m_GameDifficulty];

			// A single player uses player 0's own score and stock; with more players the shared
			// totals are used.
			if (GameMain.m_StartPlayerNum == 1) {
				m_TotalScore = (int)GameMain.GetPlayerInfo(0).m_Score;
				m_LifeBonus = (int)GameMain.GetPlayerInfo(0).m_Zanki;
			} else {
				m_TotalScore = (int)GameMain.m_TotalScore;
				m_LifeBonus = (int)GameMain.m_TotalPlayerStock;
			}


		}

		m_ScoreText.m_Text = m_TotalScore.ToString();
		m_BonusText.m_Text = m_ClearBonus.ToString();
		m_ItemText.m_Text = m_ItemBonus.ToString();
		m_RankBonusText.m_Text = m_RankBonus.ToString();
		m_LifeBonusText.m_Text = m_LifeBonus.ToString();
		m_Result.SetActive(true);

		SoundManager.StartSound(13);

		yield return new WaitForSeconds(1.0f);
		
		// Moves 20000 per 0.15 second tick, so the default 300000 takes 15 ticks. The text is
		// forced to "0" afterwards because the last step can take the value below zero.
		while (m_ClearBonus > 0) {
			SoundManager.StartSound(16423);
			m_ClearBonus -= 20000;
			m_TotalScore += 20000;
			m_BonusText.m_Text = m_ClearBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();
			yield return new WaitForSeconds(0.15f);
		}

		m_BonusText.m_Text = "0";
		yield return new WaitForSeconds(0.5f);

		// Each remaining item adds 500, one item per 0.1 seconds.
		while (m_ItemBonus > 0) {

			SoundManager.StartSound(16423);
			m_ItemBonus -= 1;
			m_TotalScore += 500;
			m_ItemText.m_Text = m_ItemBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();
			yield return new WaitForSeconds(0.1f);
		}

		m_ItemText.m_Text = "0";

		yield return new WaitForSeconds(0.5f);

		// 50000 per tick; a 1,000,000 rank bonus takes 20 ticks.
		while (m_RankBonus > 0) {
			SoundManager.StartSound(16423);
			m_RankBonus -= 50000;
			m_TotalScore += 50000;
			m_RankBonusText.m_Text = m_RankBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();
			yield return new WaitForSeconds(0.15f);
		}

		m_RankBonusText.m_Text = "0";

		yield return new WaitForSeconds(0.5f);

		// Each remaining life is worth 50000 points.
		while (m_LifeBonus > 0) {

			SoundManager.StartSound(16423);
			m_LifeBonus -= 1;
			m_TotalScore += 50000;
			m_LifeBonusText.m_Text = m_LifeBonus.ToString();
			m_ScoreText.m_Text = m_TotalScore.ToString();

			yield return new WaitForSeconds(0.3f);
		}

		m_LifeBonusText.m_Text = "0";

		yield return new WaitForSeconds(0.5f);

		//スコアを反映する
		if (GameMain.isInGame) {
			if (GameMain.m_StartPlayerNum == 1) {
				//スコアをセット
				GameMain.GetPlayerInfo(0).m_Score = new ScrambleInt(m_TotalScore);
			} else {
				//合計スコアをセット
				GameMain.m_TotalScore = new ScrambleInt(m_TotalScore);
			}
		}

		yield return new WaitForSeconds(4.0f);

		m_Result.SetActive(false);

		//クレジット表示へ移行
		StartCoroutine("CreditSeq");
		m_Step = Step.Credit;
	}

	public IEnumerator CreditSeq()
	{
		// && binds tighter than ||, so the true end shows on difficulty 2 without a continue, or
		// in any game with more than one player.
		if (GameMain.m_GameDifficulty == 2 && GameMain.m_isContinue == false || GameMain.m_StartPlayerNum > 1)
		{
			//トゥルーエンド表示
			StartCoroutine("TrueEndSeq");
		}

		SoundManager.StartSound(16);

		yield return new WaitForSeconds(3.0f);

		// From here a Submit press in Update may start ExitSeq.
		m_Skip = false;

		// Scrolls 0.25 units per 1/60 second, 15 units per second, rounded to whole units, until
		// the end logo's world y reaches 30.
		while(m_LogoTheEnd.transform.position.y < 30)
		{
			m_CreditPosY += 0.25f * Time.deltaTime * 60;
			m_CreditMain.transform.SetPosY(Mathf.Round(m_CreditPosY));

			yield return null;
		}

		yield return new WaitForSeconds(8.0f);

		//スキップしていない時
		//エンディングを終了
		if (m_Skip == false)
		{
			m_Skip = true;

			StartCoroutine("ExitSeq");
			m_Step = Step.Exit;
		}
	}

	//終了処理
	public IEnumerator ExitSeq() {

		//BGM停止
		SoundManager.StopByCategory(SoundCategory.BGM, 4f);

		//フェードアウト
		Common.SubFadeOut(4.0f, new Color(0f, 0f, 0f, 0f));
		while (Common.FadeSync() == false) yield return null;

		// Short hold on the faded screen before the scene change.
		yield return new WaitForSeconds(1.0f);

		//ロック解除画面へ遷移
		SceneManager.LoadScene ("UnLock");

		yield return null;
	}

	//トゥルーエンド表示時の処理
	public IEnumerator TrueEndSeq()
	{
		bool two_flg = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf);

		// The starting tint is saved so both fades can return to it.
		Color alph = m_Window.material.GetColor("_TintColor"); 

		// i counts 60ths of a second, so each of these fades lasts about 2000/60, roughly 33
		// seconds. The window darkens to half-alpha black, the true end picture is shown, then the
		// tint returns. The final SetColor after each loop lands exactly on the end colour, since
		// the loop stops just short of 1.
		for (float i = 0; i < 2000; i += Time.deltaTime * 60) {
			m_Window.material.SetColor("_TintColor", Color.Lerp(alph, new Color(0f, 0f, 0f, 0.5f), i / 2000));
			yield return null;
		}

		m_Window.material.SetColor("_TintColor", Color.Lerp(alph, new Color(0f, 0f, 0f, 0.5f), 1));

		m_TrueEnd.SetActive(true);
		

		for (float i = 0; i < 2000; i += Time.deltaTime * 60) {
			m_Window.material.SetColor("_TintColor", Color.Lerp(new Color(0f, 0f, 0f, 0.5f), alph, i / 2000));
			yield return null;
		}

		m_Window.material.SetColor("_TintColor", Color.Lerp(new Color(0f, 0f, 0f, 0.5f), alph, 1));


		// Holds until the credit scroll carries the end logo up to world y -100.
		while (m_LogoTheEnd.transform.position.y < -100)
		{
			yield return null;
		}

		// About 400/60, roughly 6.7 seconds, to fade the tint fully transparent.
		for (float i = 0; i < 400; i += Time.deltaTime * 60)
		{
			m_Window.material.SetColor("_TintColor", Color.Lerp(alph, new Color(0, 0, 0, 0f), i / 400));
			yield return null;
		}

		m_Window.material.SetColor("_TintColor", Color.Lerp(alph, new Color(0f, 0f, 0f, 0f), 1));

		yield return null;
	}

	//トゥルーエンドの絵を動かす
	public IEnumerator TrueEndAnmSeq()
	{
		// Sprite numbers per tick: A shows four frames for 12 ticks each (48 entries), B shows
		// eight frames for 4 ticks each (32 entries).
		int[] A_NUM = new int[] {
		7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7,
		8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8,
		9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9,
		10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10,
		};

		int[] B_NUM = new int[] {
		11, 11, 11, 11,
		12, 12, 12, 12,
		13, 13, 13, 13,
		14, 14, 14, 14,
		15, 15, 15, 15,
		16, 16, 16, 16,
		17, 17, 17, 17,
		18, 18, 18, 18
		};

		// Never ends; runs from Start for as long as the coroutine's object lives.
		while(true)
		{
			m_TrueEndSprCountA += Time.deltaTime * 60;

			if(m_TrueEndSprCountA >= A_NUM.Length)
			{
				// Subtracting the length rather than resetting to zero keeps the fractional
				// remainder, so the loop stays in step with elapsed time.
				m_TrueEndSprCountA -= A_NUM.Length;
			}

			m_TrueEndSprA.m_SpriteNum = A_NUM[(int)m_TrueEndSprCountA];

			m_TrueEndSprCountB += Time.deltaTime * 60;

			if(m_TrueEndSprCountB >= B_NUM.Length)
			{
				m_TrueEndSprCountB -= B_NUM.Length;
			}

			m_TrueEndSprB.m_SpriteNum = B_NUM[(int)m_TrueEndSprCountB];

			yield return null;
		}
	}
}
