/*
 * Holds the four ability values and changes them in place: add, scale by a factor or a percentage,
 * halve, and clamp each value to at least 1. The copy constructor takes the four values from
 * another instance.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// 能力値（攻撃・防御・速度・知力）
	/// </summary>
	[Serializable]
	public class AbilityData
	{
		public int pow;
		public int def;
		public int spd;
		public int wis;

		public AbilityData()
		{
		}

		public AbilityData(AbilityData dat)
		{
			pow = dat.pow;
			def = dat.def;
			spd = dat.spd;
			wis = dat.wis;
		}

		public void Add(int p, int d, int s, int w)
		{
			pow += p;
			def += d;
			spd += s;
			wis += w;
		}

		public void AddPow(int v)
		{
			pow += v;
		}

		public void AddDef(int v)
		{
			def += v;
		}

		/// <summary>
		/// 倍率を掛ける（端数切り捨て）
		/// </summary>
		public void MulAll(double mag)
		{
			// The cast truncates toward zero, so 7 × 1.5 = 10.5 becomes 10.
			pow = (int)(pow * mag);
			def = (int)(def * mag);
			spd = (int)(spd * mag);
			wis = (int)(wis * mag);
		}

		/// <summary>
		/// 百分率を掛ける（100で等倍）
		/// </summary>
		public void MulPerAll(int per)
		{
			// Multiplying before dividing keeps precision: 7 × 150 / 100 is 1050 / 100 = 10.
			pow = pow * per / 100;
			def = def * per / 100;
			spd = spd * per / 100;
			wis = wis * per / 100;
		}

		public void HalfAll()
		{
			pow /= 2;
			def /= 2;
			spd /= 2;
			wis /= 2;
		}

		/// <summary>
		/// エンカウント倍率を掛ける
		/// </summary>
		public void EncMag(float mag)
		{
			// The float factor widens to double and goes through MulAll, so it truncates the same
			// way.
			MulAll(mag);
		}

		/// <summary>
		/// 各値の下限を1にする
		/// </summary>
		public void Limit1All()
		{
			pow = Math.Max(1, pow);
			def = Math.Max(1, def);
			spd = Math.Max(1, spd);
			wis = Math.Max(1, wis);
		}
	}
}
