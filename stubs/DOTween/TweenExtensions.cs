// Stand-in for DOTween's chained settings (ease, delay, loops, relative, From, callbacks), the
// Sequence builders (Append, Join, Insert, intervals and callbacks) and the tween controls
// (Play, Kill, IsPlaying, WaitForCompletion).
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (!t.m_Started) t.m_Delay = System.Math.Max(0f, delay);
			return t;
		}

		/// <summary>loops -1 repeats for ever (once inside a sequence); 0 plays once.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (!t.m_Started) t.m_Loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.SetLoops(loops);
			if (!t.m_Started) t.m_LoopType = loopType;
			return t;
		}

		/// <summary>The end value is taken as an offset from the value at the start (tweeners only).</summary>
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
		{
			if (!t.m_Started && t is Tweener) t.m_Relative = isRelative;
			return t;
		}

		public static T From<T>(this T t) where T : Tweener
		{
			t.MakeFrom();
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnKill = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			return s.Insert(s.m_Duration, t);
		}

		/// <summary>Starts with the last tween, interval or callback added.</summary>
		public static Sequence Join(this Sequence s, Tween t)
		{
			return s.Insert(s.LastStart, t);
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			if (!s.m_Started) s.Add(atPosition, t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (!s.m_Started) s.AddInterval(interval);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			return s.InsertCallback(s.m_Duration, callback);
		}

		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
		{
			if (!s.m_Started) s.AddCallback(atPosition, callback);
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			t.m_Playing = true;
			return t;
		}

		public static void Kill(this Tween t, bool complete = false) { t.KillTween(complete); }

		public static bool IsActive(this Tween t) { return t.m_Active; }

		public static bool IsPlaying(this Tween t) { return t.m_Active && t.m_Playing && !t.m_Complete; }

		/// <summary>For a coroutine: waits until the tween completes or is killed.</summary>
		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t); }
	}
}
