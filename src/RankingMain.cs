/*
 * Drives the ranking screen with a step machine in Update. Input is read only in Operation.
 * Transitions run as coroutines that set the step to Wait first and return it to Operation when
 * they finish. Boards, background textures and titles are all indexed by the current mode, which
 * is static. Changing boards cross-fades the background and titles, loads the new board's scores
 * and then slides the boards. Cancelling saves, fades out and loads the Title scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class RankingMain : MonoBehaviour {

enum Step {
  Start,
  FadeWait,
  Operation,
  Wait
}
Step m_Step;
/// <summary>
/// Static, so the last viewed mode stays selected after leaving and re-entering the scene.
/// </summary>
static RankingBoard.Mode m_Mode;
public RankingBoard[] m_RankingBoard;
public Texture2D[] m_BGTexture;
public RankingTitle[] m_Title;
public MeshRenderer m_BGQuad;
public SFCGSpriteRenderer m_LR;
Common.InputManager m_Input = new Common.InputManager();
float m_Timer;
float m_Fade;
  public static bool m_NetworkSkip;

void Awake () {
  Common.LoadScene();
}

void Start () {
  //起動時にランキングを非表示
  for (int I=0; I<System.Enum.GetNames(typeof(RankingBoard.Mode)).Length; I++) {
    m_RankingBoard[I].gameObject.SetActive(false);
  }
  m_NetworkSkip=false;
  m_BGQuad.material.SetTexture("_MainTex",m_BGTexture[(int)m_Mode]);
  m_BGQuad.material.SetTexture("_SubTex",m_BGTexture[(int)m_Mode]);
}

void Update () {
  // Counts frames at 60 per second and stays within 0 to 256. Bit 8 flips every 8 frames, which
  // makes the sprite below blink between 15 and 14.
  m_Timer += Time.deltaTime * 60f;
  if (m_Timer > 256) {
    m_Timer -= 256;
  }
  switch (m_Step) {
  case Step.Start:
    //開始
    StartCoroutine("StartSeq");
    m_LR.m_SpriteNum = 0;
    m_Step = Step.Wait;
  break;
  case Step.FadeWait:
    m_LR.m_SpriteNum = 0;
    if (m_RankingBoard[(int)m_Mode].FadeSync()) {
      m_Step = Step.Operation;
    }
  break;
  case Step.Operation:
    Common.SetButtonCaptionBack();
    m_LR.m_SpriteNum = (((int)m_Timer & 8) != 0 ? 15 : 14);
    //上下
    if (m_Input.RptUp()) {
      m_RankingBoard[(int)m_Mode].ChangeCursor(-1f);
    }
    else if (m_Input.RptDown()) {
      m_RankingBoard[(int)m_Mode].ChangeCursor(+1f);
    }
    //左右
    else if (m_Input.TrgLeft()) {
      ChangeTab(-1);
    }
    else if (m_Input.TrgRight()) {
      ChangeTab(+1);
    }
    else if (Input.GetButtonDown("P1 L1")||Input.GetKeyDown(KeyCode.PageUp)) {
      SoundManager.StartSound(1<<0x0E|0x05);
      ChangeBoard(-1);
    }
    else if (Input.GetButtonDown("P1 R1")||Input.GetKeyDown(KeyCode.PageDown)) {
      SoundManager.StartSound(1<<0x0E|0x05);
      ChangeBoard(+1);
    }
    //終了
    else if (m_Input.TrgCancel()) {
      StartCoroutine("CancelSeq");
      m_Step = Step.Wait;
    }
  break;
  case Step.Wait:
    Common.ClearButtonCaption();
    m_LR.m_SpriteNum = 0;
  break;
  }
}
public IEnumerator StartSeq () {
  Common.SubFadeIn(0.5f,Color.black);
  while (!Common.FadeSync()) {
    yield return null;
  }
  Common.SetButtonCaptionBack();
  ChangeBoard(0);
}

public IEnumerator CancelSeq () {
  Common.ClearButtonCaption();
  Common.SetCaptionText("",-400);
  //セーブ開始
  SoundManager.StartSound(1<<0x0E|0x50);
  Common.EnableSaveAnm(true);
  SaveDataManager.Save();
  Common.SubFadeOut(0.5f,Color.black);
  while (!Common.FadeSync()) {
    yield return null;
  }
  //セーブ待ち
  while (SaveDataManager.state==SaveDataSys.State.Working) {
    yield return null;
  }
  Common.EnableSaveAnm(false);
  SceneManager.LoadScene("Title");
}

void ChangeBoard (int Spd) {
  // Wait blocks all input until the coroutine sets the step back to Operation.
  m_Step=Step.Wait;
  StartCoroutine("ChangeBoardSeq",Spd);
}
public void FadeDeive () {
  // Reaches 1 after 30 frames at 60 fps, which is half a second.
  m_Fade += Time.deltaTime * 60f / 30f;
  if (m_Fade > 1f) {
    m_Fade = 1f;
  }
  m_BGQuad.material.SetFloat("_FadeVal",m_Fade);
}
public IEnumerator ChangeBoardSeq (int Spd) {
  //現在の番号を取得
  int I = (int)m_Mode;
  //番号を変更
  m_Mode+=Spd;
  if (m_Mode < 0) {
    m_Mode = (RankingBoard.Mode)System.Enum.GetNames(typeof(RankingBoard.Mode)).Length -1;
  }
  else if (m_Mode >= (RankingBoard.Mode)System.Enum.GetNames(typeof(RankingBoard.Mode)).Length) {
    m_Mode = RankingBoard.Mode.SingleEasy;
  }
  //BGのフェード
	m_Fade = 0;
	// The shader blends from the old texture to the new one as _FadeVal rises from 0.
	m_BGQuad.material.SetTexture("_MainTex",m_BGTexture[I]);
	m_BGQuad.material.SetTexture("_SubTex",m_BGTexture[(int)m_Mode]);
  // Every title fades back, then the selected one fades forward again.
  for (var J=0;J<m_Title.Length;J++) {
    m_Title[J].Fade(+1/30f);
  }
  m_Title[(int)m_Mode].Fade(-1/30f);
  //移動先のランキングスコアを取得
  m_RankingBoard[(int)m_Mode].LoadDataFromNetwork();
  // Keeps waiting as long as the sync call returns true.
  while (m_RankingBoard[(int)m_Mode].LoadDataFromNetworkSync()) {
    yield return null;
  }
  // The old board moves out in the direction opposite to travel.
  m_RankingBoard[I].FadeOut(Spd*-1f);
  m_RankingBoard[(int)m_Mode].FadeIn(Mathf.Sign(Spd));
  while (!m_RankingBoard[(int)m_Mode].FadeSync()) {
    FadeDeive();
    yield return null;
  }
  // Lets the background fade finish even if the boards finish sliding first.
  while (m_Fade < 1f) {
    FadeDeive();
    yield return null;
  }
  m_Step = Step.Operation;
}
void ChangeTab (int Spd) {
  m_Step=Step.Wait;
  StartCoroutine("ChangeTabSeq",Spd);
}
public IEnumerator ChangeTabSeq (int Spd) {
  //タブを変更
  m_RankingBoard[(int)m_Mode].ChangeTab(Spd);
  //移動先のランキングスコアを取得
  m_RankingBoard[(int)m_Mode].LoadDataFromNetwork();
  while (m_RankingBoard[(int)m_Mode].LoadDataFromNetworkSync()) {
    yield return null;
  }
  m_RankingBoard[(int)m_Mode].RefreshBord();
  m_Step=Step.Operation;
  yield return null;
}
}
