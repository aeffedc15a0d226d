// Stand-in for DOTween's tweens: Tween (the clock with delay, loops, ease and callbacks), Tweener
// (moves one value from a start to an end) and Sequence (a timeline of tweens, intervals and
// callbacks). A live top-level tween advances each frame in the host's tween phase.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object m_Target;
		internal float m_Duration;
		internal float m_Delay;
		internal int m_Loops = 1;
		internal LoopType m_LoopType = LoopType.Restart;
		internal Ease m_Ease;
		internal bool m_Relative;
		internal bool m_Active = true;
		internal bool m_Playing = true;
		internal bool m_Started;
		internal bool m_Complete;
		internal Sequence m_Parent;
		internal double m_Elapsed;
		internal TweenCallback m_OnComplete;
		internal TweenCallback m_OnKill;

		internal Tween(Ease ease)
		{
			m_Ease = ease;
			TweenManager.Add(this);
		}

		/// <summary>Delay plus every loop; infinite loops last for ever.</summary>
		internal float FullDuration { get { return m_Loops < 0 ? float.PositiveInfinity : m_Delay + m_Duration * m_Loops; } }

		internal bool TargetDestroyed { get { return m_Target is UnityEngine.Object o && o == null; } }

		/// <summary>Sets the tween to pos seconds after its start (its delay included). inner: the
		/// callbacks inside a sequence fire; own: this tween's OnComplete fires on reaching its end.</summary>
		internal void Goto(float pos, bool inner, bool own)
		{
			if (!m_Started)
			{
				if (pos < m_Delay) return;
				m_Started = true;
				Startup();
			}
			float t = Math.Max(0f, pos - m_Delay);
			bool done = m_Loops >= 0 && t >= m_Duration * m_Loops;
			int loop;
			float local;
			if (done)
			{
				loop = Math.Max(0, m_Loops - 1);
				local = m_Duration;
			}
			else if (m_Duration <= 0f)
			{
				loop = 0;
				local = 0f;
			}
			else
			{
				loop = (int)(t / m_Duration);
				local = t - loop * m_Duration;
			}
			Apply(loop, local, inner);
			if (!m_Active) return;
			if (done && !m_Complete)
			{
				m_Complete = true;
				if (own) Fire(m_OnComplete);
			}
			else if (!done)
			{
				m_Complete = false;
			}
		}

		/// <summary>The share of the loop done, after the ease; a Yoyo loop with an odd index runs back.</summary>
		internal float Eased(int loop, float local)
		{
			float p = m_Duration > 0f ? local / m_Duration : 1f;
			if (m_LoopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
			return Easing.Evaluate(m_Ease, p);
		}

		internal virtual void Startup() { }

		internal abstract void Apply(int loop, float local, bool inner);

		/// <summary>Jumps to the end (not for infinite loops); the own OnComplete fires.</summary>
		internal void CompleteTween(bool withCallbacks)
		{
			if (!m_Active || m_Loops < 0) return;
			m_Elapsed = FullDuration;
			Goto((float)m_Elapsed, withCallbacks, true);
			if (m_Parent == null) KillTween(false);
		}

		internal void KillTween(bool complete)
		{
			if (!m_Active || m_Parent != null) return;
			if (complete) CompleteTween(true);
			if (!m_Active) return;
			m_Active = false;
			TweenManager.Remove(this);
			if (this is Sequence s) s.KillChildren();
			Fire(m_OnKill);
		}

		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() : base(Ease.OutQuad) { }

		internal override void Apply(int loop, float local, bool inner) { Set(Eased(loop, local)); }

		internal abstract void Set(float eased);

		/// <summary>Turns the tween round: the target jumps to the given value now and goes back to where it was.</summary>
		internal abstract void MakeFrom();
	}

	/// <summary>A tweener of one value of type T read and written through a getter and a setter.
	/// curve gives the value from the start, the end and the eased share; add (when the tween can be
	/// relative or From) adds the given value to a start; near turns an end into the nearest
	/// equivalent of it from the start (rotations taking the short way round).</summary>
	sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> m_Getter;
		readonly DOSetter<T> m_Setter;
		readonly T m_Given;
		readonly Func<T, T, float, T> m_Curve;
		readonly Func<T, T, T> m_Add;
		internal Func<T, T, T> m_Near;
		T m_Start;
		T m_End;
		bool m_From;

		internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> curve, Func<T, T, T> add)
		{
			m_Target = target;
			m_Getter = getter;
			m_Setter = setter;
			m_Given = endValue;
			m_End = endValue;
			m_Duration = Math.Max(0f, duration);
			m_Curve = curve;
			m_Add = add;
		}

		internal override void Startup()
		{
			if (m_From) return;
			m_Start = m_Getter();
			if (m_Relative && m_Add != null) m_End = m_Add(m_Start, m_Given);
			else if (m_Near != null) m_End = m_Near(m_Start, m_Given);
		}

		internal override void Set(float eased) { m_Setter(m_Curve(m_Start, m_End, eased)); }

		internal override void MakeFrom()
		{
			if (m_Add == null || m_Started || m_From) return;
			m_From = true;
			m_End = m_Getter();
			m_Start = m_Relative ? m_Add(m_End, m_Given) : m_Given;
			m_Setter(m_Start);
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float start;
			public float end;
			public Tween tween;
			public TweenCallback callback;
		}

		readonly List<Item> m_Items = new List<Item>();
		float m_LastStart;
		int m_PrevLoop;
		float m_PrevPos;
		bool m_AtStart = true;

		internal Sequence() : base(Ease.Linear) { }

		internal void Add(float start, Tween t)
		{
			if (t == null || !t.m_Active || t.m_Parent != null) return;
			TweenManager.Remove(t);
			t.m_Parent = this;
			if (t.m_Loops < 0) t.m_Loops = 1;
			var item = new Item { start = start, end = start + t.FullDuration, tween = t };
			m_Items.Add(item);
			m_LastStart = start;
			m_Duration = Math.Max(m_Duration, item.end);
		}

		internal void AddCallback(float time, TweenCallback callback)
		{
			m_Items.Add(new Item { start = time, end = time, callback = callback });
			m_LastStart = time;
			m_Duration = Math.Max(m_Duration, time);
		}

		internal void AddInterval(float interval)
		{
			m_LastStart = m_Duration;
			m_Duration += Math.Max(0f, interval);
		}

		internal float LastStart { get { return m_LastStart; } }

		internal void KillChildren()
		{
			foreach (Item it in m_Items)
			{
				if (it.tween == null) continue;
				if (it.tween is Sequence s) s.KillChildren();
				it.tween.m_Active = false;
			}
		}

		internal override void Apply(int loop, float local, bool inner)
		{
			float pos = Eased(loop, local) * m_Duration;
			for (int l = m_PrevLoop; l < loop; ++l)
			{
				bool back = m_LoopType == LoopType.Yoyo && l % 2 == 1;
				Traverse(m_PrevPos, back ? 0f : m_Duration, inner);
				if (m_LoopType == LoopType.Restart)
				{
					Traverse(m_Duration, 0f, false);
					m_PrevPos = 0f;
					m_AtStart = true;
				}
				else
				{
					m_PrevPos = back ? 0f : m_Duration;
				}
			}
			Traverse(m_PrevPos, pos, inner);
			m_PrevLoop = loop;
			m_PrevPos = pos;
		}

		/// <summary>Moves the timeline from a to b: forward, the tweens that run in between are set in
		/// order and the callbacks passed fire; backward, the tweens are set in reverse order.</summary>
		void Traverse(float a, float b, bool inner)
		{
			if (b >= a)
			{
				bool atStart = m_AtStart;
				m_AtStart = false;
				foreach (Item it in m_Items.ToArray())
				{
					if (!m_Active) return;
					if (it.tween != null)
					{
						if (it.start <= b && it.end >= a && !it.tween.TargetDestroyed) it.tween.Goto(b - it.start, inner, inner);
					}
					else if (inner && (it.start > a || (atStart && it.start == a)) && it.start <= b)
					{
						Fire(it.callback);
					}
				}
			}
			else
			{
				for (int i = m_Items.Count - 1; i >= 0; --i)
				{
					Item it = m_Items[i];
					if (it.tween != null && it.start <= a && it.end >= b && !it.tween.TargetDestroyed) it.tween.Goto(b - it.start, inner, inner);
				}
			}
		}
	}

	/// <summary>What a coroutine yields to wait for a tween: it waits while the tween lives and is not complete.</summary>
	sealed class TweenWait : CustomYieldInstruction
	{
		readonly Tween m_Tween;
		internal TweenWait(Tween t) { m_Tween = t; }
		public override bool keepWaiting { get { return m_Tween.m_Active && !m_Tween.m_Complete; } }
	}

	/// <summary>Holds the live top-level tweens and advances them in the host's tween phase.</summary>
	static class TweenManager
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();

		static TweenManager() { Host.TweenPhase += Update; }

		internal static void Add(Tween t) { s_Tweens.Add(t); }
		internal static void Remove(Tween t) { s_Tweens.Remove(t); }

		internal static Tween[] Live() { return s_Tweens.ToArray(); }

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in Live())
			{
				if (!t.m_Active || !t.m_Playing) continue;
				if (t.TargetDestroyed)
				{
					t.KillTween(false);
					continue;
				}
				try
				{
					t.m_Elapsed += dt;
					t.Goto((float)t.m_Elapsed, true, true);
					if (t.m_Complete) t.KillTween(false);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					t.KillTween(false);
				}
			}
		}
	}
}
