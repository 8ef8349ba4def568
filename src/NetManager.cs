/*
 * Wraps one NetSys backend in a persistent Unity singleton so game code can post scores, read
 * rankings and check availability. Each request method starts a coroutine that sets _busy, hands
 * the call to the backend, and waits until the backend's state is None before clearing _busy. The
 * backend is pumped once per frame from Update, and that pumping is what lets those waits finish.
 * Score registration looks up a save-data entry's boards in a fixed table and writes each returned
 * rank and date back into that entry, while UnlockTrophy and GetOnlineId pass straight through
 * without touching _busy.
 */
using System.Collections;
using UnityEngine;

public class NetManager : SingletonMonoBehaviour<NetManager>
{
    public enum State
    {
        None,
        Working,
    }

    /// <summary>
    /// Row index is a score entry index, and a board's position in its row is the slot in m_Ranks
    /// and m_RecordDates that receives its result. Entry 5 posts to boards 5 and 7, filling slots 0
    /// and 1. Rows 12 to 15 and 19 are empty, so those entries register nothing.
    /// </summary>
    private static readonly int[][] _scoreEntryIdxToBoardIds = new[]
    {
        new[] {0, 1},
        new[] {0, 2},
        new[] {0, 3},
        new[] {0, 4},
        new[] {5, 6},
        new[] {5, 7},
        new[] {5, 8},
        new[] {5, 9},
        new[] {10, 11},
        new[] {10, 12},
        new[] {10, 13},
        new[] {10, 14},
        new int [] {},
        new int [] {},
        new int [] {},
        new int [] {},
        new[] {20},
        new[] {21},
        new[] {22},
        new int[] {},
    };

    /// <summary>
    /// Set while a coroutine below is between its request and the backend going idle, so state
    /// stays Working for that span.
    /// </summary>
    private bool _busy;

    private readonly NetSys _netSys = NetSys.Create();

    public NetManager()
    {
    }

    /// <summary>
    /// Working if either the backend or a coroutine here is still busy.
    /// </summary>
    public State state
    {
        get
        {
            if (_netSys.state == NetSys.State.Working)
            {
                return State.Working;
            }

            return _busy ? State.Working : State.None;
        }
    }

    public NetSys.Result result
    {
        get { return _netSys.result; }
    }

    private new void Awake()
    {
        // Keeps the manager, and the backend it owns, alive across scene loads.
        DontDestroyOnLoad(this);
    }

    private void Update()
    {
        // Backend requests progress only through this per-frame call, and the coroutine waits
        // depend on it.
        if (_netSys != null)
            _netSys.Update();
    }

    public static void Initialize()
    {
        instance._netSys.Initialize();
    }

    public void RegisterScore(int scoreEntryIdx)
    {
        StartCoroutine(RegisterScoreCo(scoreEntryIdx));
    }

    public void GetRankList(int boardId, int firstIndex, int count, NetSys.OnGotRankListFunc func)
    {
        StartCoroutine(GetRankListCo(boardId, firstIndex, count, func));
    }

    public void GetOwnRank(int boardId, NetSys.OnGotOwnRankFunc func)
    {
        StartCoroutine(GetOwnRankCo(boardId, func));
    }

    public void CheckAvailability(NetSys.Mode mode)
    {
        StartCoroutine(CheckAvailabilityCo(mode));
    }

    public string GetOnlineId()
    {
        return _netSys.GetOnlineId();
    }

    public void UnlockTrophy(int trophyId)
    {
        _netSys.UnlockTrophy(trophyId);
    }

    private IEnumerator RegisterScoreCo(int scoreEntryIdx)
    {
        var scoreEntry = Common.m_SaveData.m_ScoreEntry[scoreEntryIdx];
        // Unregistrable entries stop before _busy is set, so state is unaffected.
        if (!scoreEntry.m_Registrable)
            yield break;

        _busy = true;

        var boardIds = _scoreEntryIdxToBoardIds[scoreEntryIdx];
        for (int i = 0; i < boardIds.Length; ++i)
        {
            var boardId = boardIds[i];
            _netSys.RegisterScore(boardId, scoreEntry, x =>
            {
                if (x != null)
                {
                    scoreEntry.m_Ranks[i] = x.rank;
                    scoreEntry.m_RecordDates[i] = x.recordDate;
                }
            });

            // Boards are posted one at a time, and the next request starts only after the backend
            // goes idle.
            yield return new WaitUntil(() => _netSys.state == NetSys.State.None);
        }

        _busy = false;
    }
    
    public void RegisterScoreBlock(int scoreEntryIdx)
    {
        var scoreEntry = Common.m_SaveData.m_ScoreEntry[scoreEntryIdx];
        if (!scoreEntry.m_Registrable)
            return;

        var boardIds = _scoreEntryIdxToBoardIds[scoreEntryIdx];
        for (int i = 0; i < boardIds.Length; ++i)
        {
            var boardId = boardIds[i];
            _netSys.RegisterScore(boardId, scoreEntry, x =>
            {
                if (x != null)
                {
                    scoreEntry.m_Ranks[i] = x.rank;
                    scoreEntry.m_RecordDates[i] = x.recordDate;
                }
            });
            
            // Blocks the calling frame, pumping the backend directly instead of through Update,
            // until this board's request is no longer Working.
            while (_netSys.state == NetSys.State.Working)
            {
                _netSys.Update();
            }
        }
    }

    private IEnumerator GetRankListCo(int boardId, int firstIndex, int count, NetSys.OnGotRankListFunc func)
    {
        _busy = true;

        _netSys.GetRankList(boardId, firstIndex, count, func);

        yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

        _busy = false;
    }

    private IEnumerator GetOwnRankCo(int boardId, NetSys.OnGotOwnRankFunc func)
    {
        _busy = true;

        _netSys.GetOwnRank(boardId, func);

        yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

        _busy = false;
    }

    private IEnumerator CheckAvailabilityCo(NetSys.Mode mode)
    {
        _busy = true;

        _netSys.CheckAvailability(mode);

        yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

        _busy = false;
    }
}
