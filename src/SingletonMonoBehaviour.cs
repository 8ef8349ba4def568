/*
 * Gives each component type T one lazily found instance. The instance getter reuses the cached
 * reference, otherwise finds an existing T in the scene, otherwise creates a new GameObject with T
 * added. After the application quits, or after any instance has been destroyed, the getter returns
 * null instead of creating a replacement. The available property only reports whether a reference
 * is cached and never creates one. Calls to the logging helpers are removed unless ENABLE_LOGGING
 * is defined.
 */
using UnityEngine;
using System;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogInfo(string msg) {
		Debug.Log(msg);
	}
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogInfo(string msg, UnityEngine.Object ctx) {
		Debug.Log(msg, ctx);
	}
	
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogWarning(string msg) {
		Debug.LogWarning(msg);
	}
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogWarning(string msg, UnityEngine.Object ctx) {
		Debug.LogWarning(msg, ctx);
	}
	
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogError(string msg) {
		Debug.LogError(msg);
	}
	[System.Diagnostics.Conditional("ENABLE_LOGGING")]
	protected static void LogError(string msg, UnityEngine.Object ctx) {
		Debug.LogError(msg, ctx);
	}

	/// <summary>
	/// Static fields are separate for each closed type T, so each singleton type has its own cache
	/// and flags.
	/// </summary>
	private static T _instance;
	private static bool _applicationIsQuitting = false;
	/// <summary>
	/// Nothing here clears this flag, so once any T is destroyed, instance stays null for the rest
	/// of the run.
	/// </summary>
	private static bool _destroyed = false;

	public static T instance {
		get {
			if (_applicationIsQuitting) {
				return null;
			}

			if (_destroyed) {
				return null;
			}

			if (_instance == null) {
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					GameObject singleton = new GameObject(typeof(T).ToString());
					_instance = singleton.AddComponent<T>();
				}
			}

			return _instance;
		}
	}
	
	public static bool available {
		get {
			return _instance != null;
		}
	}
	
	protected virtual void OnApplicationQuit() {
		_applicationIsQuitting = true;
	}

	protected virtual void OnDestroy() {
		_destroyed = true;
	}
}
