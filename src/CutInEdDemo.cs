/*
 * Plays the ending cut-in for one character paired with m_Kid, then fades to white and loads the
 * "Ending" scene. Start picks the character from the first player not marked game over, applies
 * that player's color, places the pair, sets the text offsets and launches StartSeq. StartSeq
 * animates the entry and sets a constant drift through CutInOpChara.SetSpdX. It then reveals and
 * fades both text strips and finishes with the scene load. Nothing in this class cancels the
 * sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using wgUnityTransform;

/// <summary>
/// OP・EDゲーム開始デモクラス
/// </summary>
public class CutInEdDemo : MonoBehaviour
{
	//==================================================================
	//【メンバ定数】

	//デモ・カットインデータ番号
	public enum DemoType {
		Ed0_Clint,
		Ed0_Annie,
		Ed0_Doris,
		Ed0_Bullet,
	}

	//==================================================================
	//【メンバ変数】

	//インスペクタ設定
	public bool m_isED = false;
	public DemoType	m_DemoType = DemoType.Ed0_Clint;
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
	private CutInOpChara m_CharD;

	//キャンセルフラグ
	private bool m_isCancel = false;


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
		//プレイヤー情報取得
		int Color = 0;
		// Players 0 to m_StartPlayerNum-1 are scanned, and the first one not game over decides the
		// demo; its ChrIndex minus one is cast to DemoType. If there are no players, or all of
		// them are game over, the inspector type and color 0 remain.
		if (GameMain.m_StartPlayerNum != 0)
		{
			for (int i=0; i<GameMain.m_StartPlayerNum; ++i) {
				if (!GameMain.GetPlayerInfo(i).isGameOver) {
					Color = GameMain.GetPlayerInfo(i).m_Color;
					m_DemoType = (DemoType)((int)GameMain.GetPlayerInfo(i).m_ChrIndex-1);
					break;
				}
			}
		}

		//配置処理
		m_Clint.gameObject.SetActive(false);
		m_Annie.gameObject.SetActive(false);
		m_Doris.gameObject.SetActive(false);
		m_Bullet.gameObject.SetActive(false);
		m_Kid.gameObject.SetActive(false);
		switch (m_DemoType) {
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

		//色設定
		m_CharU.GetComponent<MeshRenderer>().material.SetFloat ("_Atb", (float)Color*2.0f);

		//テキストUV
		float BaseV = 1.0f - ((int)m_DemoType + 0.5f)/8.0f;
		if (LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.US)
			BaseV += (0.5f);
		m_TextU.material.SetTextureOffset("_MainTex", new Vector2(0.0f, BaseV));
		m_TextD.material.SetTextureOffset("_MainTex", new Vector2(0.0f, BaseV - 0.0625f));

		//フェード設定
		Common.SubFadeIn(0.0f);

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
		// Positions are written to m_Pos rather than to the transform; CutInOpChara.LateUpdate
		// copies them over every frame after rounding.
		m_CharU.m_Pos.x = -512.0f;
		m_CharD.m_Pos.x = 512.0f;
		m_TextU.material.SetFloat ("_MaskVal", 1.0f);
		m_TextD.material.SetFloat ("_MaskVal", 1.0f);

		//登場
		for (float F = 32.0f; F >= 0.0f; F -= Time.deltaTime*60.0f) {
			// Each pass covers a fraction 1 - 0.85^(deltaTime*60) of the remaining distance to
			// ∓80. At 60 fps that fraction is 0.15, so -512 becomes -447.2 after one frame.
			m_CharU.m_Pos.x = Mathf.Lerp (m_CharU.m_Pos.x, -80.0f, 1.0f - Mathf.Pow (0.85f, Time.deltaTime * 60.0f));
			m_CharD.m_Pos.x = Mathf.Lerp (m_CharD.m_Pos.x, 80.0f, 1.0f - Mathf.Pow (0.85f, Time.deltaTime * 60.0f));
			yield return null;
		}
		// The speed is computed from this single frame's deltaTime and then added unchanged every
		// frame by CutInOpChara.Update. As a result the upper character drifts toward +x and the
		// lower toward -x for the rest of the scene.
		m_CharU.SetSpdX( 0.1f * Time.deltaTime*60.0f);
		m_CharD.SetSpdX(-0.1f * Time.deltaTime*60.0f);
		yield return new WaitForSeconds (0.2f);

		//テキスト拡大
		for (float F = 0.0f; F < 8.0f; F += Time.deltaTime*60.0f) {
			m_TextU.transform.SetLocalSclY (32.0f*F/8.0f);
			yield return null;
		}
		m_TextU.transform.SetLocalSclY (32.0f);
		yield return new WaitForSeconds (0.1f);

		//テキストフェードアウト
		for (float F = 0.0f; F < 64.0f; F += Time.deltaTime*60.0f) {
			m_TextU.material.SetFloat ("_MaskVal", 1.0f - F/64.0f);
			yield return null;
		}
		m_TextU.material.SetFloat ("_MaskVal", 0.0f);
		yield return new WaitForSeconds (1.0f);

		//テキスト拡大
		for (float F = 0.0f; F < 8.0f; F += Time.deltaTime*60.0f) {
			m_TextD.transform.SetLocalSclY (32.0f*F/8.0f);
			yield return null;
		}
		m_TextD.transform.SetLocalSclY (32.0f);
		yield return new WaitForSeconds (0.2f);

		//テキストフェードアウト
		for (float F = 0.0f; F < 64.0f; F += Time.deltaTime*60.0f) {
			m_TextD.material.SetFloat ("_MaskVal", 1.0f - F/64.0f);
			yield return null;
		}
		m_TextD.material.SetFloat ("_MaskVal", 0.0f);
		yield return new WaitForSeconds (1.0f);

		//フェード設定
		Common.SubFadeOut (3.0f, new Color (1.0f, 1.0f, 1.0f, 1.0f));

		//フェード終了待ち
		while (!Common.FadeSync ()) {
			yield return null;
		}

		//ウェイト
		yield return new WaitForSeconds (0.5f);

		//ED遷移
		SceneManager.LoadScene("Ending");
		yield return null;
	}
}
