// Stand-in for Unity's coroutines and yield instructions: yield null (next frame), WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator or Coroutine, a CustomYieldInstruction (a tween's
// WaitForCompletion) and an AsyncOperation. An exception ends the coroutine and is logged.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> m_Done = () => true;
		public bool isDone { get { return m_Done(); } }
		/// <summary>
		/// progress jumps from 0 to 1 here and allowSceneActivation is never read; in Unity
		/// progress climbs gradually and holds at 0.9 while allowSceneActivation is false.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal string m_Method;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		int m_Frame;
		float m_Until;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Root = routine;
			m_Stack.Push(routine);
		}

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}

		/// <summary>Whether the thing it waits for has come, in this phase of the frame.</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done) return false;
			switch (m_Wait)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= m_Until;
				case Coroutine c: return !endOfFrame && c.m_Done;
				case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
				case AsyncOperation a: return !endOfFrame && a.isDone;
				default: return !endOfFrame && Time.frameCount > m_Frame;
			}
		}

		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested && !(cur is CustomYieldInstruction))
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Wait = cur;
				m_Frame = Time.frameCount;
				if (cur is WaitForSeconds w) m_Until = Time.time + w.m_Seconds;
				if (cur is Coroutine c && c.m_Done) continue;
				return;
			}
		}
	}
}
