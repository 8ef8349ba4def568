// Stand-in for the Unity engine: Application, Debug and its log handler, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>The folder named by GAME_DATA_DIR, else one under the user's home; made if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamedata");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public interface ILogHandler
	{
		void LogFormat(LogType logType, Object context, string format, params object[] args);
		void LogException(Exception exception, Object context);
	}

	public class Logger
	{
		public ILogHandler logHandler { get; set; }

		public Logger(ILogHandler logHandler)
		{
			this.logHandler = logHandler;
		}
	}

	public static class Debug
	{
		/// <summary>The default handler: the log goes to standard output.</summary>
		private class ConsoleLogHandler : ILogHandler
		{
			public void LogFormat(LogType logType, Object context, string format, params object[] args)
			{
				string text = string.Format(format, args);
				Console.WriteLine(logType == LogType.Log ? text : logType + ": " + text);
			}

			public void LogException(Exception exception, Object context)
			{
				Console.WriteLine("Exception: " + exception);
			}
		}

		public static readonly Logger logger = new Logger(new ConsoleLogHandler());

		public static void Log(object message, Object context = null)
		{
			logger.logHandler.LogFormat(LogType.Log, context, "{0}", message);
		}

		public static void LogWarning(object message, Object context = null)
		{
			logger.logHandler.LogFormat(LogType.Warning, context, "{0}", message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			logger.logHandler.LogFormat(LogType.Warning, null, format, args);
		}

		public static void LogError(object message, Object context = null)
		{
			logger.logHandler.LogFormat(LogType.Error, context, "{0}", message);
		}

		public static void LogException(Exception exception, Object context = null)
		{
			logger.logHandler.LogException(exception, context);
		}

		/// <summary>Pauses the editor; a built player goes on.</summary>
		public static void Break()
		{
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>
		/// An asset read from Resources/path.json next to the program (a ScriptableObject with no file is null),
		/// else a blank placeholder named after the path. The same path gives the same asset while it lives.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (s_Loaded.TryGetValue(path, out asset) && asset != null && type.IsInstanceOfType(asset))
			{
				return asset;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			bool exists = File.Exists(file);
			if (!exists && typeof(ScriptableObject).IsAssignableFrom(type))
			{
				return null;
			}
			asset = (Object)Activator.CreateInstance(type, true);
			asset.name = Path.GetFileName(path);
			if (exists)
			{
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
			}
			s_Loaded[path] = asset;
			return asset;
		}

		/// <summary>Loads at once: the request is done when it is returned.</summary>
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return new ResourceRequest(Load(path, typeof(T)));
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Object.AllLive().Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; private set; }

		internal ResourceRequest(Object asset)
		{
			this.asset = asset;
			m_IsDone = true;
		}
	}

	public class TextAsset : Object
	{
		private readonly byte[] m_Bytes;

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_Bytes = Encoding.UTF8.GetBytes(text);
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Bytes); }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}
}
