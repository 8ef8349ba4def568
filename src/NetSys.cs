/*
 * Defines the abstract contract for an online ranking backend: a State and Result pair that
 * callers poll, request methods that report back through the delegate types, and Create, which
 * returns a NetSys_Steam. It also holds RankInfo, one leaderboard row, along with the integer
 * encoding that packs a score entry's details into an array in ExportScoreEntry and unpacks it in
 * ImportScoreInfo, with version 0 as the first element. The logging helpers compile away unless
 * ENABLE_LOGGING is defined.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public abstract class NetSys
{
    public enum State
    {
        None,
        Working
    }

    public enum Result
    {
        OK,
        Error,
        Canceled,
        Unknown
    }

    public enum Mode
    {
        RegisterScore,
        GetRankList
    }

    public delegate void OnAfterRetryFunc();

    public delegate void OnRegisteredScoreFunc(RankInfo tempRank);

    public delegate void OnGotRankListFunc(List<RankInfo> rankInfos);

    public delegate void OnGotOwnRankFunc(RankInfo rankInfo);

    // データフォーマットのバージョン

    public const int DATA_FORMAT_VERSION = 0;

    protected OnAfterRetryFunc _onAfterRetryFunc;

    protected OnRegisteredScoreFunc _onRegisteredScoreFunc;

    protected OnGotRankListFunc _onGotRankListFunc;

    protected OnGotOwnRankFunc _onGotOwnRank;

    public abstract State state { get; }

    public abstract Result result { get; }

    /// <summary>
    /// Only implementations can set this, and NetSys_Dummy sets it in Initialize.
    /// </summary>
    public bool initialized { get; protected set; }

    public static NetSys Create()
    {
        return new NetSys_Steam();
    }

    public abstract void Initialize();

    public abstract void Update();

    public abstract void RegisterScore(int boardId, GameMain.ScoreEntry scoreEntry, OnRegisteredScoreFunc func);

    public abstract void GetRankList(int boardId, int firstIndex, int count, OnGotRankListFunc func);

    public abstract void GetOwnRank(int boardId, OnGotOwnRankFunc func);

    public abstract void UnlockTrophy(int trophyId);

    public abstract string GetOnlineId();

    public abstract void CheckAvailability(Mode mode);


    /// <summary>
    /// In NetSys_Dummy tied scores share rank while serialRank counts positions, and ImportRank
    /// sets both to the global rank.
    /// </summary>
    [System.Serializable]
    public class RankInfo
    {
        public int rank;
        public int serialRank;
        public ulong score;
        public string name;
        public ulong recordDate;
        public int provisional;
        public GameMain.ScoreEntry scoreEntry;

        public RankInfo()
        {
            // Created up front so import code can write into scoreEntry without a null check.
            scoreEntry = new GameMain.ScoreEntry();
        }

        public override string ToString()
        {
            return string.Format("#{0}({1},{2}) {3} {4} {5}", rank, serialRank, provisional, score, name, recordDate);
        }

        /// <summary>
        /// スコアインフォをインポート
        /// </summary>
        public bool ImportRank(Steamworks.LeaderboardEntry_t entry, int[] details)
        {
            // Detail fields are read first, and rank, score and the registrable flag below come
            // from the Steam entry itself.
            ImportScoreInfo(details);

            rank = entry.m_nGlobalRank;
            serialRank = rank;
            score = (ulong) entry.m_nScore;
            // The display name is looked up from the entry's Steam ID and passed through
            // FilterOnlineId before being stored.
            var onlineId = Steamworks.SteamFriends.GetFriendPersonaName(entry.m_steamIDUser);
            name = NetSys_Steam.FilterOnlineId(onlineId);

            scoreEntry.m_Score = entry.m_nScore;
            scoreEntry.m_Registrable = true;
            return true;
        }
        /// <summary>
        /// スコア情報
        /// </summary>
        public bool ImportScoreInfo(int[] details)
        {
            try
            {
                // Element 0 is the format version, and a null or empty array throws here and is
                // caught below as a false result.
                var version = details[0];
                switch (version)
                {
                    case 0:
                        ImportScoreInfo0(details, 1);
                        break;
                    // Any version other than 0 is rejected without touching scoreEntry.
                    default:
                        return false;
                }
            }
            catch (System.Exception)
            {
                // A too-short array fails part way through ImportScoreInfo0, so scoreEntry may
                // already hold some of the new values.
                return false;
            }
            return true;
        }

        // バージョン0データのimport
        private void ImportScoreInfo0(int[] details, int offset)
        {
            // Reads in the order ExportScoreEntry writes: clear count, 6 clear orders, 4
            // characters, 4 colours, difficulty and player count, which makes 16 values after the
            // version.
            scoreEntry.m_ClearCount = details[offset++];

            for (var i = 0; i < 6; ++i)
            {
                scoreEntry.m_ClearOrder[i] = details[offset++];
            }

            for (var i = 0; i < 4; ++i)
            {
                scoreEntry.m_Character[i] = (GameMain.ChrIndex)details[offset++];
            }

            for (var i = 0; i < 4; ++i)
            {
                scoreEntry.m_CharacterCol[i] = details[offset++];
            }


            scoreEntry.m_SingleDifficulty = details[offset++];
            scoreEntry.m_MultiPlayerNum = details[offset++];
        }
    }

    /// <summary>
    /// スコア情報をエクスポート
    /// </summary>
    protected int[] ExportScoreEntry(GameMain.ScoreEntry entry)
    {
        if (!entry.m_Registrable)
            return null;

        // Produces 17 ints: version 0, then the 16 detail values ImportScoreInfo0 reads back. The
        // fixed loop counts of 6 and 4 need arrays at least that long.
        var information = new List<int>();

        // バージョン
        information.Add(0);

        // 終了ステージ数
        information.Add(entry.m_ClearCount);

        // クリア順
        for (var i = 0; i < 6; ++i)
        {
            information.Add(entry.m_ClearOrder[i]);
        }

        // プレイヤーキャラクター
        for (var i = 0; i < 4; ++i)
        {
            information.Add((int)entry.m_Character[i]);
        }

        // プレイヤーカラー
        for (var i = 0; i < 4; ++i)
        {
            information.Add(entry.m_CharacterCol[i]);
        }

        // シングル時の難易度
        information.Add(entry.m_SingleDifficulty);

        // マルチの人数
        information.Add(entry.m_MultiPlayerNum);

        return information.ToArray();
    }

    /// <summary>
    /// The Conditional attribute removes calls to these helpers, argument evaluation included,
    /// unless ENABLE_LOGGING is defined.
    /// </summary>
    [Conditional("ENABLE_LOGGING")]
    protected static void LogInfo(string msg)
    {
        Debug.Log(msg);
    }

    [Conditional("ENABLE_LOGGING")]
    protected static void LogInfo(string msg, Object ctx)
    {
        Debug.Log(msg, ctx);
    }

    [Conditional("ENABLE_LOGGING")]
    protected static void LogWarning(string msg)
    {
        Debug.LogWarning(msg);
    }

    [Conditional("ENABLE_LOGGING")]
    protected static void LogWarning(string msg, Object ctx)
    {
        Debug.LogWarning(msg, ctx);
    }

    [Conditional("ENABLE_LOGGING")]
    protected static void LogError(string msg)
    {
        Debug.LogError(msg);
    }

    [Conditional("ENABLE_LOGGING")]
    protected static void LogError(string msg, Object ctx)
    {
        Debug.LogError(msg, ctx);
    }
}
