using System;

namespace DataSet
{
	/// <summary>
	/// 内政（都市ごとの投資）
	/// </summary>
	[Serializable]
	public class BaseInfo : ICloneable
	{
		// 投資ランク
		public int rank;
		public int rankLimit;
		// 次のランクの費用
		public int next;
		// 支払う資源 (category 4 以上は二つ)
		public int[] type = new int[2];
		public int category;
		// 自軍の拠点数
		public int baseCount;
		// 拠点一つの産出
		public int baseCountValueCof;

		/// <summary>
		/// 投資による産出
		/// </summary>
		public int Production
		{
			get { return rank * baseCountValueCof; }
		}

		/// <summary>
		/// 拠点と投資による産出の合計
		/// </summary>
		public int adds
		{
			get { return baseCount * baseCountValueCof + Production; }
		}

		public object Clone()
		{
			var d = (BaseInfo)MemberwiseClone();
			d.type = (int[])type.Clone();
			return d;
		}
	}
}
