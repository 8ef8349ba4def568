/*
 * Shows a score ranking board that slides in and out horizontally and pages through up to 50
 * entries per tab, five rows at a time. Each tab's data is loaded once by a coroutine that calls
 * the network manager in order (availability check, own rank, rank list), waiting for it to go
 * idle between calls. RefreshBord then fills the local-player panel and five list panels from that
 * tab's cache. Callers poll FadeSync and LoadDataFromNetworkSync to learn when a slide or a load
 * has ended, and tab switching is ignored in multiplayer modes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RankingBoard : MonoBehaviour
{
    /// <summary>
    /// Enum order matters: values below Multi2P count as single-player, and the numeric value is
    /// used to build the server board index.
    /// </summary>
    public Mode m_Mode = Mode.SingleEasy;

    public SFCGAsciiRenderer[] m_TabAscii;
    public RankingPanel m_LocalPanel;
    public RankingPanel[] m_Panel;

    public TabIndex m_TabIndex = TabIndex.All;

    public enum Mode
    {
        SingleEasy = 0,
        SingleNormal,
        SingleHard,
        Multi2P,
        Multi3P,
        Multi4P,
    }

    public enum TabIndex
    {
        All = 0,
        Clint,
        Annie,
        Dolis,
        Bullet,
    }

    private float m_Fade;
    private float m_FadeSpd;
    private bool m_FadeIn;

    /// <summary>
    /// Per-tab cache of downloaded rankings; isFnish stops a second load, and the arrays hold
    /// MaxIndex entries because the rank list request asks for at most that many.
    /// </summary>
    public class Tab
    {
        public const int MaxIndex = 50;

        [NonSerialized]
        public GameMain.ScoreEntry m_ScoreEntryLocal = new GameMain.ScoreEntry();
        [NonSerialized]
        public string m_NameLocal;

        public bool isFnish;

        public int m_EntryNum;
        public int m_RankIndex;
        [NonSerialized]
        public GameMain.ScoreEntry[] m_ScoreEntry = new GameMain.ScoreEntry[MaxIndex];
        [NonSerialized]
        public string[] m_Name = new string[MaxIndex];
    }

    Tab[] m_Tab;

    void Awake()
    {
        // One Tab per TabIndex value (five), indexed by (int)m_TabIndex.
        m_Tab = new Tab[Enum.GetNames(typeof(TabIndex)).Length];
        for (int i = 0; i < m_Tab.Length; ++i)
        {
            m_Tab[i] = new Tab();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Starts off to the side at x = 512, matching a fade value of 1.
        transform.SetPosX(512);
    }

    // Update is called once per frame
    void Update()
    {
        // m_Fade runs 1→0 while fading in and 0→1 while fading out, stepping by |m_FadeSpd| each
        // frame. The x position is 512·fade² with the sign of the speed, so the motion eases. For
        // example, fade 0.5 at positive speed gives x = 128.
        if (m_FadeSpd != 0.0f)
        {
            // The sign is taken before m_FadeSpd may be zeroed below, so the last position keeps
            // the original side; Mathf.Sign(0) returns 1 and would otherwise always pick +512.
            float sign = Mathf.Sign(m_FadeSpd);
            if (m_FadeIn == true)
            {
                m_Fade -= Mathf.Abs(m_FadeSpd);
                if (m_Fade < 0.0f)
                {
                    m_Fade = 0.0f;
                    m_FadeSpd = 0.0f;
                }
            }
            else
            {
                m_Fade += Mathf.Abs(m_FadeSpd);
                if (m_Fade > 1.0f)
                {
                    m_Fade = 1.0f;
                    m_FadeSpd = 0.0f;
                    // A finished fade-out hides the whole board; FadeOut itself never deactivates
                    // it.
                    gameObject.SetActive(false);
                }
            }
            transform.SetPosX(Mathf.Round(512 * m_Fade * m_Fade * sign));
        }
    }

    static readonly int[] m_LocalScoreEntryIndexTbl =
    {
        0, 4, 8, 16, 17, 18,
    };

    /// <summary>
    /// In single-player modes, the selected tab label is bracketed with attribute 0 and the others
    /// get attribute 1. The All tab reads the local rank from m_Ranks[0], and character tabs read
    /// it from m_Ranks[1]. Then each of the five panels shows rank m_RankIndex+i+1 only if that
    /// rank is within m_EntryNum. For example, m_RankIndex 5 and m_EntryNum 7 show ranks 6 and 7
    /// and hide the other three panels.
    /// </summary>
    public void RefreshBord()
    {
        Tab tab = m_Tab[(int)m_TabIndex];
        int rankSlot = 0;
        if ((int)m_Mode < (int)Mode.Multi2P)
        {
            // single
            for (int i = 0; i < 5; ++i)
            {
                if (i == (int)m_TabIndex)
                {
                    m_TabAscii[i].m_Text = "[" + m_TabAscii[i].gameObject.name + "]";
                    m_TabAscii[i].m_Atb = 0;
                }
                else
                {
                    m_TabAscii[i].m_Text = m_TabAscii[i].gameObject.name;
                    m_TabAscii[i].m_Atb = 1;
                }
            }
            if ((int)m_TabIndex > 0)
            {
                rankSlot = 1;
            }
        }

        m_LocalPanel.RefreshPanel(tab.m_ScoreEntryLocal.m_Ranks[rankSlot], tab.m_NameLocal, tab.m_ScoreEntryLocal);
        for (int i = 0; i < 5; ++i)
        {
            int ranking = tab.m_RankIndex + i + 1;
            if (ranking <= tab.m_EntryNum)
            {
                m_Panel[i].gameObject.SetActive(true);
                m_Panel[i].RefreshPanel(ranking, tab.m_Name[tab.m_RankIndex + i], tab.m_ScoreEntry[tab.m_RankIndex + i]);
            }
            else
            {
                m_Panel[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pages by five rows. It moves back only while m_RankIndex &gt; 0, and forward only if the
    /// next page starts inside the entry count. With 12 entries it goes 0→5→10 and stops there. The
    /// sound plays only on an actual move, but the board is redrawn either way.
    /// </summary>
    public void ChangeCursor(float Spd)
    {
        Tab tab = m_Tab[(int)m_TabIndex];

        if (Spd < 0 && tab.m_RankIndex > 0)
        {
            SoundManager.StartSound(16388);
            tab.m_RankIndex -= 5;
        }
        if (Spd > 0 && tab.m_RankIndex + 5 < m_Tab[(int)m_TabIndex].m_EntryNum)
        {
            SoundManager.StartSound(16388);
            tab.m_RankIndex += 5;
        }

        RefreshBord();
    }

    /// <summary>
    /// Wraps the tab index within 0..4, so Bullet +1 becomes All and All −1 becomes Bullet. It
    /// neither redraws nor loads; the caller has to.
    /// </summary>
    public void ChangeTab(int Spd)
    {
        if ((int)m_Mode >= (int)Mode.Multi2P)
        {
            return;
        }
        SoundManager.StartSound(16388);
        m_TabIndex = (TabIndex)(m_TabIndex + Spd);
        if ((int)m_TabIndex < 0)
        {
            m_TabIndex = TabIndex.Bullet;
        }
        if ((int)m_TabIndex > 4)
        {
            m_TabIndex = TabIndex.All;
        }
    }

    /// <summary>
    /// Starts fully off to the side (fade 1) and sets the position at once, so no frame shows a
    /// stale position.
    /// </summary>
    public void FadeIn(float Spd)
    {
        transform.SetPosZ(0.0f);
        gameObject.SetActive(true);
        m_Fade = 1;
        // Speed is fixed at call time from that frame's deltaTime. With Spd 1 at 60 fps the step
        // is 1/40, so the slide takes 40 frames, and a negative Spd slides in from the opposite
        // side.
        m_FadeSpd = Time.deltaTime * 60.0f * Spd / 40.0f;
        RefreshBord();

        transform.SetPosX(Mathf.Round(512 * m_Fade * m_Fade * Mathf.Sign(m_FadeSpd)));

        m_FadeIn = true;
    }

    public void FadeOut(float Spd)
    {
        // Z is set to 10 while sliding away, against 0 while sliding in.
        transform.SetPosZ(10.0f);
        m_Fade = 0;
        m_FadeSpd = Time.deltaTime * 60.0f * Spd / 40.0f;
        m_FadeIn = false;

        transform.SetPosX(Mathf.Round(512 * m_Fade * m_Fade * Mathf.Sign(m_FadeSpd)));
    }

    /// <summary>
    /// True once no slide is running.
    /// </summary>
    public bool FadeSync()
    {
        return m_FadeSpd == 0.0f;
    }

    /// <summary>
    /// Tabs already loaded return at once. The object is activated first because Unity cannot start
    /// a coroutine on an inactive GameObject.
    /// </summary>
    public void LoadDataFromNetwork()
    {
        Tab tab = m_Tab[(int)m_TabIndex];
        if (tab.isFnish)
        {
            return;
        }

        gameObject.SetActive(true);
        isLoading = true;

        StartCoroutine("LoadDataFromNetworkSeq", tab);
    }

    IEnumerator LoadDataFromNetworkSeq(Tab _Tab)
    {
        Tab tab = _Tab;

        // Placeholder name, kept unless a non-empty online id is found below.
        tab.m_NameLocal = "????";
        // Null marks "not received yet"; the GetOwnRank callback fills it, and the null check
        // below restores an empty entry when the call failed, returned nothing or was skipped.
        tab.m_ScoreEntryLocal = null;
        // Once any load has failed, m_NetworkSkip makes later loads skip the network and only set
        // up an empty local entry.
        if (RankingMain.m_NetworkSkip == false)
        {
            Common.EnableNetworkAnm(true);
            //@ランキング取得
            int index;

            if ((int)m_Mode < (int)Mode.Multi2P)
            {
                // Single-player index = mode·5 + tab; for example, SingleNormal with Clint gives
                // 1·5+1 = 6. Multiplayer modes map to 20, 21 and 22.
                index = (int)m_Mode * 5 + (int)m_TabIndex;
            }
            else
            {
                index = (int)m_Mode - (int)Mode.Multi2P + 20;
                //@そうね！マルチプレイのときはタブがないよね！
            }

            // Starts as OK, so the availability check always runs.
            NetSys.Result netResult = NetSys.Result.OK;//@CheckAvailabilityエラー回避

            if (netResult == NetSys.Result.OK)
            {
                float spendTime = Time.unscaledTime;
                SingletonMonoBehaviour<NetManager>.instance.CheckAvailability(NetSys.Mode.GetRankList);
                // Each call is awaited by polling until the manager's state returns to None, then
                // its result decides whether the next call runs.
                yield return new WaitUntil(() => SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.None);
                netResult = SingletonMonoBehaviour<NetManager>.instance.result;
                Debug.Log("CheckAvailability: " + (Time.unscaledTime - spendTime) + " sec., netResult = " + netResult);
            }

            if (netResult == NetSys.Result.OK)
            {
                float spendTime = Time.unscaledTime;
                SingletonMonoBehaviour<NetManager>.instance.GetOwnRank(index, (x) =>
                {
                    if (x != null)
                    {
                        tab.m_ScoreEntryLocal = x.scoreEntry;
                    }
                });
                yield return new WaitUntil(() => SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.None);
                netResult = SingletonMonoBehaviour<NetManager>.instance.result;
                Debug.Log("GetOwnRank: " + (Time.unscaledTime - spendTime) + " sec., netResult = " + netResult);
            }

            if (netResult == NetSys.Result.OK)
            {
                float spendTime = Time.unscaledTime;
                SingletonMonoBehaviour<NetManager>.instance.GetRankList(index, 1, Tab.MaxIndex, (x) =>
                {
                    // m_EntryNum comes from the returned count and bounds both paging and which
                    // panels show.
                    tab.m_EntryNum = x.Count;
                    for (int i = 0; i < tab.m_EntryNum; ++i)
                    {
                        NetSys.RankInfo y = x[i];
                        tab.m_Name[i] = y.name;
                        tab.m_ScoreEntry[i] = y.scoreEntry;
                    }
                });
                yield return new WaitUntil(() => SingletonMonoBehaviour<NetManager>.instance.state == NetManager.State.None);
                netResult = SingletonMonoBehaviour<NetManager>.instance.result;
                Debug.Log("GetRankList: " + (Time.unscaledTime - spendTime) + " sec., netResult = " + netResult);
            }
            if (netResult != NetSys.Result.OK)
            {
                // After a failure, later loads stay offline and a caption reports it.
                RankingMain.m_NetworkSkip = true;
                Common.SetCaptionText("ScoreRankingFailedGetRankList", 0.0f);
            }
            Common.EnableNetworkAnm(false);
        }
        if (tab.m_ScoreEntryLocal == null)
        {
            tab.m_ScoreEntryLocal = new GameMain.ScoreEntry();
        }

        // Runs even when the network was skipped, so the local name can still come from the online
        // id.
        string onlineId = SingletonMonoBehaviour<NetManager>.instance.GetOnlineId();
        if (!string.IsNullOrEmpty(onlineId))
        {
            tab.m_NameLocal = onlineId;
        }

        isLoading = false;
        // Set even after a failed load, so this tab is not requested again.
        tab.isFnish = true;
    }

    private bool isLoading;

    /// <summary>
    /// Returns true while a load is still running.
    /// </summary>
    public bool LoadDataFromNetworkSync()
    {
        return isLoading;
    }
}
