/*
 * Plays an opening demo in which two characters slide in, title text is revealed and the screen
 * fades out; it then loads a stage as a title demo, or returns to the title if any input is
 * pressed. Start picks the demo type, fills the player slots and the text texture offsets, then
 * launches StartSeq. Update starts GoTitletSeq on the first press and sets m_isCancel. StartSeq
 * checks that flag before loading the stage, so a press during the exit animation still ends on
 * the title scene.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class CutInOpDemo : MonoBehaviour
{
	public enum DemoType {
		Op0_Clint_Annie,
		Op1_Clint_Doris,
		Op2_Annie_Bullet,
		Op3_Doris_Bullet,
	};

	public DemoType m_DemoType;
	public bool m_ReplayRecMode;
	public CutInOpChara m_Clint;
	public CutInOpChara m_Annie;
	public CutInOpChara m_Doris;
	public CutInOpChara m_Bullet;
	public CutInOpChara m_Kid;

	public MeshRenderer m_TextU;
	public MeshRenderer m_TextD;
	public MeshRenderer m_Fade;

	public Material m_MatOpText;
	public Material m_MatEdText;

	CutInOpChara m_CharU;
	CutInOpChara m_CharD;

	string[] StageNameTbl = {
		"Stage2_1",
		"Stage3_1",
		"Stage4_2",
		"Stage5_1",
	};

	bool m_isCancel;


	void Awake()
	{
		Common.LoadScene();
	}

	/// <summary>
	/// A nonzero Title.m_DemoNum is one-based and masked to 0..3, so 6 gives (5 &amp; 3) = 1, Op1.
	/// Otherwise the inspector type is written back as its one-based number.
	/// </summary>
	void Start()
	{
		// 挙動指定
		if (Title.m_DemoNum != 0) {
			// 直接選択
			m_DemoType = (DemoType)((Title.m_DemoNum - 1) & 3);
		} else {
			// タイトル経由
			Title.m_DemoNum = (int)m_DemoType + 1;

			// 手動挙動切替
			if (m_ReplayRecMode) {
				GameMain.isReplayRecMode = true;
			}
		}

		m_Clint.gameObject.SetActive(false);
		m_Annie.gameObject.SetActive(false);
		m_Doris.gameObject.SetActive(false);
		m_Bullet.gameObject.SetActive(false);
		m_Kid.gameObject.SetActive(false);

		// プレイヤー情報初期化
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Non;
		// Only slots 0 and 1 get a character below; slots 2 and 3 stay Non.
		GameMain.GetPlayerInfo(0).m_Color    = 0;
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(1).m_Color    = 0;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;

		switch (m_DemoType)
		{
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
		}
		m_CharU.InitU();
		m_CharD.InitD();

		m_CharU.gameObject.SetActive(true);
		m_CharD.gameObject.SetActive(true);

		float ofs = 1.0f - ((int)m_DemoType + 0.5f) / 8.0f;		// ちょうど中
		// The row sits at the centre of the type's eighth of the texture: Op2 gives 1 - 2.5/8 =
		// 0.6875. The US mode shifts by half the texture, giving 1.1875, and the lower text sits
		// 4/64 below.
		if (LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.US) {
			ofs += 0.5f;		// ENG のパターン
		}
		((MeshRenderer)m_TextU.GetComponent<Renderer>()).material.SetTextureOffset("_MainTex", new Vector2(0.0f, ofs));
		((MeshRenderer)m_TextD.GetComponent<Renderer>()).material.SetTextureOffset("_MainTex", new Vector2(0.0f, ofs - 4.0f / 64.0f));

		Common.SubFadeIn(0.0f);
		SoundManager.StartSound(1);

		// The string form lets GoTitletSeq stop it by name.
		StartCoroutine("StartSeq");
	}

	public IEnumerator StartSeq()
	{
		((MeshRenderer)m_Fade.GetComponent<Renderer>()).material.SetColor("_Color", new Color(0, 0, 0, 1));
		m_TextU.transform.SetLocalSclY(0.0f);
		m_TextD.transform.SetLocalSclY(0.0f);
		m_CharU.m_Pos.x = -64 * 8;
		m_CharD.m_Pos.x = +64 * 8;
		((MeshRenderer)m_TextU.GetComponent<Renderer>()).material.SetFloat("_MaskVal", 1.0f);
		((MeshRenderer)m_TextD.GetComponent<Renderer>()).material.SetFloat("_MaskVal", 1.0f);

		// イン移動
		for (float val = 32;val >= 0;val -= Time.deltaTime * 60) {
			// The 0.85 factor is raised to frames-at-60fps so the slide is independent of frame
			// rate. After about 32 frames -512 shrinks to roughly -2.8, and the lines below snap
			// it to 0.
			m_CharU.m_Pos.x *= Mathf.Pow(0.85f, Time.deltaTime * 60);
			m_CharD.m_Pos.x *= Mathf.Pow(0.85f, Time.deltaTime * 60);
			yield return null;
		}
		m_CharU.m_Pos.x = 0;
		m_CharD.m_Pos.x = 0;

		// フェードイン
		for (float val = 40;val > 0; val -= Time.deltaTime * 60) {
			// Alpha falls from 1 to 0 over 40 frames at 60fps, about 0.67 seconds.
			float alpha = (float)val / 40;
			((MeshRenderer)m_Fade.GetComponent<Renderer>()).material.SetColor("_Color", new Color(0, 0, 0, alpha));

			yield return null;
		}
		// Disabled once clear so the quad stops covering the scene until the fade-out.
		m_Fade.enabled = false;

		yield return new WaitForSeconds(0.2f);

		// タイトル表示
		for (float val = 0;val < 8; val += Time.deltaTime * 60) {
			// Height grows from 0 to 32 over 8 frames. The final value is set after the loop
			// because the last step can fall short.
			m_TextU.transform.SetLocalSclY(32 * val / 8);
			yield return null;
		}
		m_TextU.transform.SetLocalSclY(32);
		yield return new WaitForSeconds(0.1f);
		// The mask drops from 1 to 0 over 64 frames, revealing the text progressively.
		for (float val = 0;val < 64; val += Time.deltaTime * 60) {
			((MeshRenderer)m_TextU.GetComponent<Renderer>()).material.SetFloat("_MaskVal", 1.0f - val / 64.0f);
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);

		for (float val = 0;val < 8; val += Time.deltaTime * 60) {
			m_TextD.transform.SetLocalSclY(32 * val / 8);
			yield return null;
		}
		m_TextD.transform.SetLocalSclY(32);
		yield return new WaitForSeconds(0.2f);
		for (float val = 0;val < 64; val += Time.deltaTime * 60) {
			((MeshRenderer)m_TextD.GetComponent<Renderer>()).material.SetFloat("_MaskVal", 1.0f - val / 64.0f);
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);

		// アウト移動
		for (float val = 8;val > 0;val -= Time.deltaTime * 60) {
			m_TextU.transform.SetLocalSclY(32 * val / 8);
			m_TextD.transform.SetLocalSclY(32 * val / 8);
			yield return null;
		}
		m_TextU.transform.SetLocalSclY(0.0f);
		m_TextD.transform.SetLocalSclY(0.0f);
		m_Fade.enabled = true;
		// Darkens back to opaque over 20 frames.
		for (float val = 0;val < 20; val += Time.deltaTime * 60) {
			float alpha = (float)val / 20;
			((MeshRenderer)m_Fade.GetComponent<Renderer>()).material.SetColor("_Color", new Color(0, 0, 0, alpha));
			yield return null;
		}
		((MeshRenderer)m_Fade.GetComponent<Renderer>()).material.SetColor("_Color", new Color(0, 0, 0, 1));

		// 両者のアウト移動
		for (float val = 0;val < 16;val += Time.deltaTime * 60) {
			// Each character leaves toward the side opposite its entry, reaching 512 after 16
			// frames.
			m_CharU.m_Pos.x = val * 32;
			m_CharD.m_Pos.x = -val * 32;
			yield return null;
		}

		// タイトルへ
		if (m_isCancel) {
			// Cancellation already owns the scene change to the title.
			yield break;
		}

		GameMain.InitGame();
		GameMain.m_GameDifficulty = 0;	//簡単
		GameMain.isTitleDemo = true;

		// The mask keeps the index inside the four-entry table.
		SceneManager.LoadScene(StageNameTbl[(int)m_DemoType & 3]);
		yield return null;
	}


	public IEnumerator GoTitletSeq()
	{
		SoundManager.StopAll(0.5f);

		Common.SubFadeOut(0.25f);
		while (!Common.FadeSync()) {
			yield return null;
		}

		// Stopped only after the fade, so StartSeq keeps animating under the fade.
		StopCoroutine("StartSeq");

		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene("Title");
		yield return null;
	}


	void Update()
	{
		if (Common.TrgLeft || Common.TrgRight || Common.TrgUp || Common.TrgDown || Common.TrgCancel || Common.TrgSubmit) {
			if (!m_isCancel) {
				// The flag makes later presses do nothing, so GoTitletSeq runs once.
				m_isCancel = true;
				StartCoroutine("GoTitletSeq");
			}
		}
	}
}
