/*
 * Runs the stage-select screen, where a four-faced lever shows stage panels that the player turns
 * with up and down and confirms with submit. Start builds the four Panel entries from GameMain's
 * clear flags and player count. Update drives a small step machine, and each animation is a
 * coroutine that either sets the step back to Move or leaves it at Wait while the scene closes.
 * The static m_CylinderAgl holds the lever angle, and every lookup turns it into the selected
 * panel with (4 - angle) & 3, so angle 1 selects panel 3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class StageSelect : MonoBehaviour
{
	public enum Mode
	{
		Nop,
		Stage1,
		Stage2_5,
		Stage3_6,
		Stage4_7,
		Stage8,
	}

	private enum Step
	{
		Init,
		Move,
		Close,
		Wait,
	}

	/// <summary>
	/// Static, so the value outlives this scene; Awake only fills it from m_StartMode while it is
	/// still Nop.
	/// </summary>
	public static Mode		m_Mode;						// モード
	public Mode				m_StartMode;
	private Step			m_Step;						// 処理ステップ
	private int				m_Timer;					// 汎用タイマー
	private float			m_fTimer;					// 汎用タイマー
	private float			m_RollSpd;					// ロース速度
	/// <summary>
	/// Also picks which row of GameMain.StageList the four faces are read from.
	/// </summary>
	private int				m_StageOfs;					// ステージオフセット（二択用
	private Panel[]			m_StagePanel = new Panel[4];	// ステージ枠情報

	public SFCGSpriteRenderer[]	m_SpriteDisplay;			// スプライト／ステージ名
	public SFCGSpriteRenderer[]	m_SpriteMap;				// スプライト／ステージマップ
	public SFCGSpriteRenderer[]	m_PlayerFace;				// スプライト／プレイヤー顔アイコン
	public SFCGSpriteRenderer	m_SpriteCylinder;			// スプライト／レバー部
	public SFCGSpriteRenderer	m_DisplayDummy;				// スプライト／レバー同期用ステージ名
	public SFCGSpriteRenderer	m_MapDummy;					// スプライト／レバー同期用ステージマップ
	public SFCGSpriteRenderer	m_SpriteCursor;				// スプライト／選択カーソル
	public SFCGSpriteRenderer	m_SpriteCursorUD;			// スプライト／上下カーソル
	public SFCGSpriteRenderer	m_SpriteGoodLuck;			// スプライト／Good Luck
	public StageSelectNum[]		m_ObjNum;					// スプライト／ナンバーオブジェクト
	private Common.InputManager	m_Input = new Common.InputManager();
	private bool isCursorEnabled;
	private bool isSt1St8;
	private bool isRollGoodLuck;
	/// <summary>
	/// Lever angle in whole quarter turns, kept in 0..3 and static, so the lever stays put for the
	/// next visit; only RollSeq changes it.
	/// </summary>
	public static float	m_CylinderAgl;

	/// <summary>
	/// One lever face: the stage it leads to, the bonus for choosing it, whether it is cleared, and
	/// that bonus split into digits for the number rollers.
	/// </summary>
	public class Panel
	{
		public int m_Index;
		public int m_Bonus;
		public bool m_isClear;
		public int[] m_BonusKeta = new int[6];
		
		/// <summary>
		/// The bonus is looked up by stage and by how many stages are already cleared; StageIndex
		/// is taken as 1-based.
		/// </summary>
		public void Init(GameMain.StageIndex StageIndex, int ClearNum, int StageOfs, bool isClear = false)
		{
		    // ステージインデックス
		    m_Index = (int)StageIndex - 1;
		    // クリア数から、ステージ枠とオフセットを考慮したボーナス取得
			m_Bonus = GameMain.StageBonus[m_Index][ClearNum];
			// クリアフラグ
			m_isClear = isClear;

			// クリア済みの場合
			if(isClear)
			{
			    // A cleared face shows a single 0 with every higher digit blank (-1).
			    m_BonusKeta[0] = 0;
			    m_BonusKeta[1] = -1;
			    m_BonusKeta[2] = -1;
			    m_BonusKeta[3] = -1;
			    m_BonusKeta[4] = -1;
			    m_BonusKeta[5] = -1;
			}
		    // 未クリアの場合
			else
			{
				// ボーナスを10で割ると、１の位が取れる
				int getBonus = m_Bonus;
				// 100万分くらいは使わないだろう
				for(int i = 0; i < m_BonusKeta.Length; i++)
				{
				    // Digits fill from the ones place upward and turn -1 once the remainder runs
				    // out; 3500 becomes 0,0,5,3,-1,-1, and a bonus of 0 gives all -1.
				    int kouho = getBonus % 10;	// 10で割った余りが候補
				    m_BonusKeta[i] = getBonus <= 0 ? -1 : kouho;	// 残りのボーナスが0以下だったら-1表示
				    getBonus /= 10;				// ボーナスの桁を下げる
				}
			}
		}
	}

	/// <summary>
	/// Indexed by Panel.m_Index, so stage index 0..7 maps onto these eight scenes.
	/// </summary>
	private string[] StageNameTbl = new string[]{
		"Stage1_1",
		"Stage2_1",
		"Stage3_1",
		"Stage4_1",
		"Stage5_1",
		"Stage6_1",
		"Stage7_1",
		"Stage8_1",
		};


	// ★アウェイク
	private void Awake()
	{
		Common.LoadScene();
	    if(m_Mode == Mode.Nop)		m_Mode = m_StartMode;
	}


	// ★スタート
	void Start()
	{
		// Places the lever and stage names at the stored angle before anything is shown. Offset
		// below: one player uses the difficulty capped at 2, more players use count minus 2, so
		// two players give 0 and four give 2.
		RefreshRoll(m_CylinderAgl);

		// プレイ人数が1人なら、難易度と同じステージから選択肢が始まる。2人以上なら、人数にしたがって。
		if(GameMain.m_StartPlayerNum <= 1)		m_StageOfs = Mathf.Min(2, GameMain.m_GameDifficulty);	// デフォルトオフセット
			else								m_StageOfs = GameMain.m_StartPlayerNum - 2;	// デフォルトオフセット

		// 枠構造体を作成
		for(int i = 0; i < 4; i++)
			m_StagePanel[i] = new Panel();

		// ステージ１がクリア済みでなかったら。
		if(GameMain.isStageClear[0] == false)
		{
			// With stage 1 uncleared, all four faces hold the same first stage and the screen goes
			// straight to its close sequence without input.
			m_StageOfs = 0;	// ステージ１は無条件でステージオフセット０にする
			isSt1St8 = true;
			// ダミー以外
			for(int i = 0; i < 4; i++)
			{
				m_StagePanel[i].Init(GameMain.StageList[0][0], 0, 0);
				m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(false);
			}
		}
		// ステージ１はクリア済み
		else
		{
			// Counts clear flags 1 through 6; reaching four switches to the single final stage,
			// fewer keeps the normal four-way choice.
			int stageNum = 0;
			for(int i = 1; i < 7; i++)
				if(GameMain.isStageClear[i] == true)
					stageNum++;
			// すべてのステージをクリアしている場合
			if(stageNum == 4)
			{
				// All four faces hold StageList[0][5], so the lever can only land on that stage.
				m_StageOfs = 0;	// ラストステージは無条件でステージオフセット０にする
				isSt1St8 = true;
				for(int i = 0; i < 4; i++)
				{
					m_StagePanel[i].Init(GameMain.StageList[0][5], 0, 0);
					m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(false);
				}
			}
			// ステージのクリア数が4未満の場合
			else
			{
				// ダミー以外
				for(int i = 0; i < 4; i++)
					m_StagePanel[i].Init(GameMain.StageList[m_StageOfs][i + 1], stageNum, m_StageOfs, GameMain.isStageClear[i + 1 + m_StageOfs]);
				// 描画
				for(int i = 0; i < m_SpriteMap.Length; i++)
				{
					// Map sprites start at 60, one per stage index.
					m_SpriteMap[i].m_SpriteNum = 60 + m_StagePanel[i].m_Index;
					// Face i uses clear flag i + 1 + offset, the same flag passed to Init, so a
					// cleared face is grayed out and Update refuses to submit it.
					m_SpriteMap[i].gameObject.GetComponent<StageSelectMap>().SetGrayOut(GameMain.isStageClear[i + 1 + m_StageOfs]);
				}
			}
		}

		// ダミー用変数の準備
		CopyMapDummy();
		
		// プレイヤー数に合わせた色を表示
		for(int i = 0; i < 4; i++)
		{
			if(GameMain.GetPlayerInfo(i).m_ChrIndex == GameMain.ChrIndex.Non)
		    	m_PlayerFace[i].enabled = false;
		    else
			{
		    	m_PlayerFace[i].enabled = true;
			    // Face sprites start at 96 for the first character after Non, and each player
			    // colour takes every second attribute.
			    m_PlayerFace[i].m_SpriteNum = 96 + ((int)(GameMain.GetPlayerInfo(i).m_ChrIndex - 1));	// 顔番号
			    m_PlayerFace[i].m_Atb 		= GameMain.GetPlayerInfo(i).m_Color * 2;	// 色
			}
		}
		
		// 初期状態では
		NumRollStop(4 - (int)m_CylinderAgl & 3);

	    // シーン切り替え開始
		if(isSt1St8)
		{
			// With only one possible stage the close sequence starts now; Wait keeps Update, which
			// runs after Start, from also launching OpenSeq for the default Init step.
			StartCoroutine("CloseSeq");
			m_Step = Step.Wait;
		}
	}


	// ★更新
	void Update()
	{
		// m_Timer counts frames, while m_fTimer counts 60 Hz ticks regardless of frame rate and
		// wraps at 256.
		m_Timer++;
		m_fTimer += Time.deltaTime * 60.0f;
		if(m_fTimer >= 256.0f)	m_fTimer -= 256.0f;
		// The arrows show while bits 2 and 16 of the tick count are both clear: ticks 0-1 and 4-5
		// shown, 2-3 and 16-31 hidden. They stay hidden when there is no choice.
		m_SpriteCursorUD.enabled = (((int)m_fTimer & 0x12) == 0x00) && !isSt1St8;
		
		
		// The selection cursor flickers, lit on one frame in four.
		if(isCursorEnabled)
			m_SpriteCursor.enabled = ((m_Timer & 3) == 2);
		else
			m_SpriteCursor.enabled = false;

		switch(m_Step)
		{
		// 開始
		case Step.Init:
			StartCoroutine("OpenSeq");
			m_Step = Step.Wait;
	    	break;

		// 動作
		case Step.Move:
			isCursorEnabled = true;
			int panelNum = 4 - (int)m_CylinderAgl & 3;
			Panel panel = m_StagePanel[panelNum];	// 参照するパネル

			// A cleared face ignores submit, but the lever can still be turned away from it.
			if(m_Input.TrgSubmit() && panel.m_isClear == false)
			{
				// 終了
				SoundManager.StopByCategory(SoundCategory.BGM, 1.0f);
		        SoundManager.StartSound(0x4005);
		        StartCoroutine("CloseSeq");
		        m_Step = Step.Wait;
		    }
			else if(m_Input.TrgUp())
			{
				// レバーを回す
				m_RollSpd = 1.0f;
		        SoundManager.StartSound(0x4004);
		        SoundManager.StartSound(0x406c);
		        // RollSeq sets the step back to Move when the turn ends, so input is ignored
		        // meanwhile.
		        StartCoroutine("RollSeq");
		        m_Step = Step.Wait;
			}
			else if(m_Input.TrgDown())
			{
				// レバーを回す
				m_RollSpd = -1.0f;
		        SoundManager.StartSound(0x4004);
		        SoundManager.StartSound(0x406c);
		        StartCoroutine("RollSeq");
		        m_Step = Step.Wait;
			}
	    	break;
		}
	}


	// ★開始シーケンス
	public IEnumerator OpenSeq()
	{
		// SE
		SoundManager.StartSound(2);

	    // 数字とマップスプライトを一時的に非表示にする
	    for(int i = 0; i < m_SpriteMap.Length; i++)		m_SpriteMap[i].gameObject.SetActive(false);
	    // The front stage name is swapped for m_DisplayDummy while the panels open.
	    m_SpriteDisplay[4 - (int)m_CylinderAgl & 3].enabled = false;
	    m_DisplayDummy.enabled = true;

	    // 全体が暗い状態から中くらいに明るくする
		Common.SubFadeIn(0.5f, Color.black);
			
		// 枠内同期
		while(!Common.FadeSync())
			yield return null;
		
		// シーン内オブジェクト同期
		{
			// SendMessageやられへんので開始処理
			StageSelectPanel[] panel = FindObjectsOfType<StageSelectPanel>();
			// Each panel gets StartOpen, then the loop polls SyncOpen once per frame and leaves
			// after the first frame in which none reports true; objects are searched again on each
			// pass.
			foreach(StageSelectPanel hako in panel)
				hako.StartOpen();

			bool isSync = false;

			while(true)
			{
				isSync = false;

				StageSelectPanel[] buf = FindObjectsOfType<StageSelectPanel>();
				foreach(StageSelectPanel hako in buf)
					if(hako.SyncOpen())		isSync = true;
					
				yield return null;

				if(!isSync)
					break;
			}
		}
		
		// シーン内オブジェクト同期
		{
			// SendMessageやられへんので開始処理
			StageSelectDisplay[] display = FindObjectsOfType<StageSelectDisplay>();
			foreach(StageSelectDisplay  hako in display)
				hako.StartOpen();

			bool isSync = false;

			while(true)
			{
				isSync = false;

				StageSelectDisplay[] buf = FindObjectsOfType<StageSelectDisplay>();
				foreach(StageSelectDisplay hako in buf)
					if(hako.SyncOpen())		isSync = true;
					
				yield return null;

				if(!isSync)
					break;
			}
		}

	    // 数字とマップスプライトを表示する
	    for(int i = 0; i < m_SpriteMap.Length; i++)		m_SpriteMap[i].gameObject.SetActive(true);
	    m_SpriteDisplay[4 - (int)m_CylinderAgl & 3].enabled = true;
		
			// Maps, stage name and input only return after both open phases finish.
			Common.SetButtonCaptionOK();

		// 移動開始に切り替える。
		m_Step = Step.Move;
	}
	
	
	// ★終了シーケンス
	public IEnumerator CloseSeq()
	{
		// 操作説明YES・YESを消す
		Common.ClearButtonCaption();
		
		isCursorEnabled = false;

		// 全体が暗い状態から中くらいに明るくする
		if(isSt1St8)
			Common.SubFadeIn(0.5f, Color.black);
		
			
		// Digits start spinning at once while the panels close.
		StartCoroutine("NumRollStartSeq");
		
	    // 数字とマップスプライトを一時的に非表示にする
	    for(int i = 0; i < m_SpriteMap.Length; i++)		m_SpriteMap[i].gameObject.SetActive(false);
	    m_DisplayDummy.enabled = true;
	    

		// Stage-name displays are closed only when OpenSeq opened them, which the single-choice
		// case skips.
		if(!isSt1St8)
		{
			// シーン内オブジェクト同期
			{
				// SendMessageやられへんので開始処理
				StageSelectDisplay[] display = FindObjectsOfType<StageSelectDisplay>();
				foreach(StageSelectDisplay  hako in display)
					hako.StartClose();

				bool isSync = false;

				while(true)
				{
					isSync = false;

					StageSelectDisplay[] buf = FindObjectsOfType<StageSelectDisplay>();
					foreach(StageSelectDisplay hako in buf)
						if(hako.SyncOpen())		isSync = true;
						
					yield return null;

					if(!isSync)
						break;
				}
			}
		}

		// Good Luck keeps cycling until isRollGoodLuck is cleared below.
		StartCoroutine("RollGoodLuckSeq");

		// シーン内オブジェクト同期
		{
			// SendMessageやられへんので開始処理
			StageSelectPanel[] panel = FindObjectsOfType<StageSelectPanel>();
			foreach(StageSelectPanel hako in panel)
				hako.StartClose();
				
			isCursorEnabled = false;

			bool isSync = false;

			while(true)
			{
				isSync = false;

				StageSelectPanel[] buf = FindObjectsOfType<StageSelectPanel>();
				foreach(StageSelectPanel hako in buf)
					if(hako.SyncClose())		isSync = true;
					
				yield return null;

				if(!isSync)
					break;
			}
		}

		// SE
		SoundManager.StartSound(3);

		// The Good Luck loop ends only after it finishes its current five-sprite pass.
		isRollGoodLuck = false;

		// Good Luck演出を少し見せる
		yield return new WaitForSeconds(1.5f);

		// ワクを触っていない状態でロール開始
		StartCoroutine("NumRollStopSeq");
		
		// Good Luck演出を少し見せる
		yield return new WaitForSeconds(1.5f);
		
		// LoadStage waits until FadeSync reports the fade-out done.
		Common.SubFadeOut(1.0f, Color.black);
		
		// 枠内同期
		while(!Common.FadeSync())
			yield return null;
		
		LoadStage();

		// 何もしない状態になる
		m_Step = Step.Wait;
	}
	


	// ★選択レバーを最新の位置に同期
	// RollSeq()と同じタイミングで啓上
	private void RefreshRoll(float Agl){

		// Sixteen lever frames per full turn of four: angle 1.25 gives 5, sprite 14. The & 15 also
		// wraps negative angles, so -1 gives sprite 21, the same as angle 3.
		m_SpriteCylinder.m_SpriteNum = 9 + (((int)Mathf.Round(Agl * 4.0f)) & 15);
			
	    for(int i = 0; i < m_SpriteDisplay.Length; i++)
	    {
			// Each display sits a quarter turn from the next on an ellipse 88 wide and 80 high; at
			// angle 0, display 0 is at (-88, 0) and display 1 at (0, 80).
			float x = Mathf.Cos((Agl + i) * 0.5f * Mathf.PI) * 88.0f;
			float y = Mathf.Sin((Agl + i) * 0.5f * Mathf.PI) * 80.0f;
	    	m_SpriteDisplay[i].transform.SetLocalPosX(-(float)x);
	    	m_SpriteDisplay[i].transform.SetLocalPosY( (float)y);
		}
	}


	// ★ナンバーロール開始シーケンス
	public IEnumerator NumRollStartSeq()
	{
		// 情報の参照
		Panel panel = m_StagePanel[4 - (int)m_CylinderAgl & 3];	// 参照するパネル

		// ロール開始
		m_ObjNum[0].StartRoll(-1);
		// Digit objects 1-6 start one after another, three 60 Hz ticks apart, each given the digit
		// it will stop on; object 0 starts with -1.
		for(int j = 0; j < 6; j++)
		{
			float timer = 0.0f;
			while(timer < 3.0f)
			{
				yield return null;
				timer += Time.deltaTime * 60.0f;
			}
			m_ObjNum[j + 1].StartRoll(panel.m_BonusKeta[j]);
		}
	}



	// ★ナンバーロール開始処理
	public void NumRollStart()
	{
		// 情報の参照
		Panel panel = m_StagePanel[4 - (int)m_CylinderAgl & 3];	// 参照するパネル

		// ロール開始
		m_ObjNum[0].StartRoll(-1);
		// Same as NumRollStartSeq but with no delay between digits.
		for(int j = 0; j < 6; j++)
			m_ObjNum[j + 1].StartRoll(panel.m_BonusKeta[j]);
	}


	// ★ナンバーロール停止シーケンス
	public IEnumerator NumRollStopSeq()
	{
		// 情報の参照
		Panel panel = m_StagePanel[4 - (int)m_CylinderAgl & 3];	// 参照するパネル

		// ナンバーストップ
		m_ObjNum[0].StopRoll(panel.m_Index);
		// Object 0 stops on the stage index, then the six digits stop in the same order and
		// spacing as NumRollStartSeq.
		for(int j = 0; j < 6; j++)
		{
			float timer = 0.0f;
			while(timer < 3.0f)
			{
				yield return null;
				timer += Time.deltaTime * 60.0f;
			}
			m_ObjNum[j + 1].StopRoll(panel.m_BonusKeta[j]);
		}
	}
	
	
	// ★ナンバーロール停止処理
	public void NumRollStop(int PanelNum)
	{
		// 情報の参照
		Panel panel = m_StagePanel[PanelNum];	// 参照するパネル

		// ナンバーストップ
		m_ObjNum[0].StopRoll(panel.m_Index);
		// Start uses this immediate form so the digits show the selected face without animation.
		for(int j = 0; j < 6; j++)
			m_ObjNum[j + 1].StopRoll(panel.m_BonusKeta[j]);
	}


	// ★ロールシーケンス
	public IEnumerator RollSeq()
	{
		// ステージ名ディスプレイを一時的に見えなくする
	    m_DisplayDummy.gameObject.SetActive(false);

		isCursorEnabled = false;	// カーソル非表示

		// 今のシリンダー角度を保存
		float st_Agl = m_CylinderAgl;

		// レバーのアングルを進めるスピードに応じて0か1か3に進める
		if(m_RollSpd > 0)	m_CylinderAgl = ((int)m_CylinderAgl + 1) & 3;
		else				m_CylinderAgl = ((int)m_CylinderAgl - 1) & 3;

		// ナンバーロール開始
		StartCoroutine("NumRollStartSeq");

		// レバー回すよ
		float spd = 0.0f;
	    // The stored angle is updated first, so NumRollStartSeq and the later stop read the new
	    // face, while the drawing eases from the saved angle toward one quarter turn further.
	    while(spd < 1.0f)
	    {
	    	float Agl = 0.0f;
	    	// 初期位置からのオフセット分だけ、回る方向にずらした位置にする
	    	if(m_RollSpd < 0.0f)	Agl = st_Agl - spd;
	    	else					Agl = st_Agl + spd;
			// Going up from 3 the drawing runs from 3 to 4, and the later snap to the stored 0
			// lands in the same place, since sprite frames and cos/sin positions both repeat every
			// 4.
			RefreshRoll(Agl);
	        yield return null;
	        // spd grows by one per twenty 60 Hz ticks, so a turn takes about a third of a second.
	        spd += Time.deltaTime * 60.0f / 20.0f;
		}
		// レバーを正位置にきっかり戻す
		RefreshRoll(m_CylinderAgl);
		
		// SE
		SoundManager.StartSound(0x406d);

		// ナンバーロール停止
		StartCoroutine("NumRollStopSeq");
		
		// ステージマップスプライトのレバー位置同期ダミー用変数を準備
		CopyMapDummy();

		// ステージ名ディスプレイを見えるようにする
	    m_DisplayDummy.gameObject.SetActive(true);


		// 移動開始に切り替える。
		m_Step = Step.Move;
	    yield break;
	}
	
	
	// ★マップスプライトのレバー位置同期ダミー用変数を準備
	private void CopyMapDummy()
	{
	    // The dummy map copies the selected face's map sprite and gray-out state, so it matches
	    // what the lever shows.
	    m_MapDummy.m_SpriteNum = 60 + m_StagePanel[4 - (int)m_CylinderAgl & 3].m_Index;
	    bool gray = m_SpriteMap[4 - (int)m_CylinderAgl & 3].gameObject.GetComponent<StageSelectMap>().m_SetGrayOut;
	    m_MapDummy.gameObject.GetComponent<StageSelectMap>().SetGrayOut(gray);
	}


	// ★Good Luck文字を回す
	public IEnumerator RollGoodLuckSeq()
	{
		float timer = 0.0f;

		isRollGoodLuck = true;
		while(isRollGoodLuck)
		{
			
			m_SpriteGoodLuck.m_SpriteNum = 50;
		    // This adds frames per 60 Hz tick, and the loop yields once per whole unit, carrying
		    // the rest. At 60 fps each sprite after the first waits one frame, at 120 fps about
		    // two, and at 30 fps only every other sprite waits.
		    timer += 1.0f / (Time.deltaTime * 60.0f);
			for(; timer > 1.0f; timer -= 1.0f)
				yield return null;
			
			m_SpriteGoodLuck.m_SpriteNum = 51;
		    timer += 1.0f / (Time.deltaTime * 60.0f);
			for(; timer > 1.0f; timer -= 1.0f)
				yield return null;
			
			m_SpriteGoodLuck.m_SpriteNum = 52;
		    timer += 1.0f / (Time.deltaTime * 60.0f);
			for(; timer > 1.0f; timer -= 1.0f)
				yield return null;
			
			m_SpriteGoodLuck.m_SpriteNum = 53;
		    timer += 1.0f / (Time.deltaTime * 60.0f);
			for(; timer > 1.0f; timer -= 1.0f)
				yield return null;
			
			m_SpriteGoodLuck.m_SpriteNum = 54;
		    timer += 1.0f / (Time.deltaTime * 60.0f);
			for(; timer > 1.0f; timer -= 1.0f)
				yield return null;
		}
	}
	

	// ★ステージロード処理
	private void LoadStage()
	{
		// 情報の参照
		Panel panel = m_StagePanel[4 - (int)m_CylinderAgl & 3];	// 参照するパネル
		// 0-based index from Panel.Init, used for both the clear order and the scene table.
		int StageIndex = panel.m_Index;	// ステージインデックス

		// スコアにボーナスを加える
		GameMain.m_StageClearBonus = panel.m_Bonus;

		// クリア順を記憶
		GameMain.m_StageClearOrder[GameMain.m_StageClearCount] = StageIndex;
		
		// 初期化
		GameMain.InitStage();

        // Loaded last, once the bonus, clear order and InitStage are set.
        SceneManager.LoadScene(StageNameTbl[StageIndex]);
	}
}
