/*
 * Holds the player and enemy unit lists. Every method here works only on the player list: it
 * re-links master rows by id, rebuilds base skills, copies current HP into battle HP, builds a
 * top-ten ranking table, and sums or applies healing for IHealControl. RestoreSkills skips units
 * with no master row, so it should run after UpdateSet has linked them.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 自軍・敵軍のユニット一覧
	/// </summary>
	[Serializable]
	public class UnitDataControl : IHealControl
	{
		public List<UnitData> player = new List<UnitData>();
		public List<UnitData> enemy = new List<UnitData>();

		/// <summary>
		/// マスターデータを付け直す
		/// </summary>
		public void UpdateSet()
		{
			List<UnitDataSet> master = GameDatas.Instance.userData.UnitDataSet;
			foreach (UnitData ud in player)
			{
				// Find returns the first row with this id. A unit with no match keeps whatever
				// unitDatas it already had.
				UnitDataSet ds = master.Find(a => a.id == ud.id);
				if (ds != null)
				{
					ud.unitDatas = ds;
				}
			}
		}

		/// <summary>
		/// 基本スキルを組み直す
		/// </summary>
		public void RestoreSkills()
		{
			foreach (UnitData ud in player)
			{
				if (ud.unitDatas != null)
				{
					ud.SetBaseSkill(ud.unitDatas, -1);
				}
			}
		}

		public void InitBattleHP()
		{
			foreach (UnitData ud in player)
			{
				ud.battleHP = ud.hp.now;
			}
		}

		/// <summary>
		/// 上位10件の [職種, 名前, 値] を並べる（足りない所は空）
		/// </summary>
		public List<string> UnitRankingSort(HDDataSetDef.ENUMUNITRANKING m)
		{
			// Any mode other than the two damage modes ranks by kill count.
			Func<UnitData, int> val = u => m == HDDataSetDef.ENUMUNITRANKING.攻撃ダメージ ? u.ranking.attack
				: m == HDDataSetDef.ENUMUNITRANKING.反撃ダメージ ? u.ranking.strike : u.ranking.kill;
			// Units with a zero or negative value are left out of the table entirely.
			List<UnitData> lst = player.FindAll(u => val(u) > 0);
			// Sorts in descending order; List.Sort is not stable, so the order of tied units is
			// not fixed.
			lst.Sort((a, b) => val(b) - val(a));
			List<string> ret = new List<string>();
			// The result always has 30 strings. For example, with two ranked units, six strings
			// are filled and the other 24 are empty.
			for (int i = 0; i < 10; i++)
			{
				if (i < lst.Count)
				{
					ret.Add(lst[i].job.ToString());
					ret.Add(lst[i].unique);
					ret.Add(val(lst[i]).ToString());
				}
				else
				{
					ret.Add(string.Empty);
					ret.Add(string.Empty);
					ret.Add(string.Empty);
				}
			}
			return ret;
		}

		public int GetHealthCost(float per)
		{
			int cost = 0;
			foreach (UnitData ud in player)
			{
				// The total is the sum of each player unit's own cost at the same rate.
				cost += ud.GetHealthCost(per);
			}
			return cost;
		}

		public void Heal(float per)
		{
			foreach (UnitData ud in player)
			{
				ud.Heal(per);
			}
		}
	}
}
