using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 曜日と時刻
	/// </summary>
	[Serializable]
	public class WeekTime
	{
		// 0 = 昼, 1 = 夜
		public int time;
		// 0-5, 属性 (ENUMEFFECTATTRIBUTE) と同じ並び
		public int week;

		/// <summary>
		/// 曜日の属性による補正値（同属性 +50, 対の属性 -75）
		/// </summary>
		public int GetWeekCorrection(List<int> divine)
		{
			int calc = 0;
			foreach (int d in divine)
			{
				if (d < 0) continue;
				if (d == week)
				{
					calc += 50;
				}
				else if (d / 2 == week / 2)
				{
					calc -= 75;
				}
			}
			return calc;
		}
	}
}
