/*
 * Wraps Steam leaderboards behind the NetSys interface as a state machine driven by the _step
 * field. Each request method stores its inputs and callback, then starts an asynchronous
 * leaderboard lookup by name. The lookup's call result moves _step to an upload or download step.
 * The next Update issues that Steam call, and its call result hands a RankInfo or list to the
 * stored callback and returns to Initialized. Initialize must run first, because the lookup and
 * transfer helpers use the CallResult objects it creates, and a later request overwrites the
 * stored inputs of one still in flight.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Steamworks;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class NetSys_Steam : NetSys
{
	private enum Step
	{
		None,
		Initializing,
		Initialized,
		RegisterScore_LeaderboardFinding,
		RegisterScore_ScoreUpload,
		RegisterScore_ScoreUploading,
		GetRankList_LeaderboardFinding,
		GetRankList_LeaderboardDownload,
		GetRankList_LeaderboardDownloading,
		GetOwnRank_LeaderboardFinding,
		GetOwnRank_LeaderboardDownload,
		GetOwnRank_LeaderboardDownloading,
		Error
	}

	private const string LBN_DUMMY = "";

	private const string LBN_MODE_1P = "1P";

	private const string LBN_MODE_2P = "2P";

	private const string LBN_MODE_3P = "3P";

	private const string LBN_MODE_4P = "4P";

	private const string LBN_LEVEL_EASY = " EASY";

	private const string LBN_LEVEL_NORMAL = " NORMAL";

	private const string LBN_LEVEL_HARD = " HARD";

	private const string LBN_CHR_ALL = " ALL";

	private const string LBN_CHR_CLINT = " CLINT";

	private const string LBN_CHR_ANNIE = " ANNIE";

	private const string LBN_CHR_DORIS = " DORIS";

	private const string LBN_CHR_BULLET = " BULLET";

	private Step _step;

	private bool _steamManagerInitialized;

	/// <summary>
	/// Handle returned by the last successful lookup. Upload and download calls use it, so it is
	/// only valid after OnLeaderboardFindResult succeeds.
	/// </summary>
	private SteamLeaderboard_t _leaderboard;

	/// <summary>
	/// Index into LEADERBOARD_NAMES. It is also used to pick which m_Ranks slot receives the rank.
	/// </summary>
	private int _leaderboardId;

	private GameMain.ScoreEntry _scoreEntry;

	private int _firstIndex;

	private int _count;

	private CallResult<LeaderboardFindResult_t> _onLeaderboardFindResultCallResult;

	private CallResult<LeaderboardScoreUploaded_t> _onLeaderboardScoreUploadedCallResult;

	private CallResult<LeaderboardScoresDownloaded_t> _onLeaderboardScoresDownloadedCallResult;

	private readonly string[] LEADERBOARD_NAMES;

	private static Regex ONLINE_ID_FILTER_REGEX = new Regex("[^A-Za-z0-9 _-]");

	public override NetSys.State state
	{
		get
		{
			switch (_step)
			{
			case Step.Initializing:
			case Step.RegisterScore_LeaderboardFinding:
			case Step.RegisterScore_ScoreUpload:
			case Step.RegisterScore_ScoreUploading:
			case Step.GetRankList_LeaderboardFinding:
			case Step.GetRankList_LeaderboardDownload:
			case Step.GetRankList_LeaderboardDownloading:
			case Step.GetOwnRank_LeaderboardFinding:
			case Step.GetOwnRank_LeaderboardDownload:
			case Step.GetOwnRank_LeaderboardDownloading:
				return NetSys.State.Working;
			default:
				return NetSys.State.None;
			}
		}
	}

	public override NetSys.Result result
	{
		get
		{
			switch (_step)
			{
			case Step.Initialized:
				return NetSys.Result.OK;
			case Step.Error:
				return NetSys.Result.Error;
			default:
				// Finding, uploading and downloading steps report Unknown. A finished request
				// reports OK through Initialized, and a failure reports Error until a new request
				// changes the step.
				return NetSys.Result.Unknown;
			}
		}
	}

	private Step step
	{
		get
		{
			return _step;
		}
		set
		{
			_step = value;
		}
	}

	public NetSys_Steam()
	{
		// boardId indexes this array directly. Entries 0 to 14 are single-player boards laid out
		// as level × 5 + character, with levels EASY, NORMAL, HARD and characters ALL, CLINT,
		// ANNIE, DORIS, BULLET; for example, 12 is "1P HARD ANNIE". Entries 20 to 22 are the
		// multiplayer boards.
		LEADERBOARD_NAMES = new string[23]
		{
			"1P EASY ALL",
			"1P EASY CLINT",
			"1P EASY ANNIE",
			"1P EASY DORIS",
			"1P EASY BULLET",
			"1P NORMAL ALL",
			"1P NORMAL CLINT",
			"1P NORMAL ANNIE",
			"1P NORMAL DORIS",
			"1P NORMAL BULLET",
			"1P HARD ALL",
			"1P HARD CLINT",
			"1P HARD ANNIE",
			"1P HARD DORIS",
			"1P HARD BULLET",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			"2P",
			"3P",
			"4P"
		};
	}

	public override void Initialize()
	{
		// The guard keeps repeated calls from recreating the CallResults while initialization is
		// pending or already complete.
		if (!initialized && _step != Step.Initializing)
		{
			_onLeaderboardFindResultCallResult = CallResult<LeaderboardFindResult_t>.Create(OnLeaderboardFindResult);
			_onLeaderboardScoreUploadedCallResult = CallResult<LeaderboardScoreUploaded_t>.Create(OnLeaderboardScoreUploaded);
			_onLeaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create(OnLeaderboardScoresDownloaded);
			step = Step.Initializing;
		}
	}

	public override void Update()
	{
		switch (_step)
		{
		case Step.Initializing:
			// Polls SteamManager once per Update and latches the result. If Steam never reports
			// ready, the step stays Initializing and state keeps reporting Working.
			if (!_steamManagerInitialized && SteamManager.Initialized)
			{
				_steamManagerInitialized = true;
			}
			if (_steamManagerInitialized)
			{
				initialized = true;
				step = Step.Initialized;
			}
			break;
		// These Download and Upload steps are entered from OnLeaderboardFindResult. Update issues
		// the actual Steam call one frame later and advances to the matching "-ing" step, whose
		// call result finishes the request.
		case Step.RegisterScore_ScoreUpload:
			if (UploadScore())
			{
				step = Step.RegisterScore_ScoreUploading;
			}
			else
			{
				step = Step.Error;
			}
			break;
		case Step.GetRankList_LeaderboardDownload:
			if (DownloadLeaderboardEntries())
			{
				step = Step.GetRankList_LeaderboardDownloading;
			}
			else
			{
				step = Step.Error;
			}
			break;
		case Step.GetOwnRank_LeaderboardDownload:
			if (DownloadMyLeadboardEntry())
			{
				step = Step.GetOwnRank_LeaderboardDownloading;
			}
			else
			{
				step = Step.Error;
			}
			break;
		}
	}

	public override void RegisterScore(int boardId, GameMain.ScoreEntry scoreEntry, NetSys.OnRegisteredScoreFunc func)
	{
		// The entry and callback are stored before the lookup, because the upload happens two
		// asynchronous steps later. When the lookup cannot start, the step becomes Error and the
		// callback is never invoked.
		_scoreEntry = scoreEntry;
		_onRegisteredScoreFunc = func;
		if (FindLeaderboard(boardId))
		{
			step = Step.RegisterScore_LeaderboardFinding;
		}
		else
		{
			step = Step.Error;
		}
	}

	public override void GetRankList(int boardId, int firstIndex, int count, NetSys.OnGotRankListFunc func)
	{
		_firstIndex = firstIndex;
		_count = count;
		_onGotRankListFunc = func;
		if (FindLeaderboard(boardId))
		{
			step = Step.GetRankList_LeaderboardFinding;
		}
		else
		{
			step = Step.Error;
		}
	}

	public override void GetOwnRank(int boardId, NetSys.OnGotOwnRankFunc func)
	{
		_onGotOwnRank = func;
		if (FindLeaderboard(boardId))
		{
			step = Step.GetOwnRank_LeaderboardFinding;
		}
		else
		{
			step = Step.Error;
		}
	}

	private bool FindLeaderboard(int boardId)
	{
		// Each Steam request first checks the logged-on state; returning false lets the caller
		// switch to Error instead of waiting on a call that was never issued.
		if (!SteamUser.BLoggedOn())
		{
			return false;
		}
		_leaderboardId = boardId;
		// A boardId outside the array bounds throws here, after the logon check has already
		// passed.
		SteamAPICall_t hAPICall = SteamUserStats.FindLeaderboard(LEADERBOARD_NAMES[_leaderboardId]);
		_onLeaderboardFindResultCallResult.Set(hAPICall);
		return true;
	}

	private bool UploadScore()
	{
		if (!SteamUser.BLoggedOn())
		{
			return false;
		}
		int[] array = ExportScoreEntry(_scoreEntry);
		// KeepBest tells Steam to keep the player's higher score; the score-entry fields go along
		// as the integer details array.
		SteamAPICall_t hAPICall = SteamUserStats.UploadLeaderboardScore(_leaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, _scoreEntry.m_Score, array, array.Length);
		_onLeaderboardScoreUploadedCallResult.Set(hAPICall);
		return true;
	}

	private bool DownloadLeaderboardEntries()
	{
		if (!SteamUser.BLoggedOn())
		{
			return false;
		}
		int nRangeStart = _firstIndex;
		// The range is inclusive on both ends, so firstIndex 1 and count 10 request ranks 1
		// through 10. A count of 0 gives an end one below the start.
		int nRangeEnd = _firstIndex + _count - 1;
		SteamAPICall_t hAPICall = SteamUserStats.DownloadLeaderboardEntries(_leaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, nRangeStart, nRangeEnd);
		_onLeaderboardScoresDownloadedCallResult.Set(hAPICall);
		return true;
	}

	private bool DownloadMyLeadboardEntry()
	{
		if (!SteamUser.BLoggedOn())
		{
			return false;
		}
		CSteamID steamID = SteamUser.GetSteamID();
		CSteamID[] prgUsers = new CSteamID[1]
		{
			steamID
		};
		SteamAPICall_t hAPICall = SteamUserStats.DownloadLeaderboardEntriesForUsers(_leaderboard, prgUsers, 1);
		_onLeaderboardScoresDownloadedCallResult.Set(hAPICall);
		return true;
	}

	private void OnLeaderboardFindResult(LeaderboardFindResult_t pCallback, bool bIoFailure)
	{
		// A missing board and an I/O failure are treated the same way; either one ends the request
		// in Error without calling the stored callback.
		if (pCallback.m_bLeaderboardFound == 0 || bIoFailure)
		{
			step = Step.Error;
			return;
		}
		_leaderboard = pCallback.m_hSteamLeaderboard;
		// The current step records which request started the lookup, so this switch sends the
		// shared lookup result on to that request's next step.
		switch (_step)
		{
		case Step.RegisterScore_LeaderboardFinding:
			step = Step.RegisterScore_ScoreUpload;
			break;
		case Step.GetRankList_LeaderboardFinding:
			step = Step.GetRankList_LeaderboardDownload;
			break;
		case Step.GetOwnRank_LeaderboardFinding:
			step = Step.GetOwnRank_LeaderboardDownload;
			break;
		}
	}

	private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t pCallback, bool bIoFailure)
	{
		if (pCallback.m_bSuccess == 0 || bIoFailure)
		{
			step = Step.Error;
			return;
		}
		RankInfo rankInfo = new RankInfo();
		// m_nScore and m_nGlobalRankNew come from Steam's response. The rank is the player's
		// global position after the upload.
		rankInfo.score = (ulong)pCallback.m_nScore;
		rankInfo.rank = pCallback.m_nGlobalRankNew;
		rankInfo.serialRank = rankInfo.rank;
		CopyScoreEntry(_scoreEntry, ref rankInfo.scoreEntry);
		// Only single-player boards for a specific character write slot 1; the ALL boards and the
		// multiplayer boards write slot 0. For example, board 7 (NORMAL ANNIE) gives 7 % 5 = 2,
		// which selects slot 1, while board 5 (NORMAL ALL) and board 21 both select slot 0.
		int num = ((_leaderboardId < 20 && _leaderboardId % 5 != 0) ? 1 : 0);
		rankInfo.scoreEntry.m_Ranks[num] = rankInfo.rank;
		if (_onRegisteredScoreFunc != null)
		{
			_onRegisteredScoreFunc(rankInfo);
		}
		step = Step.Initialized;
	}

	/// <summary>
	/// Copies element by element into dst's existing arrays, so dst's arrays must be at least as
	/// long as src's.
	/// </summary>
	private void CopyScoreEntry(GameMain.ScoreEntry src, ref GameMain.ScoreEntry dst)
	{
		dst.m_Registrable = src.m_Registrable;
		dst.m_Score = src.m_Score;
		dst.m_ClearCount = src.m_ClearCount;
		for (int i = 0; i < src.m_ClearOrder.Length; i++)
		{
			dst.m_ClearOrder[i] = src.m_ClearOrder[i];
		}
		for (int j = 0; j < src.m_Character.Length; j++)
		{
			dst.m_Character[j] = src.m_Character[j];
		}
		for (int k = 0; k < src.m_CharacterCol.Length; k++)
		{
			dst.m_CharacterCol[k] = src.m_CharacterCol[k];
		}
		dst.m_SingleDifficulty = src.m_SingleDifficulty;
		dst.m_MultiPlayerNum = src.m_MultiPlayerNum;
	}

	private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t pCallback, bool bIoFailure)
	{
		if (bIoFailure)
		{
			step = Step.Error;
			return;
		}
		int cEntryCount = pCallback.m_cEntryCount;
		SteamLeaderboardEntries_t entries = pCallback.m_hSteamLeaderboardEntries;
		// Both download requests share one call-result handler, so the current step decides
		// whether the result is treated as a page of ranks or as the player's own entry.
		switch (_step)
		{
		case Step.GetRankList_LeaderboardDownloading:
		{
			List<RankInfo> list = new List<RankInfo>();
			for (int j = 0; j < cEntryCount; j++)
			{
				RankInfo rankInfo = GetRankInfo(entries, j);
				// Entries that Steam cannot read are skipped, so the list can be shorter than
				// cEntryCount.
				if (rankInfo != null)
				{
					list.Add(rankInfo);
				}
			}
			if (_onGotRankListFunc != null)
			{
				_onGotRankListFunc(list);
			}
			step = Step.Initialized;
			break;
		}
		case Step.GetOwnRank_LeaderboardDownloading:
		{
			// This reads index 0 even when no entry was returned; in that case GetRankInfo returns
			// null and the callback receives null.
			RankInfo rankInfo2 = GetRankInfo(entries, 0);
			if (_onGotOwnRank != null)
			{
				_onGotOwnRank(rankInfo2);
			}
			step = Step.Initialized;
			break;
		}
		}
	}

	private RankInfo GetRankInfo(SteamLeaderboardEntries_t entries, int idx)
	{
		LeaderboardEntry_t pLeaderboardEntry = default(LeaderboardEntry_t);
		// 64 is the largest number of detail integers that Steam stores for each leaderboard
		// entry.
		int[] array = new int[64];
		if (!SteamUserStats.GetDownloadedLeaderboardEntry(entries, idx, out pLeaderboardEntry, array, array.Length))
		{
			return null;
		}
		RankInfo rankInfo = new RankInfo();
		rankInfo.ImportRank(pLeaderboardEntry, array);
		// Uses the same slot rule as OnLeaderboardScoreUploaded, so ranks from downloads and
		// uploads land in the same m_Ranks position.
		int num = ((_leaderboardId < 20 && _leaderboardId % 5 != 0) ? 1 : 0);
		rankInfo.scoreEntry.m_Ranks[num] = rankInfo.rank;
		return rankInfo;
	}

	public override void UnlockTrophy(int trophyId)
	{
	}

	public override string GetOnlineId()
	{
		if (SteamManager.Initialized)
		{
			return FilterOnlineId(SteamFriends.GetPersonaName());
		}
		return null;
	}

	public override void CheckAvailability(NetSys.Mode mode)
	{
		// Sets the step directly for every mode, so result reports OK without contacting Steam.
		step = Step.Initialized;
	}

	public static string FilterOnlineId(string src)
	{
		// Each character other than an ASCII letter, digit, space, underscore or hyphen becomes
		// '?', so "Ace#1!" becomes "Ace?1?". The result is then cut to at most 16 characters.
		string text = ONLINE_ID_FILTER_REGEX.Replace(src, "?");
		if (text.Length > 16)
		{
			text = text.Substring(0, 16);
		}
		return text;
	}

	[Conditional("ENABLE_LOGGING")]
	private void Log(string text)
	{
		Debug.Log(text);
	}

	[Conditional("ENABLE_LOGGING")]
	private void LogWarning(string text)
	{
		Debug.LogWarning(text);
	}

	[Conditional("ENABLE_LOGGING")]
	private void LogError(string text)
	{
		Debug.LogError(text);
	}
}
