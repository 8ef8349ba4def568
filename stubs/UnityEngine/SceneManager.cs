// Stand-in for the Unity engine: SceneManager, Scene and LoadSceneMode; a scene is what its builder (Engine.RegisterScene) makes.
using System;
using System.Collections.Generic;
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		readonly string m_Name;

		internal Scene(string name)
		{
			m_Name = name;
		}

		public bool isLoaded
		{
			get { return SceneManager.s_Loaded.Contains(m_Name); }
		}

		/// <summary>-1: no scene is in a build list.</summary>
		public int buildIndex
		{
			get { return -1; }
		}
	}

	/// <summary>Loads asked for during a frame happen at its end; Single destroys all but DontDestroyOnLoad objects, Additive keeps them.</summary>
	public static class SceneManager
	{
		internal const string DontDestroyScene = "DontDestroyOnLoad";
		internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		internal static readonly List<string> s_Loaded = new List<string>();
		static readonly List<SceneLoad> s_Pending = new List<SceneLoad>();
		static string s_Active = "";
		static string s_Building;

		sealed class SceneLoad : AsyncOperation
		{
			internal string m_Scene;
			internal LoadSceneMode m_Mode;
		}

		// The scene that new objects go into: the one being built, else the active one.
		internal static string TargetScene
		{
			get { return s_Building ?? s_Active; }
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Request(sceneName, mode);
			if (!Engine.s_InFrame && s_Building == null)
			{
				ProcessLoads();
			}
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return Request(sceneName, mode);
		}

		static AsyncOperation Request(string sceneName, LoadSceneMode mode)
		{
			SceneLoad op = new SceneLoad { m_Scene = sceneName, m_Mode = mode };
			s_Pending.Add(op);
			return op;
		}

		/// <summary>Destroys the scene's objects now.</summary>
		public static void UnloadScene(string sceneName)
		{
			DestroyRoots(s => s == sceneName);
			s_Loaded.Remove(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(s_Active);
		}

		public static Scene GetSceneByName(string name)
		{
			return new Scene(name);
		}

		internal static void ProcessLoads()
		{
			while (s_Pending.Count > 0)
			{
				SceneLoad op = s_Pending[0];
				s_Pending.RemoveAt(0);
				Load(op.m_Scene, op.m_Mode);
				op.m_IsDone = true;
			}
		}

		static void Load(string name, LoadSceneMode mode)
		{
			s_Building = name;
			try
			{
				if (mode == LoadSceneMode.Single)
				{
					DestroyRoots(s => s != DontDestroyScene);
					s_Loaded.Clear();
				}
				if (mode == LoadSceneMode.Single || s_Active.Length == 0)
				{
					s_Active = name;
				}
				s_Loaded.Add(name);
				Action build;
				Engine.s_Defer++;
				try
				{
					if (s_Builders.TryGetValue(name, out build))
					{
						build();
					}
					else
					{
						Debug.Log("Scene " + name + " has no builder: it loads empty.");
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					Engine.s_Defer--;
				}
				foreach (GameObject go in Engine.s_Objects.ToArray())
				{
					if (go.transform.m_Parent == null)
					{
						go.Refresh();
					}
				}
			}
			finally
			{
				s_Building = null;
			}
			Debug.Log("Scene loaded: " + name);
		}

		// Destroys the root objects (and all below) whose scene matches.
		internal static void DestroyRoots(Predicate<string> scene)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null && scene(go.m_Scene))
				{
					go.DestroyNow();
				}
			}
		}
	}
}
