// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents that hold their listeners
// and call them on Invoke. Listeners wired in the editor (persistent calls) do not exist here: the
// listeners a scene's builder adds are the scene's wiring, so GetPersistentEventCount counts them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		public int GetPersistentEventCount() { return ListenerCount; }
		internal abstract int ListenerCount { get; }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		internal override int ListenerCount { get { return m_Calls.Count; } }
		public void Invoke()
		{
			foreach (UnityAction a in m_Calls.ToArray()) a();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		internal override int ListenerCount { get { return m_Calls.Count; } }
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0);
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		readonly List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { m_Calls.Remove(call); }
		public void RemoveAllListeners() { m_Calls.Clear(); }
		internal override int ListenerCount { get { return m_Calls.Count; } }
		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> a in m_Calls.ToArray()) a(arg0, arg1);
		}
	}
}
