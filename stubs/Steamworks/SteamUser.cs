// Stands in for the Steam client library (Steamworks.NET-style API) and Steam service: the user, the game's language and persona names.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public struct CSteamID
	{
		public ulong m_SteamID;

		public CSteamID(ulong id)
		{
			m_SteamID = id;
		}
	}

	public static class SteamUser
	{
		public static bool BLoggedOn()
		{
			return SteamAPI.running;
		}

		// An individual account id made from the persona name, so each name is one user across runs.
		public static CSteamID GetSteamID()
		{
			uint account = 2166136261;
			foreach (char c in SteamFriends.GetPersonaName())
			{
				account = (account ^ c) * 16777619;
			}
			return new CSteamID(76561197960265728UL + account);
		}
	}

	public static class SteamFriends
	{
		// Names of other users as stored with the leaderboard entries downloaded so far.
		internal static readonly Dictionary<ulong, string> m_Names = new Dictionary<ulong, string>();

		public static string GetPersonaName()
		{
			string name = Environment.GetEnvironmentVariable("STEAM_USER");
			return string.IsNullOrEmpty(name) ? Environment.UserName : name;
		}

		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			string name;
			if (steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID)
			{
				return GetPersonaName();
			}
			return m_Names.TryGetValue(steamIDFriend.m_SteamID, out name) ? name : "[unknown]";
		}
	}

	public static class SteamApps
	{
		public static string GetCurrentGameLanguage()
		{
			string language = Environment.GetEnvironmentVariable("STEAM_LANGUAGE");
			return string.IsNullOrEmpty(language) ? "english" : language;
		}
	}
}
