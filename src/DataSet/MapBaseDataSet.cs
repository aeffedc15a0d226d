using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 地図上の拠点
	/// </summary>
	[Serializable]
	public class MapBaseDataSet
	{
		public int id;
		public string name = string.Empty;
		// 地形番号 (fieldMap.geographData の番号)
		public int geograph;
		[NonSerialized]
		public GeographDataSet geographDataSet;
		// 0 = 中立, 1 = 自軍, 他 = 敵勢力
		public int dominion;
		// 国土
		public bool head;
		// 施設 (strbaseinfo_n)
		public int admin;
		public int condition;
		public int wall;
		// 駐留する敵師団の index (-1 = 無し)
		public int[] corps = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
		// 資源 0-3
		public int[] material = new int[4];
		// つながっている拠点の id
		public int[] link = new int[0];
		// 最初に駐留する敵師団（SetMapBase が Divisions.enemy に作る）
		public List<DivisionSet> divisions = new List<DivisionSet>();

		/// <summary>
		/// 敵師団の定義：難易度 difficulty 以上で出る。units は UnitDataSet の id（6 枠まで）
		/// </summary>
		[Serializable]
		public class DivisionSet
		{
			public string name = string.Empty;
			public int difficulty;
			public string[] units = new string[0];
		}

		/// <summary>
		/// 敵に攻められている自軍拠点
		/// </summary>
		public bool IsDominionPlayerToEnamy()
		{
			return dominion == 1 && Array.Exists(corps, a => a != -1);
		}

		/// <summary>
		/// 拠点の壁（難易度の係数 DIFFICULTYCOEFF[難易度*6+4] を掛ける）
		/// </summary>
		public int GetWalls(userDataSet u)
		{
			return (int)(wall * HDDataSetDef.DIFFICULTYCOEFF[u.gameData.difficulty * 6 + 4]);
		}
	}
}
