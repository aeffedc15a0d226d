// The easing curves behind DOTween's Ease values: each maps the share of time gone (0..1) to the
// share of the change done; 0 and 1 map to themselves, Back and Elastic overshoot in between.
using System;

namespace DG.Tweening
{
	static class Easing
	{
		const double HalfPi = Math.PI / 2;
		const double Back = 1.70158;

		/// <summary>
		/// Takes no overshoot, amplitude or period. So Back always overshoots with 1.70158 and
		/// Elastic always uses a period of 0.3 of the run, whereas DOTween lets SetEase change
		/// these per tween.
		/// </summary>
		public static float Evaluate(Ease ease, float time)
		{
			if (time <= 0f) return 0f;
			if (time >= 1f) return 1f;
			double t = time;
			switch (ease)
			{
				case Ease.InSine: return (float)(1 - Math.Cos(t * HalfPi));
				case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
				case Ease.InOutSine: return (float)((1 - Math.Cos(t * Math.PI)) / 2);
				case Ease.InQuad: return In(t, 2);
				case Ease.OutQuad: return Out(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InQuart: return In(t, 4);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InQuint: return In(t, 5);
				case Ease.OutQuint: return Out(t, 5);
				case Ease.InOutQuint: return InOut(t, 5);
				case Ease.InExpo: return (float)Math.Pow(2, 10 * t - 10);
				case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * t));
				case Ease.InOutExpo: return (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, 10 - 20 * t)) / 2);
				case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - t * t));
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutCirc: return (float)(t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (1 + Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t))) / 2);
				case Ease.InElastic: return (float)(1 - OutElastic(1 - t));
				case Ease.OutElastic: return (float)OutElastic(t);
				case Ease.InOutElastic: return (float)(t < 0.5 ? (1 - OutElastic(1 - 2 * t)) / 2 : (1 + OutElastic(2 * t - 1)) / 2);
				case Ease.InBack: return (float)InBack(t, Back);
				case Ease.OutBack: return (float)(1 - InBack(1 - t, Back));
				case Ease.InOutBack: return (float)(t < 0.5 ? InBack(2 * t, Back * 1.525) / 2 : (2 - InBack(2 - 2 * t, Back * 1.525)) / 2);
				case Ease.InBounce: return (float)(1 - OutBounce(1 - t));
				case Ease.OutBounce: return (float)OutBounce(t);
				case Ease.InOutBounce: return (float)(t < 0.5 ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2);
				default: return time;
			}
		}

		static float In(double t, int power) { return (float)Math.Pow(t, power); }
		static float Out(double t, int power) { return (float)(1 - Math.Pow(1 - t, power)); }

		static float InOut(double t, int power)
		{
			return (float)(t < 0.5 ? Math.Pow(2 * t, power) / 2 : 1 - Math.Pow(2 - 2 * t, power) / 2);
		}

		/// <summary>Pulls back by the overshoot before it goes: t³(s+1) - t²s.</summary>
		static double InBack(double t, double s) { return t * t * ((s + 1) * t - s); }

		/// <summary>A spring that settles at 1 with a period of 0.3.</summary>
		static double OutElastic(double t)
		{
			if (t <= 0) return 0;
			if (t >= 1) return 1;
			return Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1;
		}

		/// <summary>Falls to 1 and bounces three times, each bounce lower than the last.</summary>
		static double OutBounce(double t)
		{
			const double k = 7.5625, d = 2.75;
			if (t < 1 / d) return k * t * t;
			if (t < 2 / d) { t -= 1.5 / d; return k * t * t + 0.75; }
			if (t < 2.5 / d) { t -= 2.25 / d; return k * t * t + 0.9375; }
			t -= 2.625 / d;
			return k * t * t + 0.984375;
		}
	}
}
