/*
 * Record of one cleared mission, with its rank, score, turns used and kills.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// クリアしたミッションの記録
	/// </summary>
	[Serializable]
	public class MissionInfo : ICloneable
	{
		public int index;
		public string name = string.Empty;
		public int difficulty;
		public int difficulty2;
		public string rank = string.Empty;
		public float rate;
		public string score = string.Empty;
		// 使ったターン
		public int log;
		// 撃破数
		public int killed;

		public object Clone()
		{
			// Every field is a value type or a string, so the memberwise copy is independent of
			// the original.
			return MemberwiseClone();
		}
	}
}
