// Stand-in for the Unity engine: the frame driver and the host's calls (Engine, which the real engine doesn't have), and Time.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
namespace UnityEngine
{
	/// <summary>What the Player and the tests call: scenes to build, frames to run, quit.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> s_Destroy = new List<Object>();
		// While above 0 (a scene builder or an Instantiate at work), Awake and OnEnable wait.
		internal static int s_Defer;
		internal static bool s_InFrame;
		// The source and destination that OnRenderImage gets: blank.
		static readonly object[] s_Images = { new RenderTexture(Screen.width, Screen.height, 0), new RenderTexture(Screen.width, Screen.height, 0) };

		public static bool QuitRequested { get; private set; }

		/// <summary>The builder that makes the scene's objects when the scene loads.</summary>
		public static void RegisterScene(string name, Action build)
		{
			SceneManager.s_Builders[name] = build;
		}

		/// <summary>The texts that GUI and GUILayout drew in the last OnGUI pass.</summary>
		public static List<string> GUITexts
		{
			get { return new List<string>(GUI.s_Texts); }
		}

		/// <summary>Runs frames: Start for new scripts, Update, coroutines, LateUpdate, the cameras' messages, OnGUI, end-of-frame coroutines, destroys, then scene loads.</summary>
		public static void RunFrames(int frames, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				s_InFrame = true;
				try
				{
					Input.NextFrame();
					Time.Advance(deltaTime);
					for (int k = 0; k < s_Behaviours.Count; k++)
					{
						MonoBehaviour b = s_Behaviours[k];
						if (!b.m_Started && b.CanRun)
						{
							b.m_Started = true;
							b.Send("Start");
						}
					}
					Send("Update");
					Coroutine.Run(false);
					Send("LateUpdate");
					Render();
					GUI.s_Texts.Clear();
					Send("OnGUI");
					Coroutine.Run(true);
					while (s_Destroy.Count > 0)
					{
						Object[] list = s_Destroy.ToArray();
						s_Destroy.Clear();
						foreach (Object o in list)
						{
							Object.DestroyImmediate(o);
						}
					}
				}
				finally
				{
					s_InFrame = false;
				}
				SceneManager.ProcessLoads();
				s_Objects.RemoveAll(o => o.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
			}
		}

		static void Send(string message)
		{
			int n = s_Behaviours.Count;
			for (int k = 0; k < n; k++)
			{
				MonoBehaviour b = s_Behaviours[k];
				if (b.m_Started && b.CanRun)
				{
					b.Send(message);
				}
			}
		}

		// The renderer's part, with nothing drawn: per camera, Camera.onPreRender and OnPreRender, OnWillRenderObject
		// on the scripts of objects that have a renderer, and OnRenderImage on the camera's scripts with blank textures.
		static void Render()
		{
			List<MonoBehaviour> rendered = s_Behaviours.FindAll(b => b.Has("OnWillRenderObject") && b.m_Started && b.CanRun && Visible(b.GetComponent<Renderer>()));
			Camera.s_All.RemoveAll(c => !c);
			foreach (Camera cam in Camera.s_All.ToArray())
			{
				if (!cam.enabled || !cam.gameObject.activeInHierarchy)
				{
					continue;
				}
				Camera.s_Current = cam;
				try
				{
					if (Camera.onPreRender != null)
					{
						Camera.onPreRender(cam);
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				Send(cam.gameObject, "OnPreRender", null);
				foreach (MonoBehaviour b in rendered)
				{
					b.Send("OnWillRenderObject");
				}
				Send(cam.gameObject, "OnRenderImage", s_Images);
				Camera.s_Current = null;
			}
		}

		static bool Visible(Renderer renderer)
		{
			return renderer != null && renderer.enabled;
		}

		static void Send(GameObject obj, string message, object[] args)
		{
			foreach (Component c in obj.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_Started && b.CanRun)
				{
					b.Send(message, args);
				}
			}
		}

		/// <summary>Application.Quit: RunFrames stops and the Player ends.</summary>
		public static void Quit()
		{
			QuitRequested = true;
		}
	}

	/// <summary>Frame time, advanced by Engine.RunFrames; realtimeSinceStartup follows the frames too.</summary>
	public static class Time
	{
		internal static double s_Time;
		static double s_Unscaled;

		public static float deltaTime { get; private set; }

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static float unscaledTime
		{
			get { return (float)s_Unscaled; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Unscaled; }
		}

		public static int frameCount { get; private set; }

		internal static void Advance(float unscaledDelta)
		{
			frameCount++;
			deltaTime = unscaledDelta;
			s_Time += deltaTime;
			s_Unscaled += unscaledDelta;
		}
	}
}
