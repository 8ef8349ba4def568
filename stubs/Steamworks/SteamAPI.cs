// Stands in for the Steam client library (Steamworks.NET-style API) and the Steam service: start-up and call results.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
	public static class SteamAPI
	{
		private static bool m_Running;
		private static ulong m_LastCall;
		// Finished calls and the handler a CallResult set for each, delivered by the next RunCallbacks.
		private static readonly Dictionary<ulong, Action<object>> m_Handlers = new Dictionary<ulong, Action<object>>();
		private static Dictionary<ulong, object> m_Results = new Dictionary<ulong, object>();

		internal static bool running
		{
			get { return m_Running; }
		}

		/// <summary>
		/// Always succeeds in this stub, whereas the real Init returns false when the Steam client
		/// is not running.
		/// </summary>
		public static bool Init()
		{
			m_Running = true;
			return true;
		}

		public static void Shutdown()
		{
			m_Running = false;
			m_Handlers.Clear();
			m_Results.Clear();
		}

		public static void RunCallbacks()
		{
			Dictionary<ulong, object> results = m_Results;
			m_Results = new Dictionary<ulong, object>();
			foreach (KeyValuePair<ulong, object> result in results)
			{
				Action<object> handler;
				if (m_Handlers.TryGetValue(result.Key, out handler))
				{
					m_Handlers.Remove(result.Key);
					handler(result.Value);
				}
			}
		}

		internal static SteamAPICall_t Post(object result)
		{
			m_Results[++m_LastCall] = result;
			return new SteamAPICall_t(m_LastCall);
		}

		internal static void Await(SteamAPICall_t call, Action<object> handler)
		{
			if (m_Results.ContainsKey(call.m_SteamAPICall))
			{
				m_Handlers[call.m_SteamAPICall] = handler;
			}
		}

		// <persistentDataPath>/steam/<sub>, created on demand.
		internal static string Folder(string sub)
		{
			string path = Path.Combine(Application.persistentDataPath, "steam", sub);
			Directory.CreateDirectory(path);
			return path;
		}
	}

	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;

		public SteamAPICall_t(ulong value)
		{
			m_SteamAPICall = value;
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		private APIDispatchDelegate m_Func;
		private ulong m_Call;

		public CallResult(APIDispatchDelegate func = null)
		{
			m_Func = func;
		}

		public static CallResult<T> Create(APIDispatchDelegate func = null)
		{
			return new CallResult<T>(func);
		}

		// A new Set replaces the call this one waited for.
		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
			{
				m_Func = func;
			}
			ulong call = m_Call = hAPICall.m_SteamAPICall;
			SteamAPI.Await(hAPICall, result =>
			{
				if (m_Call == call)
				{
					m_Call = 0;
					if (m_Func != null)
					{
						// The I/O-failure flag is always false here, whereas Steam sets it when a
						// call could not complete.
						m_Func((T)result, false);
					}
				}
			});
		}
	}
}
