// Stand-in for DOTween's shortcut extensions on the core Unity types: Transform (move, rotate,
// scale, shake, punch, path, jump), RectTransform (anchored position, shake), SpriteRenderer
// (color), and DOKill/DOComplete on any component.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static partial class ShortcutExtensions
	{
		internal static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return new TweenerCore<float>(target, getter, setter, endValue, duration, Curves.Lerp, (a, b) => a + b);
		}

		internal static Tweener Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3>(target, getter, setter, endValue, duration, Curves.Lerp, Curves.Add);
		}

		/// <summary>A tween that runs offset(share of time) on top of the value at the start and ends back on it.</summary>
		static Tweener Offset(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Func<float, Vector3> offset)
		{
			return new TweenerCore<Vector3>(target, getter, setter, Vector3.zero, duration, (s, e, t) => s + offset(t), null);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Vector(target, () => target.position, v => target.position = o.Snap(v), endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = o.Snap(x); target.position = p; }, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = o.Snap(y); target.position = p; }, endValue, duration);
		}

		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Float(target, () => target.position.z, z => { Vector3 p = target.position; p.z = o.Snap(z); target.position = p; }, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Vector(target, () => target.localPosition, v => target.localPosition = o.Snap(v), endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Float(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, o.Snap(y), target.localPosition.z), endValue, duration);
		}

		/// <summary>Turns to the given world Euler angles, the short way round in Fast mode, else through every angle between (whole turns included); relative, by the given angles.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			var t = new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration, Curves.Lerp, Curves.Add);
			if (mode == RotateMode.Fast) t.m_Near = Curves.NearAngles;
			return t;
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			var t = new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, Curves.Lerp, Curves.Add);
			if (mode == RotateMode.Fast) t.m_Near = Curves.NearAngles;
			return t;
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Float(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
		}

		/// <summary>
		/// Here the shake is a fixed sine wave with its axes phased by randomness degrees, so every
		/// run repeats the same motion. DOTween instead shakes along random directions within the
		/// randomness.
		/// </summary>
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			var o = new VectorOptions(snapping);
			return Offset(target, () => target.localPosition, v => target.localPosition = o.Snap(v), duration,
				t => Curves.Shake(strength, vibrato, randomness, fadeOut, duration, t)).SetEase(Ease.Linear);
		}

		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Offset(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration,
				t => Curves.Shake(strength, vibrato, randomness, fadeOut, duration, t)).SetEase(Ease.Linear);
		}

		public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Offset(target, () => target.localScale, v => target.localScale = v, duration,
				t => Curves.Shake(strength, vibrato, randomness, fadeOut, duration, t)).SetEase(Ease.Linear);
		}

		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return Offset(target, () => target.localPosition, v => target.localPosition = o.Snap(v), duration,
				t => Curves.Punch(punch, vibrato, elasticity, duration, t));
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Offset(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), duration,
				t => Curves.Punch(punch, vibrato, elasticity, duration, t));
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Offset(target, () => target.localScale, v => target.localScale = v, duration,
				t => Curves.Punch(punch, vibrato, elasticity, duration, t));
		}

		/// <summary>Moves in world space from where it is through the waypoints, at an even speed along the way.</summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			// The resolution and pathMode arguments are ignored here, whereas DOTween uses
			// resolution to set how finely each CatmullRom segment is divided.
			Vector3[] points = path == null ? new Vector3[0] : (Vector3[])path.Clone();
			bool curved = pathType == PathType.CatmullRom;
			return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, Vector3.zero, duration,
				(s, e, t) => Curves.Path(s, points, curved, t), null);
		}

		public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			// DOTween's DOJump returns a Sequence. Here it is a single Tweener whose curve adds
			// the hops on top of a straight blend.
			return new TweenerCore<Vector3>(target, () => target.position, v => target.position = o.Snap(v), endValue, duration,
				(s, e, t) => Curves.Jump(s, e, jumpPower, numJumps, t), Curves.Add);
		}

		/// <summary>Kills the live tweens on this component (completing them first when asked); returns how many.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			// Only the tween's target is matched here, whereas DOTween's DOKill also kills tweens
			// that use this component as their id.
			return DOTween.ForEach(t => ReferenceEquals(t.m_Target, target), t => t.KillTween(complete));
		}

		/// <summary>Sends the live tweens on this component to their end; returns how many.</summary>
		public static int DOComplete(this Component target, bool withCallbacks = false)
		{
			return DOTween.ForEach(t => ReferenceEquals(t.m_Target, target), t => t.CompleteTween(withCallbacks));
		}
	}

	public static class ShortcutExtensions43
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return new TweenerCore<Color>(target, () => target.color, c => target.color = c, endValue, duration, Curves.Lerp, Curves.Add);
		}
	}

	public static partial class ShortcutExtensions46
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return new TweenerCore<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = o.Snap(v), endValue, duration, Curves.Lerp, Curves.Add);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return ShortcutExtensions.Float(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(o.Snap(x), target.anchoredPosition.y), endValue, duration);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			var o = new VectorOptions(snapping);
			return ShortcutExtensions.Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, o.Snap(y)), endValue, duration);
		}

		public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			var o = new VectorOptions(snapping);
			var s = new Vector3(strength, strength, 0f);
			// This shake is also a fixed sine wave, whereas DOTween picks random directions.
			return new TweenerCore<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = o.Snap(v), Vector2.zero, duration,
				(a, e, t) => a + (Vector2)Curves.Shake(s, vibrato, randomness, fadeOut, duration, t), null).SetEase(Ease.Linear);
		}
	}
}
