/*
 * Describes one research cell from the master data, while its current level and open flag are
 * stored in ForceData. SetInstance links a ForceData, and level, open, IsComp, GetPay, GetMedal
 * and GetUnit all read that data through index, so SetInstance must be called first.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 研究開発のマス（マスターデータ、進み具合は ForceData.labLevels / labOpens）
	/// </summary>
	[Serializable]
	public class ResearchMatrixSet
	{
		// ForceData.labLevels / labOpens の番号
		public int index;
		public int page;
		// ページ内の位置 0-24
		public int row;
		public int levelmax;
		// 支払う資源
		public int pay;
		// レベルごとの費用
		public int[] cost = new int[0];
		// 勲章番号 (-1 = 無し)
		public int[] medalions = new int[] { -1, -1, -1 };
		// 勲章ごと、レベルごとの必要数
		public int[][] points = new int[][] { new int[0], new int[0], new int[0] };
		// 研究開発室経験値
		public int exp;
		public string comment = string.Empty;
		// レベルごとのユニット番号 (-1 = 汎用画像)
		public int[] opendata = new int[0];
		public string[] openimage = new string[2];
		// ResearchMatrixFunctions の関数名
		public string function = string.Empty;

		[NonSerialized]
		private ForceData _force;

		/// <summary>
		/// Not serialized, so it must be set again after the master is read or a save is loaded.
		/// </summary>
		public void SetInstance(ForceData f)
		{
			_force = f;
		}

		public int level
		{
			get { return _force.labLevels[index]; }
			set { _force.labLevels[index] = value; }
		}

		public bool open
		{
			get { return _force.labOpens[index]; }
			set { _force.labOpens[index] = value; }
		}

		/// <summary>
		/// 全レベル完了
		/// </summary>
		public bool IsComp
		{
			get { return level >= levelmax; }
		}

		/// <summary>
		/// 完了していれば隣を開く
		/// </summary>
		public bool IsNextOpen
		{
			get { return IsComp; }
		}

		public int GetPay()
		{
			// level indexes cost directly, so a cell at levelmax needs a cost entry there;
			// otherwise check IsComp first.
			return cost[level];
		}

		public int GetMedal(int i)
		{
			// i selects one of the three medal slots, and level selects the count for the next
			// level.
			return points[i][level];
		}

		/// <summary>
		/// レベル n で手に入るユニット（無ければ null）
		/// </summary>
		public UnitData GetUnit(int n)
		{
			// A level past the table, or a -1 entry, has no unit.
			if (n >= opendata.Length || opendata[n] == -1)
			{
				return null;
			}
			return GameDatas.Instance.userData.UnitData.player.Find(a => a.index == opendata[n]);
		}

		public string GetFunction()
		{
			return function;
		}
	}
}
