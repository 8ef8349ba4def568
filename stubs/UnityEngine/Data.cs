// Stand-in for the Unity engine: Application, Debug, Resources and JsonUtility.
using System;
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation { }
	public static class Application { }
	public static class Debug { }
	public interface ILogHandler { }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public static class Resources { }
	public static class JsonUtility { }
	public interface ISerializationCallbackReceiver { }
	public class TextAsset : Object { }
}
