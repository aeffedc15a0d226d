// Replacement for the EasingUtil asset-store script: ease-in-out curves over t in [0, 1].
using System;

namespace EasingUtil
{
	public enum EasingType
	{
		Sine,
	}

	public static class Easing
	{
		/// <summary>0 at t = 0, 1 at t = 1, slow at both ends.</summary>
		public static float EaseInOut(float t, EasingType type)
		{
			return (float)(-(Math.Cos(Math.PI * t) - 1.0) / 2.0);
		}
	}
}
