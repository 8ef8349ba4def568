// Stand-in for the Unity engine: coroutines and what they can wait for (WaitForSeconds, WaitForEndOfFrame, WaitUntil, WaitWhile, another routine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Waits the given seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Waits, checked once a frame, while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !m_Predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return m_Predicate(); }
		}
	}

	/// <summary>A scene load or a resource request; isDone once finished.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		public bool isDone
		{
			get { return m_IsDone; }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_Name;
		internal bool m_Done;
		object m_Wait;
		int m_Frame;
		double m_Until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_Name = name;
			s_All.Add(this);
			Step();
		}

		// Runs the routine up to its next yield; a yielded routine starts at once and is waited for.
		void Step()
		{
			while (!m_Done)
			{
				bool more = false;
				try
				{
					more = m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				if (!more)
				{
					m_Done = true;
					foreach (Coroutine c in s_All.ToArray())
					{
						if (c.m_Wait == this && !c.m_Done)
						{
							c.Step();
						}
					}
					return;
				}
				object y = m_Routine.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					y = new Coroutine(m_Owner, nested, null);
				}
				Coroutine child = y as Coroutine;
				if (child != null && child.m_Done)
				{
					continue;
				}
				m_Wait = y;
				m_Frame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null)
				{
					m_Until = Time.s_Time + w.m_Seconds;
				}
				return;
			}
		}

		bool Ready(bool endOfFrame)
		{
			if (m_Wait is WaitForEndOfFrame || endOfFrame)
			{
				return m_Wait is WaitForEndOfFrame && endOfFrame;
			}
			Coroutine c = m_Wait as Coroutine;
			AsyncOperation a = m_Wait as AsyncOperation;
			if (c != null || a != null)
			{
				return c != null ? c.m_Done : a.isDone;
			}
			return Time.frameCount > m_Frame && (!(m_Wait is WaitForSeconds) || Time.s_Time + 1e-5 >= m_Until);
		}

		/// <summary>Resumes the routines whose wait is over (the frame's coroutine step, or its end).</summary>
		internal static void Run(bool endOfFrame)
		{
			for (int i = 0; i < s_All.Count; i++)
			{
				Coroutine c = s_All[i];
				if (!c.m_Done && c.Ready(endOfFrame))
				{
					c.Step();
				}
			}
			s_All.RemoveAll(c => c.m_Done);
		}
	}
}
