// The value curves the tweeners run on: plain unclamped blends (the ease may overshoot), the
// shake and punch oscillations that die away to the start, paths through waypoints, jumps and
// the typing-out of a text.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DG.Tweening
{
	static class Curves
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }

		public static Vector2 Add(Vector2 a, Vector2 b) { return a + b; }
		public static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
		public static Color Add(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }

		/// <summary>Euler angles: each axis of the end moved by whole turns to lie within half a turn of the start.</summary>
		public static Vector3 NearAngles(Vector3 from, Vector3 to)
		{
			return new Vector3(from.x + Turn(to.x - from.x), from.y + Turn(to.y - from.y), from.z + Turn(to.z - from.z));
		}

		static float Turn(float d)
		{
			d = Mathf.Repeat(d + 180f, 360f) - 180f;
			return d;
		}

		/// <summary>A shake: vibrato swings a second on each axis, the axes out of phase by the
		/// randomness in degrees, shrinking to nothing by the end when fadeOut.</summary>
		public static Vector3 Shake(Vector3 strength, int vibrato, float randomness, bool fadeOut, float duration, float t)
		{
			if (t <= 0f || t >= 1f) return Vector3.zero;
			double angle = 2 * Math.PI * Math.Max(1f, vibrato * duration) * t;
			double phase = randomness * Mathf.Deg2Rad;
			float fade = fadeOut ? 1f - t : 1f;
			return new Vector3(
				strength.x * (float)Math.Sin(angle) * fade,
				strength.y * (float)Math.Sin(angle + phase) * fade,
				strength.z * (float)Math.Sin(angle + 2 * phase) * fade);
		}

		/// <summary>A punch: out along the punch, then back and forth past the start (the swings
		/// back scaled by elasticity), dying away to the start by the end.</summary>
		public static Vector3 Punch(Vector3 punch, int vibrato, float elasticity, float duration, float t)
		{
			if (t <= 0f || t >= 1f) return Vector3.zero;
			double s = Math.Sin(2 * Math.PI * Math.Max(1f, vibrato * duration) * t);
			if (s < 0) s *= Mathf.Clamp01(elasticity);
			return punch * (float)(s * (1f - t));
		}

		/// <summary>A point along the path start → waypoints, at a share of its length: straight
		/// lines, or a Catmull-Rom curve through the points.</summary>
		public static Vector3 Path(Vector3 start, Vector3[] waypoints, bool curved, float t)
		{
			var pts = new List<Vector3> { start };
			if (waypoints != null) pts.AddRange(waypoints);
			if (pts.Count == 1) return start;
			float total = 0f;
			var lengths = new float[pts.Count - 1];
			for (int i = 0; i < lengths.Length; ++i)
			{
				lengths[i] = Vector3.Distance(pts[i], pts[i + 1]);
				total += lengths[i];
			}
			if (total <= 0f) return pts[pts.Count - 1];
			float d = t * total;
			int seg = 0;
			while (seg < lengths.Length - 1 && d > lengths[seg])
			{
				d -= lengths[seg];
				++seg;
			}
			float u = lengths[seg] > 0f ? d / lengths[seg] : 1f;
			if (!curved || t <= 0f || t >= 1f) return Lerp(pts[seg], pts[seg + 1], u);
			Vector3 p0 = pts[Math.Max(0, seg - 1)], p1 = pts[seg], p2 = pts[seg + 1], p3 = pts[Math.Min(pts.Count - 1, seg + 2)];
			float u2 = u * u, u3 = u2 * u;
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
		}

		/// <summary>From start to end with numJumps parabolic hops of jumpPower height on the way.</summary>
		public static Vector3 Jump(Vector3 start, Vector3 end, float jumpPower, int numJumps, float t)
		{
			float f = t * Math.Max(1, numJumps);
			f -= (float)Math.Floor(f);
			if (t >= 1f) f = 0f;
			return Lerp(start, end, t) + new Vector3(0f, jumpPower * 4f * f * (1f - f), 0f);
		}

		/// <summary>The first share of the end text; with rich text the tags do not count as letters,
		/// the tags met are kept and the ones left open are closed.</summary>
		public static string TypeOut(string end, bool richText, float t)
		{
			end = end ?? "";
			t = Mathf.Clamp01(t);
			if (!richText) return end.Substring(0, (int)Math.Round(end.Length * t));
			int visible = 0;
			for (int i = 0; i < end.Length; ++i)
			{
				int close = TagEnd(end, i);
				if (close > i) i = close;
				else ++visible;
			}
			int shown = (int)Math.Round(visible * t);
			var sb = new StringBuilder();
			var open = new Stack<string>();
			int count = 0;
			for (int i = 0; i < end.Length; ++i)
			{
				int close = TagEnd(end, i);
				if (close > i)
				{
					string tag = end.Substring(i, close - i + 1);
					bool closing = tag.StartsWith("</");
					if (!closing && count >= shown) break;
					sb.Append(tag);
					if (closing) { if (open.Count > 0) open.Pop(); }
					else open.Push(TagName(tag));
					i = close;
					continue;
				}
				if (count >= shown) break;
				sb.Append(end[i]);
				++count;
			}
			while (open.Count > 0) sb.Append("</").Append(open.Pop()).Append('>');
			return sb.ToString();
		}

		/// <summary>The index of the '>' that ends a rich-text tag starting at i, or -1.</summary>
		static int TagEnd(string s, int i)
		{
			if (s[i] != '<') return -1;
			int j = i + 1;
			if (j < s.Length && s[j] == '/') ++j;
			int nameStart = j;
			while (j < s.Length && char.IsLetter(s[j])) ++j;
			if (j == nameStart || j >= s.Length) return -1;
			if (s[j] == '>') return j;
			if (s[j] != '=') return -1;
			return s.IndexOf('>', j);
		}

		static string TagName(string tag)
		{
			int j = 1;
			while (j < tag.Length && char.IsLetter(tag[j])) ++j;
			return tag.Substring(1, j - 1);
		}
	}
}
