/*
 * Plays a cut-in that shows two characters and two text strips, then loads a stage scene, or goes
 * back to the title if submit is pressed. Start picks the demo type, using Title.m_DemoNum when it
 * is set and the inspector value otherwise. It then fills the player slots, activates the upper
 * and lower characters, sets the text texture offsets and launches StartSeq. StartSeq runs the
 * timed animation and ends by loading a scene from StageNameTbl. Update can start GoTitletSeq
 * once; that coroutine fades out, stops StartSeq by name and loads the title scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using wgUnityTransform;

/// <summary>
/// OP・EDゲーム開始デモクラス
/// </summary>
public class CutInDemo : MonoBehaviour
{
	//==================================================================
	//【メンバ定数】

	//デモ・カットインデータ番号
	public enum DemoType {
		Op0_Clint_Annie,
		Op1_Clint_Doris,
		Op2_Annie_Bullet,
		Op3_Doris_Bullet,
		Ed0_Clint,
		Ed0_Annie,
		Ed0_Doris,
		Ed0_Bullet,
	}

	//==================================================================
	//【メンバ変数】

	//インスペクタ設定
	public bool m_isED = false;
	public DemoType	m_DemoType = DemoType.Op0_Clint_Annie;
	public bool m_ReplayRecMode = false;
	public CutInOpChara m_Clint;
	public CutInOpChara m_Annie;
	public CutInOpChara m_Doris;
	public CutInOpChara m_Bullet;
	public CutInOpChara m_Kid;
	public MeshRenderer m_TextU;
	public MeshRenderer m_TextD;
	public MeshRenderer m_Fade;
	public Material		m_MatOpText;
	public Material		m_MatEdText;


	//作業変数
	private CutInOpChara m_CharU;
	/// <summary>
	/// m_CharU and m_CharD hold the two characters chosen in Start; StartSeq reads both, so Start
	/// must run first.
	/// </summary>
	private CutInOpChara m_CharD;

	//キャンセルフラグ
	private bool m_isCancel = false;

	//遷移ステージ名配列
	private string[] StageNameTbl = {"Stage2_1", "Stage3_1", "Stage4_2", "Stage5_1"};


	//==================================================================
	//【メンバ関数】

	/// <summary>
	/// 起動コールバック
	/// </summary>
	void	Awake(){
		Common.LoadScene();
	}

	/// <summary>
	/// 開始コールバック
	/// </summary>
	void Start() {
		//デモ番号の適正化
		if (Title.m_DemoNum != 0) {
			// A stored demo number wins over the inspector choice, and masking with 3 keeps the
			// type among the four Op entries; for example m_DemoNum 6 gives (6-1)&3 = 1, which is
			// Op1_Clint_Doris.
			m_DemoType = (DemoType)((Title.m_DemoNum-1) & 3);
		}else{
			// With no stored number, the inspector type is written back one-based, so zero keeps
			// meaning "unset". Reading it back through the branch above gives the same type for
			// Op0 to Op3, while Ed types fold onto Op types through the mask.
			Title.m_DemoNum = (int)m_DemoType + 1;

			if (m_ReplayRecMode) {
				GameMain.isReplayRecMode = true;
			}
		}

		//プレイヤー情報取得
		m_Clint.gameObject.SetActive(false);
		m_Annie.gameObject.SetActive(false);
		m_Doris.gameObject.SetActive(false);
		m_Bullet.gameObject.SetActive(false);
		m_Kid.gameObject.SetActive(false);
		// Slots 0 and 1 receive a character only for the Op types; for the Ed types all four slots
		// stay Non.
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(0).m_Color = 0;
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(1).m_Color = 0;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;
		switch (m_DemoType) {
		case DemoType.Op0_Clint_Annie:
			m_CharU = m_Clint;
			m_CharD = m_Annie;
			GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
			GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Annie;
			break;
		case DemoType.Op1_Clint_Doris:
			m_CharU = m_Clint;
			m_CharD = m_Doris;
			GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
			GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Dolis;
			break;
		case DemoType.Op2_Annie_Bullet:
			m_CharU = m_Annie;
			m_CharD = m_Bullet;
			GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Annie;
			GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Bullet;
			break;
		case DemoType.Op3_Doris_Bullet:
			m_CharU = m_Doris;
			m_CharD = m_Bullet;
			GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Dolis;
			GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Bullet;
			break;
		case DemoType.Ed0_Clint:
			m_CharU = m_Clint;
			m_CharD = m_Kid;
			m_TextU.material = m_MatEdText;
			m_TextD.material = m_MatEdText;
			break;
		case DemoType.Ed0_Annie:
			m_CharU = m_Annie;
			m_CharD = m_Kid;
			m_TextU.material = m_MatEdText;
			m_TextD.material = m_MatEdText;
			break;
		case DemoType.Ed0_Doris:
			m_CharU = m_Doris;
			m_CharD = m_Kid;
			m_TextU.material = m_MatEdText;
			m_TextD.material = m_MatEdText;
			break;
		case DemoType.Ed0_Bullet:
			m_CharU = m_Bullet;
			m_CharD = m_Kid;
			m_TextU.material = m_MatEdText;
			m_TextD.material = m_MatEdText;
			break;
		}

		//配置処理
		m_CharU.InitU();
		m_CharD.InitD();
		m_CharU.gameObject.SetActive(true);
		m_CharD.gameObject.SetActive(true);

		//テキストUV
		float BaseV = 1.0f - ((int)m_DemoType + 0.5f)/8.0f;
		if ((int)m_DemoType >= 4) BaseV -= (0.5f);
		if (LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.US)
			BaseV += (0.5f);
		m_TextU.material.SetTextureOffset("_MainTex", new Vector2(0.0f, BaseV));
		m_TextD.material.SetTextureOffset("_MainTex", new Vector2(0.0f, BaseV - 0.0625f));

		//フェード設定
		Common.SubFadeIn(0.0f);

		//サウンドゲームスタート
		SoundManager.StartSound(1);

		//開始・終了コルーチン起動
		StartCoroutine("StartSeq");
	}

	/// <summary>
	/// 開始演出シーケンスコルーチン
	/// </summary>
	/// <returns>コルーチン戻り値</returns>
	public IEnumerator StartSeq() {
		//フェードアウト初期化
		m_Fade.material.SetColor ("_Color", new Color (0.0f, 0.0f, 0.0f, 1.0f));
		m_TextU.transform.SetLocalSclY (0.0f);
		m_TextD.transform.SetLocalSclY (0.0f);
		m_CharU.transform.SetPosX (-512.0f);
		m_CharD.transform.SetPosX ( 512.0f);
		m_TextU.material.SetFloat ("_MaskVal", 1.0f);
		m_TextD.material.SetFloat ("_MaskVal", 1.0f);
		// Timer counts in 60 Hz frame units, so this 32-unit loop lasts about 0.53 s at any frame
		// rate. Each pass scales the transform's x by 0.85^(deltaTime*60), which is one factor of
		// 0.85 per 60 Hz frame; for example -512 becomes -435.2 after one such frame.
		for (float Timer = 32.0f; Timer >= 0.0f; Timer -= Time.deltaTime*60.0f) {
			m_CharU.transform.SetPosX (Mathf.Pow(0.85f, Time.deltaTime*60.0f) * m_CharU.transform.position.x);
			m_CharD.transform.SetPosX (Mathf.Pow(0.85f, Time.deltaTime*60.0f) * m_CharD.transform.position.x);
			yield return null;
		}
		// Exponential scaling never reaches zero on its own, so x is set to exactly 0 here.
		m_CharU.transform.SetPosX (0.0f);
		m_CharD.transform.SetPosX (0.0f);
		// Fade alpha falls from 1 to 0 over 40 units (about 0.67 s), and then the fade renderer is
		// switched off.
		for (float Timer = 40.0f; Timer >= 0.0f; Timer -= Time.deltaTime*60.0f) {
			float F = Timer/40.0f;
			m_Fade.material.SetColor ("_Color", new Color (0.0f, 0.0f, 0.0f, F));
			yield return null;
		}
		//フェード解除
		m_Fade.enabled = false;
		yield return new WaitForSeconds (0.2f);

		//テキスト拡大
		for (float Timer = 0.0f; Timer < 8.0f; Timer += Time.deltaTime*60.0f) {
			m_TextU.transform.SetLocalSclY (32.0f*Timer/8.0f);
			yield return null;
		}
		m_TextU.transform.SetLocalSclY (32.0f);
		yield return new WaitForSeconds (0.1f);

		//テキストフェードアウト
		for (float Timer = 0.0f; Timer < 64.0f; Timer += Time.deltaTime*60.0f) {
			m_TextU.material.SetFloat ("_MaskVal", 1.0f - Timer/64.0f);
			yield return null;
		}
		m_TextU.material.SetFloat ("_MaskVal", 0.0f);
		yield return new WaitForSeconds (1.0f);

		//テキスト拡大
		for (float Timer = 0.0f; Timer < 8.0f; Timer += Time.deltaTime*60.0f) {
			m_TextD.transform.SetLocalSclY (32.0f*Timer/8.0f);
			yield return null;
		}
		m_TextD.transform.SetLocalSclY (32.0f);
		yield return new WaitForSeconds (0.2f);

		//テキストフェードアウト
		for (float Timer = 0.0f; Timer < 64.0f; Timer += Time.deltaTime*60.0f) {
			m_TextD.material.SetFloat ("_MaskVal", 1.0f - Timer/64.0f);
			yield return null;
		}
		m_TextD.material.SetFloat ("_MaskVal", 0.0f);
		yield return new WaitForSeconds (1.0f);

		//テキスト縮小
		for (float Timer = 8.0f; Timer > 0.0f; Timer -= Time.deltaTime*60.0f) {
			m_TextU.transform.SetLocalSclY (32.0f*Timer/8.0f);
			m_TextD.transform.SetLocalSclY (32.0f*Timer/8.0f);
			yield return null;
		}
		m_TextU.transform.SetLocalSclY (0.0f);
		m_TextD.transform.SetLocalSclY (0.0f);


		//フェード設定
		m_Fade.enabled = true;
		// The fade renderer is turned back on, and alpha climbs to 1 over 20 units (about 0.33 s).
		for (float Timer = 0.0f; Timer < 20.0f; Timer += Time.deltaTime*60.0f) {
			float F = Timer/20.0f;
			m_Fade.material.SetColor ("_Color", new Color (0.0f, 0.0f, 0.0f, F));
			yield return null;
		}
		m_Fade.material.SetColor ("_Color", new Color (0.0f, 0.0f, 0.0f, 1.0f));

		//キャラのスクロール
		for (float F = 0.0f; F < 16.0f; F += Time.deltaTime*60.0f) {
			m_CharU.transform.SetPosX (F*32.0f);
			m_CharD.transform.SetPosX (-F*32.0f);
			yield return null;
		}

		//次ステートに移行
		GameMain.InitGame ();
		GameMain.isTitleDemo = true;
		SceneManager.LoadScene(StageNameTbl[((int)m_DemoType) & 3]);
		yield return null;
	}

	/// <summary>
	/// タイトルに戻るコルーチン
	/// </summary>
	/// <returns>コルーチン戻り値</returns>
	public IEnumerator GoTitletSeq() {
		//サウンドフェードスタート
		SoundManager.StopAll (0.5f);
		// The sound fade (0.5) and the screen fade (0.25) start together, and the loop below polls
		// FadeSync once per frame.
		Common.SubFadeOut (0.25f);

		//フェード終了待ち
		while (!Common.FadeSync ()) {
			yield return null;
		}

		//開始コルーチン終了
		StopCoroutine ("StartSeq");

		//ウェイト
		yield return new WaitForSeconds (0.5f);

		//タイトル遷移
		SceneManager.LoadScene("Title");
		yield return null;
	}

	/// <summary>
	/// 更新コールバック
	/// </summary>
	void Update(){
		// m_isCancel makes any later submit press do nothing, so GoTitletSeq starts at most once.
		if (Common.TrgSubmit && !m_isCancel) {
			m_isCancel = true;
			StartCoroutine("GoTitletSeq");
		}
	}
}
