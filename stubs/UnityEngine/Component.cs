// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages found by reflection, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.m_Transform; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Turning a script on or off on an active object sends it OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (b != null && b.m_Awoken && gameObject.m_LiveActive)
				{
					b.Send(value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool m_Awoken;
		internal bool m_Started;

		internal bool CanRun
		{
			get { return m_Awoken && m_Enabled && !m_Destroyed && gameObject.m_LiveActive; }
		}

		/// <summary>Runs the first part of the routine now, the rest as the engine's frames go on; null when the object is inactive.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Start(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = FindMethod(GetType(), methodName, 1);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Start((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null), methodName);
		}

		Coroutine Start(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			return new Coroutine(this, routine, name);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Stop(c => c.m_Routine == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Stop(c => c.m_Name == methodName);
		}

		public void StopAllCoroutines()
		{
			Stop(c => true);
		}

		void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in Coroutine.s_All)
			{
				if (c.m_Owner == this && match(c))
				{
					c.m_Done = true;
				}
			}
		}

		internal override void Kill()
		{
			StopAllCoroutines();
			base.Kill();
		}

		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Send("Awake");
			}
			if (m_Enabled && !m_Dying && !m_Destroyed && gameObject.m_LiveActive)
			{
				Send("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (m_Awoken && m_Enabled)
			{
				Send("OnDisable");
			}
			StopAllCoroutines();
		}

		/// <summary>Whether the script has a method of that name.</summary>
		internal bool Has(string message)
		{
			return Message(message, 0) != null;
		}

		/// <summary>Calls the script's method of that name with the arguments (none if null), if it has one; an exception is logged.</summary>
		internal void Send(string message, object[] args = null)
		{
			MethodInfo m = Message(message, args == null ? 0 : args.Length);
			if (m != null)
			{
				try
				{
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// The script's method of that name, looked up once per class.
		MethodInfo Message(string message, int maxParams)
		{
			(Type, string) key = (GetType(), message);
			MethodInfo m;
			if (!s_Messages.TryGetValue(key, out m))
			{
				s_Messages[key] = m = FindMethod(GetType(), message, maxParams);
			}
			return m;
		}

		// The most derived method of that name with at most maxParams parameters, of any access.
		static MethodInfo FindMethod(Type type, string name, int maxParams)
		{
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= maxParams)
					{
						return m;
					}
				}
			}
			return null;
		}
	}
}
