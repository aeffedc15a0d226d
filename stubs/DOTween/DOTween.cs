// Stand-in for DOTween's static entry points: sequences, generic To tweens and the global
// kill/complete/is-tweening queries over the live tweens.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return ShortcutExtensions.Float(null, getter, setter, endValue, duration);
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return new TweenerCore<int>(null, getter, setter, endValue, duration,
				(a, b, t) => (int)Math.Round(a + (b - a) * (double)t, MidpointRounding.AwayFromZero), (a, b) => a + b);
		}

		/// <summary>Kills every live tween (completing it first when asked); returns how many.</summary>
		public static int KillAll(bool complete = false)
		{
			return ForEach(t => true, t => t.KillTween(complete));
		}

		/// <summary>Sends every live tween without infinite loops to its end; withCallbacks also fires
		/// the callbacks inside sequences. Returns how many.</summary>
		public static int CompleteAll(bool withCallbacks = false)
		{
			return ForEach(t => t.m_Loops >= 0, t => t.CompleteTween(withCallbacks));
		}

		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			foreach (Tween t in TweenManager.Live())
			{
				if (t.m_Active && ReferenceEquals(t.m_Target, targetOrId) && (!alsoCheckIfIsPlaying || t.m_Playing)) return true;
			}
			return false;
		}

		/// <summary>Acts on each live tween which picks, skipping one no longer active when reached
		/// (KillAll, CompleteAll, DOKill and DOComplete); returns how many.</summary>
		internal static int ForEach(Func<Tween, bool> which, Action<Tween> action)
		{
			int n = 0;
			foreach (Tween t in TweenManager.Live())
			{
				if (!t.m_Active || !which(t)) continue;
				action(t);
				++n;
			}
			return n;
		}
	}
}
