/*
 * Keeps the player's ten live divisions, five saved lineups of ten divisions each, and the enemy
 * divisions, and moves data between them. Saving a lineup copies the live settings with their own
 * unit number array. Loading one empties every live division first, places only units still in the
 * base barracks, then restores the leader, reapplies tactics and refreshes each trick list from
 * its leader. Preset units are plain numbers into a unit list, which is why SwitchUnitTemp
 * rewrites them in every preset. Unit counts, upkeep and heal costs are summed over the live
 * divisions.
 */
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// 自軍（10師団）・敵軍の師団一覧
	/// </summary>
	[Serializable]
	public class DivisionDataControl : IHealControl
	{
		public const int PLAYERMAX = 10;
		public const int PLAYERSMAX = 5;

		public List<DivisionData> player = new List<DivisionData>();
		/// <summary>
		/// 編成プリセット：プリセット n の師団 i が [n * PLAYERMAX + i]（ユニットは divs の番号だけ）
		/// </summary>
		public List<DivisionData> players = new List<DivisionData>();
		public List<DivisionData> enemy = new List<DivisionData>();
		/// <summary>
		/// 選んでいる編成プリセット（0～4）
		/// </summary>
		public int selectPlayers;

		public DivisionDataControl()
		{
			for (int i = 0; i < PLAYERMAX; i++)
			{
				player.Add(new DivisionData { index = i });
			}
			for (int i = 0; i < PLAYERSMAX * PLAYERMAX; i++)
			{
				// Slot k belongs to preset k / 10 and division k % 10, so slot 23 is preset 2,
				// division 3.
				players.Add(new DivisionData { index = i % PLAYERMAX });
			}
		}

		/// <summary>
		/// 今の編成をプリセット n に書く
		/// </summary>
		public void SetPlayers(int n)
		{
			for (int i = 0; i < PLAYERMAX; i++)
			{
				DivisionData d = player[i];
				DivisionData t = new DivisionData();
				t.index = i;
				t.unique = d.unique;
				t.leader = d.leader;
				t.state = d.state;
				// Cloned so later edits to the live division's unit numbers don't change the saved
				// preset.
				t.divs = (int[])d.divs.Clone();
				t.tactics.id = d.tactics.id;
				t.tactics.name = d.tactics.name;
				t.tactics.index = d.tactics.index;
				t.tactics.user = d.tactics.user;
				t.tactics.timing = d.tactics.timing;
				t.tactics.permanency = d.tactics.permanency;
				players[n * PLAYERMAX + i] = t;
			}
		}

		/// <summary>
		/// プリセット n を今の編成にする（units は UnitData.player。基地の兵舎にいないユニットは入れない）
		/// </summary>
		public void GetPlayers(int n, List<UnitData> units)
		{
			// 全師団を空けてから置く（他の師団へ移るユニットがあるため）
			foreach (DivisionData d in player)
			{
				d.ClearTacticsData();
				for (int j = 0; j < DivisionData.UNITMAX; j++)
				{
					d.RemovePlayerUnit(j);
				}
			}
			for (int i = 0; i < PLAYERMAX; i++)
			{
				DivisionData d = player[i];
				DivisionData t = players[n * PLAYERMAX + i];
				d.unique = t.unique;
				d.state = t.state;
				for (int j = 0; j < DivisionData.UNITMAX; j++)
				{
					// t.divs[j] is used as an index into units; -1 marks an empty slot, and units
					// outside the base barracks are left out so the slot stays empty.
					if (t.divs[j] > -1 && units[t.divs[j]].barrack == (int)Conditions.UNIT_BARRACKS.BASE)
					{
						d.SetUnit(j, units[t.divs[j]]);
					}
				}
				d.leader = t.leader;
				// Runs after the saved leader is restored, so any leader adjustment starts from
				// the saved value.
				d.AutoLeaderSet();
				d.RestoreTactics(t.tactics);
			}
			// Must come after the leaders are set, since each division's trick list is read from
			// its leader unit.
			UpdateForceAll();
		}

		/// <summary>
		/// プリセットのユニット番号 a を b に差し替える
		/// </summary>
		public void SwitchUnitTemp(int a, int b)
		{
			foreach (DivisionData d in players)
			{
				for (int j = 0; j < DivisionData.UNITMAX; j++)
				{
					if (d.divs[j] == a)
					{
						d.divs[j] = b;
					}
				}
			}
		}

		/// <summary>
		/// 今の編成のユニット数
		/// </summary>
		public int GetPlayerFoece()
		{
			int cnt = 0;
			foreach (DivisionData d in player)
			{
				cnt += d.CheckUnit();
			}
			return cnt;
		}

		/// <summary>
		/// 編成の変更を師団に反映する（特技はリーダーのもの）
		/// </summary>
		public void UpdateForceAll()
		{
			foreach (DivisionData d in player)
			{
				d.trick = d.CheckUnit(d.leader) ? d.unit[d.leader].trick : new List<SkillData>();
			}
		}

		public bool IsStandby()
		{
			return player.Exists(d => d.IsStandby());
		}

		/// <summary>
		/// 師団 a と b を入れ替える
		/// </summary>
		public void ExchangeUnit(int a, int b)
		{
			DivisionData da = player[a];
			player[a] = player[b];
			player[b] = da;
			// Indices are rewritten to match the new positions before SetUnitDivision runs on both
			// divisions.
			player[a].index = a;
			player[b].index = b;
			player[a].SetUnitDivision();
			player[b].SetUnitDivision();
		}

		/// <summary>
		/// 拠点の部隊番号の敵師団
		/// </summary>
		public List<DivisionData> GetEnemys(int[] corps)
		{
			List<DivisionData> ret = new List<DivisionData>();
			foreach (int c in corps)
			{
				// Negative corps numbers and numbers with no matching enemy division are skipped,
				// so the result can be shorter than corps and keeps its order.
				DivisionData d = c < 0 ? null : enemy.Find(a => a.index == c);
				if (d != null) ret.Add(d);
			}
			return ret;
		}

		/// <summary>
		/// 復活待機の敵師団（地図の外 position -1 にいる）の数
		/// </summary>
		public int GetEnemyBackStandby()
		{
			return enemy.FindAll(d => d.position == -1).Count;
		}

		/// <summary>
		/// 自軍師団 n の資源ごとの維持費合計
		/// </summary>
		public int[] GeePlayerPaysTotal(int n)
		{
			int[] ret = new int[HDDataSetDef.ForceData_RESOURCE];
			DivisionData d = player[n];
			for (int i = 0; i < DivisionData.UNITMAX; i++)
			{
				// The unit's pay field picks which resource slot its Payment(0) is added to.
				if (d.CheckUnit(i)) ret[d.unit[i].pay] += d.unit[i].Payment(0);
			}
			return ret;
		}

		/// <summary>
		/// ユニットを所属師団から外す
		/// </summary>
		public void RemovePlayerUnit(UnitData ud)
		{
			foreach (DivisionData d in player)
			{
				// Every division is searched, not only the first one that holds the unit.
				int n = Array.IndexOf(d.unit, ud);
				if (n > -1)
				{
					d.RemovePlayerUnit(n);
					d.AutoLeaderSet();
				}
			}
		}

		/// <summary>
		/// 戦術スキルを付け直す
		/// </summary>
		public void RestoreSkills()
		{
			foreach (DivisionData d in player)
			{
				d.RestoreTactics(d.tactics);
			}
		}

		/// <summary>
		/// 敵師団の枠（マスター番号）から敵ユニットを作る。作った後の divs は units の番号
		/// </summary>
		public void CreateEnemyUnits(List<DivisionData> divs, List<UnitData> units)
		{
			List<UnitDataSet> master = GameDatas.Instance.userData.UnitDataSet;
			units.Clear();
			foreach (DivisionData d in divs)
			{
				d.dominions = 1;
				for (int i = 0; i < DivisionData.UNITMAX; i++)
				{
					// Negative or out-of-range master numbers leave the slot empty.
					if (d.divs[i] < 0 || d.divs[i] >= master.Count) continue;
					UnitData ud = new UnitData(master[d.divs[i]]);
					ud.isEnemy = true;
					// index equals the unit's position in units, which was cleared above, so
					// numbering starts at 0.
					ud.index = units.Count;
					ud.standby = 0;
					units.Add(ud);
					d.SetUnit(i, ud);
				}
				d.AutoLeaderSet();
			}
		}

		public int GetHealthCost(float per)
		{
			int cost = 0;
			foreach (DivisionData d in player)
			{
				cost += d.GetHealthCost(per);
			}
			return cost;
		}

		public void Heal(float per)
		{
			foreach (DivisionData d in player)
			{
				d.Heal(per);
			}
		}

		/// <summary>
		/// 戦力差％：自軍の残りHP率が両軍の残りHP率の和に占める割合（100 完勝、0 完敗、50 互角）
		/// </summary>
		public float GetDifference(DivisionData p, DivisionData e)
		{
			float pr = p.HPMAXALL > 0 ? (float)p.HPALL / p.HPMAXALL : 0f;
			float er = e.HPMAXALL > 0 ? (float)e.HPALL / e.HPMAXALL : 0f;
			if (er <= 0f)
			{
				// With the enemy at no HP the result is 100 if any player HP is left and 0
				// otherwise, which also avoids dividing by zero.
				return pr > 0f ? 100f : 0f;
			}
			// For example player 50/100 and enemy 25/100 give 0.5 * 100 / 0.75, about 66.7.
			return pr * 100f / (pr + er);
		}
	}
}
