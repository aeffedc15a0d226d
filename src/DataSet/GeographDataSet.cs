using System;

namespace DataSet
{
	/// <summary>
	/// 地形
	/// </summary>
	[Serializable]
	public class GeographDataSet
	{
		public string name = string.Empty;
		public string[] image = new string[0];
		// 種族ごとの効果 (STRTRIBE と同じ並び)
		public int[] effect = new int[0];
	}
}
