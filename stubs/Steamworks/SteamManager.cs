// Stands in for the Steam client library's (Steamworks.NET-style) SteamManager helper: brings the Steam API up and runs its callbacks.
using Steamworks;
using UnityEngine;

// Made on first use of Initialized, kept across scene loads; ends the API when destroyed.
public class SteamManager : MonoBehaviour
{
	private static SteamManager m_Instance;

	private bool m_Initialized;

	public static bool Initialized
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GameObject("SteamManager").AddComponent<SteamManager>();
			}
			return m_Instance.m_Initialized;
		}
	}

	private void Awake()
	{
		m_Instance = this;
		DontDestroyOnLoad(gameObject);
		m_Initialized = SteamAPI.Init();
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
		{
			SteamAPI.Shutdown();
		}
	}

	private void Update()
	{
		if (m_Initialized)
		{
			SteamAPI.RunCallbacks();
		}
	}
}
