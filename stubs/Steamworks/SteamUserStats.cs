// Stands in for the Steam client library (Steamworks.NET-style API) and Steam service: achievements and leaderboards,
// kept in <persistentDataPath>/steam/ (achievements.json, leaderboards/<name>.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Steamworks
{
	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodNone,
		k_ELeaderboardUploadScoreMethodKeepBest,
		k_ELeaderboardUploadScoreMethodForceUpdate
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public int m_nScore;
		public int m_nGlobalRankNew;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public static class SteamUserStats
	{
		// One board file, its entries in rank order, highest first (ties: the earlier score first).
		private sealed class Board
		{
			public List<Entry> Entries { get; set; } = new List<Entry>();
		}

		private sealed class Entry
		{
			public ulong SteamId { get; set; }
			public string Name { get; set; }
			public int Score { get; set; }
			public int[] Details { get; set; }
			internal int m_Rank;
		}

		private static readonly JsonSerializerOptions m_Json = new JsonSerializerOptions { WriteIndented = true };
		// Handle - 1 is the index of a board name found so far, or of a downloaded entry list.
		private static readonly List<string> m_BoardNames = new List<string>();
		private static readonly List<List<Entry>> m_Downloads = new List<List<Entry>>();

		private static string AchievementsPath
		{
			get { return Path.Combine(SteamAPI.Folder(""), "achievements.json"); }
		}

		private static List<string> LoadAchievements()
		{
			string path = AchievementsPath;
			return File.Exists(path) ? JsonSerializer.Deserialize<List<string>>(File.ReadAllText(path)) : new List<string>();
		}

		public static bool SetAchievement(string pchName)
		{
			// This always succeeds and is saved to disk at once in this stub; in Steam it fails
			// until the current stats have been loaded, and the unlock is only sent by StoreStats.
			List<string> achieved = LoadAchievements();
			if (!achieved.Contains(pchName))
			{
				achieved.Add(pchName);
				File.WriteAllText(AchievementsPath, JsonSerializer.Serialize(achieved, m_Json));
				Debug.Log("Steam achievement unlocked: " + pchName);
			}
			return true;
		}

		public static bool ResetAllStats(bool bAchievementsToo)
		{
			if (bAchievementsToo)
			{
				File.Delete(AchievementsPath);
			}
			Debug.Log("Steam stats reset" + (bAchievementsToo ? ", achievements too" : ""));
			return true;
		}

		// Finds the board by name, making it (sorted descending) on first use; an empty name is not found.
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			LeaderboardFindResult_t result = new LeaderboardFindResult_t();
			if (!string.IsNullOrEmpty(pchLeaderboardName))
			{
				// Any name becomes a board here, unlike Steam's FindLeaderboard, which reports a
				// board that does not exist as not found.
				if (!m_BoardNames.Contains(pchLeaderboardName))
				{
					m_BoardNames.Add(pchLeaderboardName);
				}
				result.m_hSteamLeaderboard.m_SteamLeaderboard = (ulong)m_BoardNames.IndexOf(pchLeaderboardName) + 1;
				result.m_bLeaderboardFound = 1;
			}
			return SteamAPI.Post(result);
		}

		private static string BoardPath(SteamLeaderboard_t hSteamLeaderboard)
		{
			return Path.Combine(SteamAPI.Folder("leaderboards"), m_BoardNames[(int)hSteamLeaderboard.m_SteamLeaderboard - 1] + ".json");
		}

		private static Board LoadBoard(SteamLeaderboard_t hSteamLeaderboard)
		{
			string path = BoardPath(hSteamLeaderboard);
			Board board = File.Exists(path) ? JsonSerializer.Deserialize<Board>(File.ReadAllText(path)) : new Board();
			for (int i = 0; i < board.Entries.Count; i++)
			{
				board.Entries[i].m_Rank = i + 1;
			}
			return board;
		}

		private static int IndexOfUser(List<Entry> entries, ulong steamId)
		{
			return entries.FindIndex(e => e.SteamId == steamId);
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			Board board = LoadBoard(hSteamLeaderboard);
			ulong me = SteamUser.GetSteamID().m_SteamID;
			int old = IndexOfUser(board.Entries, me);
			if (old < 0 || eLeaderboardUploadScoreMethod != ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest || nScore > board.Entries[old].Score)
			{
				if (old >= 0)
				{
					board.Entries.RemoveAt(old);
				}
				Entry entry = new Entry { SteamId = me, Name = SteamFriends.GetPersonaName(), Score = nScore, Details = new int[Math.Min(cScoreDetailsCount, 64)] };
				Array.Copy(pScoreDetails, entry.Details, entry.Details.Length);
				int at = 0;
				while (at < board.Entries.Count && nScore <= board.Entries[at].Score)
				{
					at++;
				}
				board.Entries.Insert(at, entry);
				File.WriteAllText(BoardPath(hSteamLeaderboard), JsonSerializer.Serialize(board, m_Json));
			}
			LeaderboardScoreUploaded_t result = new LeaderboardScoreUploaded_t();
			result.m_bSuccess = 1;
			result.m_nScore = nScore;
			result.m_nGlobalRankNew = IndexOfUser(board.Entries, me) + 1;
			return SteamAPI.Post(result);
		}

		// Global: ranks nRangeStart to nRangeEnd (1-based, inclusive).
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			// The request type is ignored in this stub; Steam also serves ranges around the user
			// and among friends.
			List<Entry> entries = LoadBoard(hSteamLeaderboard).Entries;
			int first = Math.Min(Math.Max(nRangeStart, 1) - 1, entries.Count);
			return Downloaded(entries.GetRange(first, Math.Max(Math.Min(nRangeEnd, entries.Count) - first, 0)));
		}

		public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers)
		{
			List<ulong> users = new List<ulong>();
			for (int i = 0; i < cUsers; i++)
			{
				users.Add(prgUsers[i].m_SteamID);
			}
			return Downloaded(LoadBoard(hSteamLeaderboard).Entries.FindAll(e => users.Contains(e.SteamId)));
		}

		private static SteamAPICall_t Downloaded(List<Entry> entries)
		{
			foreach (Entry entry in entries)
			{
				SteamFriends.m_Names[entry.SteamId] = entry.Name;
			}
			m_Downloads.Add(entries);
			LeaderboardScoresDownloaded_t result = new LeaderboardScoresDownloaded_t();
			result.m_hSteamLeaderboardEntries.m_SteamLeaderboardEntries = (ulong)m_Downloads.Count;
			result.m_cEntryCount = entries.Count;
			return SteamAPI.Post(result);
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = new LeaderboardEntry_t();
			int download = (int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1;
			if (download < 0 || download >= m_Downloads.Count || index < 0 || index >= m_Downloads[download].Count)
			{
				return false;
			}
			Entry entry = m_Downloads[download][index];
			pLeaderboardEntry.m_steamIDUser = new CSteamID(entry.SteamId);
			pLeaderboardEntry.m_nGlobalRank = entry.m_Rank;
			pLeaderboardEntry.m_nScore = entry.Score;
			Array.Copy(entry.Details, pDetails, Math.Min(entry.Details.Length, cDetailsMax));
			return true;
		}
	}
}
