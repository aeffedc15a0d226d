using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// ミッションのマスターデータ
	/// </summary>
	[Serializable]
	public class MissionDataSet
	{
		[Serializable]
		public class Reward
		{
			// 資源 0-3
			public int[] resource = new int[4];
			// 難易度ごとの特殊報酬 "id;n;id;n"
			public string[] special = new string[6];
		}

		public int id;
		// ミッションキー ("q001" ...)
		public string mission = string.Empty;
		public string name = string.Empty;
		public int category;
		// MissionConditions の id
		public int conditions;
		// 必要な行動値
		public int moved;
		// フィールドのシーン名
		public string mapdata = string.Empty;
		// 拠点データ名
		public string mapdataset = string.Empty;
		// 段階 (2 中盤 / 3 終盤 / 4 エピローグ / 他 序盤)
		public int difficulty;
		// 目標ターン
		public int goal;
		// 目標撃破数
		public int attacks;
		// -1 = advanceLimit を表示, 0 = 期限無し, 他 = 章
		public int limit;
		public string advanceLimit = string.Empty;
		// 撤退までのターン
		public int provision;
		public string winConditions = string.Empty;
		public string loseConditions = string.Empty;
		public string spConditions = string.Empty;
		public Reward reward = new Reward();
		public string image = string.Empty;
		public string comment = string.Empty;
	}
}
