using System;

namespace DataSet
{
	/// <summary>
	/// 資源（食料・魔力・資材・資金）
	/// </summary>
	[Serializable]
	public class ResourceData : ICloneable
	{
		// 現在量
		public int now;
		// ターンごとの収入
		public int add;
		// 保管上限
		public int limit = HDDataSetDef.MINLIMIT;

		/// <summary>
		/// 上限に達している
		/// </summary>
		public bool isLimit
		{
			get { return now >= limit; }
		}

		/// <summary>
		/// 上限をこれ以上上げられない
		/// </summary>
		public bool isLimitMax
		{
			get { return limit >= HDDataSetDef.MAXLIMIT; }
		}

		public void SetLimitUp()
		{
			limit += HDDataSetDef.ADDLIMIT;
		}

		public void MaxLimit()
		{
			limit = HDDataSetDef.MAXLIMIT;
		}

		public void InitLimit()
		{
			limit = HDDataSetDef.MINLIMIT;
		}

		/// <summary>
		/// 収入を求める（都市 i の産出 BaseInfo.adds =（自軍拠点数 + 投資ランク）× 拠点一つの産出。保管上限で止まる）
		/// </summary>
		public void GetAdd(int rank, int cof, int i)
		{
			add = Math.Max(0, Math.Min(GameDatas.Instance.userData.forceData.domestic.city[i].adds, limit - now));
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
