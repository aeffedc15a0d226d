// Stand-in for DOTween's shortcut extensions on the UI, camera and audio types: fades and colors
// of graphics and canvas groups, image fill, typed-out text, camera field of view, audio volume.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static partial class ShortcutExtensions
	{
		public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
		{
			return Float(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration);
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return Float(target, () => target.volume, v => target.volume = v, Mathf.Clamp01(endValue), duration);
		}
	}

	public static partial class ShortcutExtensions46
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return ShortcutExtensions.Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return new TweenerCore<Color>(target, () => target.color, c => target.color = c, endValue, duration, Curves.Lerp, Curves.Add);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return ShortcutExtensions.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return ShortcutExtensions.Float(target, () => target.fillAmount, f => target.fillAmount = f, Mathf.Clamp01(endValue), duration);
		}

		/// <summary>Types the text out letter by letter (rich-text tags do not count as letters).</summary>
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
		{
			return new TweenerCore<string>(target, () => target.text, s => target.text = s, endValue, duration,
				(s, e, t) => Curves.TypeOut(e, richTextEnabled, t), null);
		}
	}
}
