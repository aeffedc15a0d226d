using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 戦術のマスターデータ
	/// </summary>
	[Serializable]
	public class TacticsDataSet
	{
		public string id = string.Empty;
		public int index;
		public string name = string.Empty;
		/// <summary>
		/// 発動コスト（100 で Lv.1）
		/// </summary>
		public int cost;
		public int power;
		/// <summary>
		/// 使用できるユニットレベル
		/// </summary>
		public int level;
		/// <summary>
		/// ';' は改行
		/// </summary>
		public string comment = string.Empty;
		public string icon = string.Empty;
		/// <summary>
		/// true でCGカットイン、false でユニット
		/// </summary>
		public bool type;
		public string image = string.Empty;
		public string voice = string.Empty;
		public string text = string.Empty;
		/// <summary>
		/// 画面効果 [0] 攻撃側 [1] 防御側
		/// </summary>
		public int[] display = new int[] { -1, -1 };
		public List<Effect> effect = new List<Effect>();

		public int GetLevel { get { return cost / 100; } }
	}

	/// <summary>
	/// 戦術の効果（スキル id・属性・範囲・威力）
	/// </summary>
	[Serializable]
	public class Effect
	{
		public string id = string.Empty;
		public string type = string.Empty;
		public string target = string.Empty;
		public int power;
	}

	/// <summary>
	/// ユニットが覚えている戦術
	/// </summary>
	[Serializable]
	public class TacticsData
	{
		public string id = string.Empty;

		public TacticsData()
		{
		}

		public TacticsData(string tid)
		{
			id = tid;
		}
	}
}
