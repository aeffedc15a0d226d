/*
 * Score for one chapter, copyable by memberwise clone.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// 章ごとの戦果
	/// </summary>
	[Serializable]
	public class ResultInfo : ICloneable
	{
		public int score;

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
