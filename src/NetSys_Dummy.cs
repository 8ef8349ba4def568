/*
 * Implements NetSys locally by keeping one leaderboard per board ID as a JSON file under
 * Application.persistentDataPath, with one fixed name standing for the local player. Every request
 * loads the board file, acts on it and saves it back when it changes, so nothing is held in memory
 * between calls. A board file that does not exist yet is filled with 100 random sample rows and
 * saved. Requests finish before returning and callbacks run synchronously, so state reads None and
 * result reads OK for every defined step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using UnityEngine;

public class NetSys_Dummy : NetSys
{
    /// <summary>
    /// Serialized with JsonUtility, so only the public fields _boardId and _rankInfos are stored.
    /// </summary>
    [Serializable]
    private class DummyScoreBoard
    {
        public int _boardId;
        public List<RankInfo> _rankInfos;

        public DummyScoreBoard(int boardId)
        {
            _boardId = boardId;
            _rankInfos = new List<RankInfo>();
        }

        private int rankIdx
        {
            get
            {
                int idx;
                // Picks the m_Ranks and m_RecordDates slot for this board, matching its position
                // in NetManager's table. Boards below 20 that are not multiples of 5, such as
                // board 7, use slot 1, while boards 0, 5, 10 and those 20 and up use slot 0.
                if (_boardId < 20 && _boardId % 5 != 0)
                {
                    idx = 1; // シングルロング
                }
                else
                {
                    idx = 0; // それ以外
                }
                return idx;
            }
        }

        public bool RegisterScore(GameMain.ScoreEntry scoreEntry,
                OnRegisteredScoreFunc func)
        {
            // Only the local player's best score is kept, so an equal or lower score leaves the
            // board unchanged and returns false.
            var currentRank = _rankInfos.Find(x => x.name == defaultName);
            if (currentRank != null && currentRank.score >= (ulong)scoreEntry.m_Score)
                return false;

            _rankInfos.RemoveAll(x => x.name == defaultName);

            var rankInfo = new RankInfo();
            rankInfo.score = (ulong)scoreEntry.m_Score;
            rankInfo.name = defaultName;
            // The record date is the current time in DateTime ticks.
            rankInfo.recordDate = (ulong)System.DateTime.Now.Ticks;

            // The copy loops run over the caller's array lengths, so the new row's ScoreEntry
            // arrays must be at least as long.
            rankInfo.scoreEntry.m_Registrable = scoreEntry.m_Registrable;
            rankInfo.scoreEntry.m_ClearCount = scoreEntry.m_ClearCount;
            for (var i = 0; i < scoreEntry.m_ClearOrder.Length; ++i)
            {
                rankInfo.scoreEntry.m_ClearOrder[i] = scoreEntry.m_ClearOrder[i];
            }

            for (var i = 0; i < scoreEntry.m_Character.Length; ++i)
            {
                rankInfo.scoreEntry.m_Character[i] = scoreEntry.m_Character[i];
            }

            for (var i = 0; i < scoreEntry.m_CharacterCol.Length; ++i)
            {
                rankInfo.scoreEntry.m_CharacterCol[i] = scoreEntry.m_CharacterCol[i];
            }

            rankInfo.scoreEntry.m_SingleDifficulty = scoreEntry.m_SingleDifficulty;
            rankInfo.scoreEntry.m_MultiPlayerNum = scoreEntry.m_MultiPlayerNum;
            rankInfo.scoreEntry.m_Score = scoreEntry.m_Score;
            _rankInfos.Add(rankInfo);

            // Sorting after the add recomputes every row's rank, the new row's included, before
            // that row is passed to func.
            SortRanks();

            if (func != null)
            {
                func(rankInfo);
            }

            return true;
        }

        public List<RankInfo> GetRankList(int firstIndex, int count)
        {
            try
            {
                // firstIndex is 1-based, so firstIndex 1 with count 10 returns rows 0 to 9. A
                // range past the end throws and yields an empty list rather than a partial one.
                var rankInfos = _rankInfos.GetRange(firstIndex - 1, count);
                for (int i = 0; i < rankInfos.Count; i++)
                {
                    var rankInfo = rankInfos[i];
                    // Each returned row's own scoreEntry gets its rank and date in this board's
                    // slot, as NetManager does for registered scores.
                    rankInfo.scoreEntry.m_Ranks[rankIdx] = rankInfo.serialRank;
                    rankInfo.scoreEntry.m_RecordDates[rankIdx] = rankInfo.recordDate;
                }
                return rankInfos;
            }
            catch (System.Exception)
            {
                return Enumerable.Empty<RankInfo>().ToList();
            }
        }

        public RankInfo GetRankByName(string name)
        {
            try
            {
                // If no row has this name, Find returns null, the next line throws, and the catch
                // turns that into a null result.
                var rankInfo = _rankInfos.Find(x => x.name == name);
                rankInfo.scoreEntry.m_Ranks[rankIdx] = rankInfo.serialRank;
                rankInfo.scoreEntry.m_RecordDates[rankIdx] = rankInfo.recordDate;
                return rankInfo;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    
        /// <summary>
        /// サンプルとなるデータをつくる
        /// </summary>
        public void ResetAsSampleData(int idx, int num)
        {
            _rankInfos.Clear();

            var date = (ulong)System.DateTime.Now.Ticks;

            for (var i = 0; i < num; ++i)
            {
                var rankInfo = new RankInfo();
                // Scores are random in 0 to 1999 and clear counts in 0 to 6, and the first
                // clear-count slots of m_ClearOrder are set to 1, 2, 3 and so on.
                rankInfo.score = (uint)UnityEngine.Random.Range(0, 2000);
                rankInfo.name = "Dummy" + i;
                rankInfo.recordDate = date;

                var scoreEntry = rankInfo.scoreEntry;
                scoreEntry.m_Registrable = true;
                scoreEntry.m_Score = (int)rankInfo.score;
                scoreEntry.m_ClearCount = UnityEngine.Random.Range(0, 7);
                for (int j = 0; j < scoreEntry.m_ClearCount; j++)
                {
                    scoreEntry.m_ClearOrder[j] = j + 1;
                }

                // Boards below 20 are single player, where board % 5 gives the character, with 0
                // meaning a random one from 1 to 4, and board / 5 gives the difficulty. Board 7
                // gives character 2 at difficulty 1.
                if (_boardId < 20)
                {
                    scoreEntry.m_MultiPlayerNum = 1;
                    var chr = _boardId % 5;
                    if (chr == 0)
                        chr = UnityEngine.Random.Range(1, 5);
                    scoreEntry.m_Character[0] = (GameMain.ChrIndex)chr;
                    scoreEntry.m_CharacterCol[0] = 0;
                    scoreEntry.m_SingleDifficulty = _boardId / 5;
                }
                else
                {
                    // Boards 20 and up are multiplayer with board minus 18 players, so board 21
                    // has 3 players, each a random character 1 to 4.
                    scoreEntry.m_MultiPlayerNum = _boardId - 20 + 2;
                    for (int j = 0; j < scoreEntry.m_MultiPlayerNum; ++j)
                    {
                        scoreEntry.m_Character[j] = (GameMain.ChrIndex)UnityEngine.Random.Range(1, 5);
                        scoreEntry.m_CharacterCol[j] = 0;
                    }
                    scoreEntry.m_SingleDifficulty = 0;
                }

                _rankInfos.Add(rankInfo);
            }

            SortRanks();
        }
        private void SortRanks()
        {
            _rankInfos.Sort((x,y) =>
            {
                // Orders by score, highest first, and among equal scores puts the later record
                // date first.
                var res = (int)y.score - (int)x.score;
                if (res != 0)
                    return res;
                return y.recordDate.CompareTo(x.recordDate);
            });
            
            for (var i = 0; i < _rankInfos.Count; ++i)
            {
                _rankInfos[i].rank = 1 + i;
                _rankInfos[i].serialRank = 1 + i;

                // Tied scores share the earlier row's rank while serialRank stays positional, so
                // scores 900, 900 and 800 get ranks 1, 1, 3 and serialRanks 1, 2, 3.
                if (i >= 1 && _rankInfos[i-1].score == _rankInfos[i].score)
                {
                    _rankInfos[i].rank = _rankInfos[i-1].rank;
                }
            }
        }
    }

    /// <summary>
    /// Outcome of the last request: None for lookups, and the other two for score registration.
    /// </summary>
    private enum Step
    {
        None,
        NewBestScore,
        NotBestScore
    }

    /// <summary>
    /// Name written into and searched for on every board as the local player, and also what
    /// GetOnlineId returns.
    /// </summary>
    private const string defaultName = "DummyPlayer_758";

    private Step _step;

    public NetSys_Dummy()
    {
    }

    public override State state
    {
        get
        {
            switch (_step)
            {
                case Step.None:
                case Step.NewBestScore:
                case Step.NotBestScore:
                    return State.None;
                default:
                    return State.Working;
            }
        }
    }

    public override Result result
    {
        get
        {
            switch (_step)
            {
                case Step.None:
                case Step.NewBestScore:
                    return Result.OK;
                case Step.NotBestScore:
                    return Result.OK;
                default:
                    if (state == State.Working)
                        return Result.Unknown;
                    return Result.Error;
            }
        }
    }

    private Step step
    {
        get { return _step; }
        set
        {
            _step = value;
        }
    }

    public override void Initialize()
    {
        _step = Step.None;
        initialized = true;
    }

    public override void Update()
    {
    }

    public override void RegisterScore(int boardId, GameMain.ScoreEntry scoreEntry, OnRegisteredScoreFunc func)
    {
        var board = LoadScoreBoard(boardId);
        // The board is saved only when the new score replaced the player's row.
        if (board.RegisterScore(scoreEntry, func))
        {
            step = Step.NewBestScore;
            SaveScoreBoard(boardId, board);
        }
        else
        {
            step = Step.NotBestScore;
        }
    }

    public override void GetRankList(int boardId, int firstIndex, int count, OnGotRankListFunc func)
    {
        var board = LoadScoreBoard(boardId);
        var rankList = board.GetRankList(firstIndex, count);
        if (func != null)
            func(rankList);

        step = Step.None;
    }

    public override void GetOwnRank(int boardId, OnGotOwnRankFunc func)
    {
        var board = LoadScoreBoard(boardId);
        var rankInfo = board.GetRankByName(defaultName);
        if (func != null)
            func(rankInfo);
        step = Step.None;
    }

    public override void UnlockTrophy(int trophyId)
    {
    }

    public override string GetOnlineId()
    {
        return defaultName;
    }

    public override void CheckAvailability(Mode mode)
    {
        step = Step.None;
    }

    private DummyScoreBoard LoadScoreBoard(int boardId)
    {
        try
        {
            // File contents are JSON text, decoded as UTF-8 and written over a fresh board for
            // this ID.
            var fileData = File.ReadAllBytes(GetScoreBoardPath(boardId));
            var text = Encoding.UTF8.GetString(fileData);
        
            var board = new DummyScoreBoard(boardId);
            JsonUtility.FromJsonOverwrite(text, board);
            return board;
        }
        catch (System.Exception e)
        {
            // A missing file creates and saves 100 sample rows, and any other failure is rethrown
            // to the caller.
            if (e is FileNotFoundException || e is IsolatedStorageException)
            {
                var board = new DummyScoreBoard(boardId);

                board.ResetAsSampleData(boardId, 100);
                SaveScoreBoard(boardId, board);
                return board;
            }
            throw;
        }
    }

    private void SaveScoreBoard(int boardId, DummyScoreBoard board)
    {
        using (var stream = new MemoryStream())
        {
            var text = JsonUtility.ToJson(board);
            var fileData = Encoding.UTF8.GetBytes(text);
            
            File.WriteAllBytes(GetScoreBoardPath(boardId), fileData);
        }
    
    }

    private string GetScoreBoardPath(int boardId)
    {
        // One file per board, for example scoreboard7.dat for board 7.
        return Application.persistentDataPath + "/scoreboard" + boardId + ".dat";
    }

}
