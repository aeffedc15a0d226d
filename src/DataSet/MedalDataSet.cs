/*
 * Master record for one medal, linked to an item by id and limited to units of a minimum rank.
 */
using System;

namespace DataSet
{
	/// <summary>
	/// 勲章
	/// </summary>
	[Serializable]
	public class MedalDataSet
	{
		public int index;
		// 対応するアイテムの id
		public string id = string.Empty;
		public string name = string.Empty;
		public string comment = string.Empty;
		public int price;
		// 必要なユニットランク
		public int limit;
		// 称号のコスト
		public int rank;
		public string symbol = string.Empty;
		public string image = string.Empty;
	}
}
