/*
 * Models a division: six slots that may each hold a unit, plus a leader, tactics, a combat side
 * and per-battle state. Slot queries go through CheckUnit, which needs both a unit number in divs
 * and a unit object, and the alive and death counts build on it. The formation methods keep divs,
 * unit, each unit's division and location, the leader and the tactics user in step. The battle
 * methods reset counters, apply damage against the shared barrier, shift slots for surprise
 * attacks, pick targets and build display tags.
 */
using System;
using System.Collections.Generic;
using SkillConfig;

namespace DataSet
{
	/// <summary>
	/// 師団（6枠のユニット編成）
	/// </summary>
	[Serializable]
	public class DivisionData : IHealControl
	{
		/// <summary>
		/// Slots 0-2 form the front row and 3-5 the back row, as the targeting code below treats
		/// them.
		/// </summary>
		public const int UNITMAX = 6;

		public int index = -1;
		/// <summary>
		/// 敵師団一覧での番号
		/// </summary>
		public int listIndex = -1;
		public string unique = string.Empty;
		/// <summary>
		/// 所属勢力
		/// </summary>
		public int dominion;
		/// <summary>
		/// 戦闘での陣営（0 自軍側 / 1 敵軍側）
		/// </summary>
		public int dominions;
		public int leader = -1;
		/// <summary>
		/// 攻撃目標の指定
		/// </summary>
		public int target;
		/// <summary>
		/// 2 で特技を使う
		/// </summary>
		public int state;
		public int force;
		public int wall;
		public int barrier;
		public int progress;
		public int position;
		public int reinforcements;
		/// <summary>
		/// 枠ごとのユニット番号（-1 空き）
		/// </summary>
		public int[] divs = new int[] { -1, -1, -1, -1, -1, -1 };
		/// <summary>
		/// This array is kept parallel to divs, and a slot counts as filled only when both arrays
		/// hold an entry for it.
		/// </summary>
		public UnitData[] unit = new UnitData[UNITMAX];
		/// <summary>
		/// BackUpDivs fills this copy of divs. It is not serialized, so it does not survive saving.
		/// </summary>
		[NonSerialized]
		public int[] backUpDivs;
		/// <summary>
		/// 特技（リーダーのもの）
		/// </summary>
		public List<SkillData> trick = new List<SkillData>();
		public TacticalData tactics = new TacticalData();
		public EnemyDivision enemyDivision = new EnemyDivision();
		public DivisionDataBattle battle = new DivisionDataBattle();
		/// <summary>
		/// 援護時の知力補正
		/// </summary>
		public double WIS_T;

		#region Unit check
		/// <summary>
		/// 枠にユニットがいるか
		/// </summary>
		public bool CheckUnit(int i)
		{
			// Out-of-range indexes, including -1 for an unset leader, give false instead of
			// throwing.
			return i > -1 && i < UNITMAX && divs[i] > -1 && unit[i] != null;
		}

		/// <summary>
		/// ユニットのいる枠の数
		/// </summary>
		public int CheckUnit()
		{
			int cnt = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) cnt++;
			}
			return cnt;
		}

		public bool CheckAlive(int i)
		{
			// DEATH is read only after CheckUnit has confirmed that the unit exists.
			return CheckUnit(i) && !unit[i].DEATH;
		}

		/// <summary>
		/// 生存数
		/// </summary>
		public int CheckAlive()
		{
			int cnt = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) cnt++;
			}
			return cnt;
		}

		public bool CheckDeath(int i)
		{
			return CheckUnit(i) && unit[i].DEATH;
		}

		/// <summary>
		/// 死亡数
		/// </summary>
		public int CheckDeath()
		{
			int cnt = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckDeath(i)) cnt++;
			}
			return cnt;
		}

		public bool CheckAllDeath()
		{
			// An empty division also counts as all dead.
			return CheckAlive() == 0;
		}

		/// <summary>
		/// 位置 loc にいるユニットの枠（いなければ -1）
		/// </summary>
		public int GetDivsIndex(int loc)
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				// The search is by location, which equals the slot index once SetUnit,
				// SetUnitDivision or ShiftDivs has run.
				if (CheckUnit(i) && unit[i].location == loc) return i;
			}
			return -1;
		}

		/// <summary>
		/// 所属ユニットの待機値（最大のもの）
		/// </summary>
		public int GetStandby()
		{
			// The result starts at 0, so an empty division reports 0 and negative standby values
			// never show.
			int ret = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) ret = Math.Max(ret, unit[i].standby);
			}
			return ret;
		}

		public bool GetStandby(int n)
		{
			return GetStandby() == n;
		}

		public bool IsStandby()
		{
			return GetStandby() > 0;
		}

		public int HPALL
		{
			get
			{
				int hp = 0;
				for (int i = 0; i < UNITMAX; i++)
				{
					if (CheckUnit(i)) hp += unit[i].hp.now;
				}
				return hp;
			}
		}

		public int HPMAXALL
		{
			get
			{
				int hp = 0;
				for (int i = 0; i < UNITMAX; i++)
				{
					if (CheckUnit(i)) hp += unit[i].hp.max;
				}
				return hp;
			}
		}

		/// <summary>
		/// 挑発行為（P010）を持つ生存ユニット数
		/// </summary>
		public int TotalP010
		{
			get
			{
				int cnt = 0;
				for (int i = 0; i < UNITMAX; i++)
				{
					if (CheckAlive(i)) cnt += unit[i].battle.CalcP010;
				}
				return cnt;
			}
		}

		/// <summary>
		/// 合計 [pow, def, spd, wis, 最大HP, 現在HP]
		/// </summary>
		public List<int> GetStatusAll()
		{
			// Each unit's GetStatus list is added element by element into six sums, so index 4
			// sums max HP.
			List<int> ret = HDDataSetDef.SetInitialize<int>(6, 0);
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				List<int> st = unit[i].GetStatus();
				for (int j = 0; j < ret.Count; j++) ret[j] += st[j];
			}
			return ret;
		}

		/// <summary>
		/// [知力合計, HP合計, 最大HP合計]
		/// </summary>
		public List<float> GetDivsWisHPTotalHPMax()
		{
			List<float> ret = HDDataSetDef.SetInitialize<float>(3, 0f);
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				ret[0] += unit[i].WIS;
				ret[1] += unit[i].hp.now;
				ret[2] += unit[i].hp.max;
			}
			return ret;
		}

		public string GetLeaderImage()
		{
			// The result is the same face image that TagMake sends, or empty when no leader is
			// set.
			return CheckUnit(leader) ? unit[leader].image1[4] : string.Empty;
		}

		public SkillData GetTrick()
		{
			return trick.Count > 0 ? trick[0] : null;
		}
		#endregion

		#region Heal
		public int GetHealthCost(float per)
		{
			int cost = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				// Costs and heals cover every filled slot, dead units included.
				if (CheckUnit(i)) cost += unit[i].GetHealthCost(per);
			}
			return cost;
		}

		public void Heal(float per)
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].Heal(per);
			}
		}
		#endregion

		#region Formation
		/// <summary>
		/// 枠 n にユニットを置く
		/// </summary>
		public void SetUnit(int n, UnitData ud)
		{
			// This writes both slot arrays and the unit's back references, but it does not remove
			// the unit from its old place; callers clear that first.
			unit[n] = ud;
			divs[n] = ud.index;
			ud.division = index;
			ud.location = n;
		}

		/// <summary>
		/// 編成画面から枠 n にユニットを置く（他師団からは抜き、同じ師団なら入れ替え）
		/// </summary>
		public void SetUnitPlayerEx(int n, UnitData ud)
		{
			// A unit already in this division is swapped into slot n instead of being copied, so
			// it never sits in two slots.
			int cur = Array.IndexOf(unit, ud);
			if (cur > -1)
			{
				ExchangeUnit(cur, n);
				return;
			}
			if (ud.division > -1)
			{
				// A unit from another division is first taken out of that division.
				GameDatas.Instance.userData.Divisions.RemovePlayerUnit(ud);
			}
			// Whatever was in slot n is removed, which also drops the tactics if that unit was
			// their user.
			RemovePlayerUnit(n);
			SetUnit(n, ud);
			// The first unit placed into a leaderless division becomes its leader.
			if (leader == -1)
			{
				leader = n;
			}
		}

		/// <summary>
		/// 枠 a と b を入れ替える（リーダー・戦術の使用者はユニットに付いて動く）
		/// </summary>
		public void ExchangeUnit(int a, int b)
		{
			UnitData u = unit[a];
			unit[a] = unit[b];
			unit[b] = u;
			int d = divs[a];
			divs[a] = divs[b];
			divs[b] = d;
			if (unit[a] != null) unit[a].location = a;
			if (unit[b] != null) unit[b].location = b;
			// The leader and the tactics user follow their units: a leader that sat in a now
			// points at b.
			if (leader == a) leader = b;
			else if (leader == b) leader = a;
			if (tactics.user == a) tactics.user = b;
			else if (tactics.user == b) tactics.user = a;
		}

		/// <summary>
		/// 枠 n のユニットを外す（戦術の使用者なら戦術とそのスキルも外す）
		/// </summary>
		public void RemovePlayerUnit(int n)
		{
			// The tactics are cleared while the unit is still present, because ClearTacticsData2
			// needs unit[user] to remove the skills.
			if (tactics.user == n)
			{
				ClearTacticsData();
			}
			if (unit[n] != null)
			{
				unit[n].division = -1;
				unit[n].location = -1;
			}
			unit[n] = null;
			divs[n] = -1;
			if (leader == n)
			{
				leader = -1;
			}
		}

		/// <summary>
		/// 師団内のユニット番号 idx を idx2 に差し替える
		/// </summary>
		public void SwitchUnit(int idx, int idx2)
		{
			// idx is a unit number looked up in divs, and a number that is not present does
			// nothing.
			int n = Array.IndexOf(divs, idx);
			if (n < 0)
			{
				return;
			}
			UnitData ud2 = GameDatas.Instance.userData.UnitData.player[idx2];
			RemovePlayerUnit(n);
			SetUnit(n, ud2);
			if (leader == -1)
			{
				leader = n;
			}
		}

		public void SetLeader(int n)
		{
			if (CheckUnit(n))
			{
				leader = n;
			}
		}

		/// <summary>
		/// 先頭のユニットをリーダーにする（いなければ -1）
		/// </summary>
		public void AutoLeaderSet()
		{
			// A valid leader is kept; otherwise the lowest filled slot takes over, or -1 if the
			// division is empty.
			if (CheckUnit(leader))
			{
				return;
			}
			leader = -1;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i))
				{
					leader = i;
					break;
				}
			}
		}
		#endregion

		#region Tactics
		/// <summary>
		/// 戦術を設定し、使用者に戦術スキルを付ける
		/// </summary>
		/// <summary>
		/// 保存された作戦 t を、その使い手がいればかけ直す
		/// </summary>
		public void RestoreTactics(TacticalData t)
		{
			// The tactics are restored only when their index is above NONINDEX and the user slot
			// still holds a unit.
			if (t.index > HDDataSetDef.NONINDEX && CheckUnit(t.user))
			{
				SetTacticsData(t.user, t.index, (HDDataSetDef.ENUMTACTICSDATASETTIMING)t.timing, t.permanency, this);
			}
		}

		public void SetTacticsData(int user, int idx, HDDataSetDef.ENUMTACTICSDATASETTIMING timing, bool permanency, DivisionData divTo)
		{
			// The old tactics and their skills are removed first, so tactics never stack.
			ClearTacticsData();
			TacticsDataSet tds = GameDatas.Instance.userData.tacticsDatas[idx];
			tactics.id = tds.id;
			tactics.name = tds.name;
			tactics.index = idx;
			tactics.user = user;
			tactics.timing = (int)timing;
			tactics.permanency = permanency;
			// The tactics record stays set even when the user slot is empty; only the skills are
			// skipped.
			if (!CheckUnit(user))
			{
				return;
			}
			// The timing is converted by member name, so SkillTiming needs a member with the same
			// name; otherwise Enum.Parse throws.
			SkillBase.SkillTiming tm = (SkillBase.SkillTiming)Enum.Parse(typeof(SkillBase.SkillTiming), timing.ToString());
			foreach (Effect ef in tds.effect)
			{
				// Each effect adds a skill to the user with the effect's power. Timing, target and
				// type are copied only when the add returns a skill.
				SkillBase sb = unit[user].skills.AddSkillsId(ef.id, ef.power, unit[user].location, dominions);
				if (sb != null)
				{
					sb.timing = tm;
					sb.target = ef.target;
					sb.attribute = ef.type;
				}
			}
		}

		/// <summary>
		/// 戦術を外し、使用者から戦術スキルを消す
		/// </summary>
		public void ClearTacticsData()
		{
			// The skills are removed before Init clears the index, because the removal looks up
			// the effects by that index.
			ClearTacticsData2();
			tactics.Init();
		}

		/// <summary>
		/// 使用者から戦術スキルを消す
		/// </summary>
		public void ClearTacticsData2()
		{
			if (tactics.index < 0 || !CheckUnit(tactics.user))
			{
				return;
			}
			TacticsDataSet tds = GameDatas.Instance.userData.tacticsDatas[tactics.index];
			foreach (Effect ef in tds.effect)
			{
				unit[tactics.user].skills.skills.Del(ef.id);
			}
		}

		/// <summary>
		/// 戦術による能力補正 [pow, def, spd, wis]（1.0 で等倍）
		/// </summary>
		public List<double> GetTacricsCorrection()
		{
			List<double> ret = new List<double>();
			foreach (int st in battle.tacticsStatus)
			{
				// Percentages become factors, so 120 becomes 1.2.
				ret.Add(st / 100.0);
			}
			return ret;
		}
		#endregion

		#region Skill
		/// <summary>
		/// 生存ユニットの指定名スキルの発動数
		/// </summary>
		public int GetActiveSkills(params string[] names)
		{
			int cnt = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckAlive(i)) continue;
				foreach (string nm in names)
				{
					// Every listed name is counted for every living unit, so a unit that has two
					// of the names counts twice.
					cnt += unit[i].skills.skills.GetSkillNameActiveCount(nm);
				}
			}
			return cnt;
		}

		int GetSkillIdActiveCount(string id)
		{
			int cnt = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) cnt += unit[i].skills.skills.GetSkillIdActiveCount(id);
			}
			return cnt;
		}

		/// <summary>
		/// 地形効果無効
		/// </summary>
		public bool CheckJ019()
		{
			return GetSkillIdActiveCount("J019") > 0;
		}

		/// <summary>
		/// 闘技場（被乗算無効）
		/// </summary>
		public bool CheckJ020()
		{
			return GetSkillIdActiveCount("J020") > 0;
		}

		/// <summary>
		/// 生存ユニットの発動中 H001 の威力合計
		/// </summary>
		public int GetH001()
		{
			int pow = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckAlive(i)) continue;
				foreach (SkillBase sb in unit[i].skills.skills.GetSkillId("H001"))
				{
					// Only H001 instances that are currently active add their power.
					if (sb.execActive) pow += sb.power;
				}
			}
			return pow;
		}

		public void GetCountPassive(List<string> ids, ref List<int> counts)
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) unit[i].skills.skills.GetCountPassive(ids, ref counts);
			}
		}

		/// <summary>
		/// 各枠の状態異常２を消す（消えた枠が true）
		/// </summary>
		public List<bool> DelAilment2All()
		{
			List<bool> ret = HDDataSetDef.SetInitialize<bool>(UNITMAX, false);
			for (int i = 0; i < UNITMAX; i++)
			{
				// Dead units are included, and each slot's flag is whatever DelAilment2 reports
				// for it.
				if (CheckUnit(i)) ret[i] = unit[i].skills.skills.DelAilment2();
			}
			return ret;
		}

		public void SetExecActiveAll()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].skills.skills.SetExecActiveAll();
			}
		}

		/// <summary>
		/// 虚状態：各ユニットの基本スキルのうち先頭 power 個を発動させない
		/// </summary>
		public void LockExecActiveBase(int power)
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				List<SkillData> sbase = unit[i].unitDatas.skillBase;
				// The loop stops at the shorter of power and the base list, so power 5 with three
				// base skills locks all three.
				for (int j = 0; j < power && j < sbase.Count; j++)
				{
					foreach (SkillBase sb in unit[i].skills.skills.GetSkillId(sbase[j].id))
					{
						// Every instance with a matching id is switched off, not just one.
						sb.execActive = false;
					}
				}
			}
		}

		/// <summary>
		/// 常時（オール）スキル
		/// </summary>
		public void AllTimingSkillExecCalc(DivisionData divTo)
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) unit[i].skills.skills.AllTimingSkillExecCalc(this, divTo, unit[i]);
			}
		}

		/// <summary>
		/// 計算時スキル
		/// </summary>
		public void AllBattleCalcTimingSkillExecCalc()
		{
			// 計算時スキルは足し込むので、毎回 0 から（計算時の特技もこの後で足す）
			battle.CalcG001 = battle.CalcG002 = battle.CalcG003 = battle.CalcG004 = battle.CalcG005 = 0;
			// Per-unit counters are cleared for every filled slot, dead units included, and then
			// only living units add theirs again.
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].battle.ClearCalcTiming();
			}
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) unit[i].skills.skills.BattleCalcTimingSkillExecCalc(this, null, unit[i]);
			}
		}

		/// <summary>
		/// 報酬スキル
		/// </summary>
		public List<string> SkillBattlePay()
		{
			List<string> ret = new List<string>();
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckAlive(i)) ret.AddRange(unit[i].skills.skills.BattlePaySkillExecCalc(this, null, unit[i]));
			}
			return ret;
		}

		/// <summary>
		/// 資源工面（R005）の合計（最大75％）
		/// </summary>
		public void SkillR005ExecCalc()
		{
			battle.CalcR005 = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				// Each unit's own value is reset before its R005 skills run, so the division total
				// adds fresh values only.
				unit[i].battle.CalcR005 = 0;
				unit[i].skills.skills.BattleSkillExecCalc("R005", this, null, unit[i], null);
				battle.CalcR005 += unit[i].battle.CalcR005;
			}
			// For example, units giving 40 and 50 sum to 90, which is capped at 75.
			battle.CalcR005 = Math.Min(75, battle.CalcR005);
		}

		/// <summary>
		/// 城壁崩し・城壁構築・バリアー・戦意高揚（D001～D004）を反映
		/// </summary>
		public void ExecSkillD()
		{
			// The wall rises by D002 and falls by D001, so 20 built and 30 broken lower it by 10.
			wall += battle.CalcD002 - battle.CalcD001;
			barrier += battle.CalcD003;
			force += battle.CalcD004;
		}

		/// <summary>
		/// 奇襲（Q001 − Q002）÷10 の隊列ずらし
		/// </summary>
		public int ExecSkillQ()
		{
			// A negative difference becomes 0 before the integer division: Q001 35 and Q002 10
			// give 25 / 10 = 2 slots.
			return Math.Max(0, battle.CalcQ001 - battle.CalcQ002) / 10;
		}
		#endregion

		#region Standby
		/// <summary>
		/// 戦闘に出た師団のユニットを待機中（1）にする
		/// </summary>
		public void SetStandby()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				// Every filled slot, dead or alive, is set to 1.
				if (CheckUnit(i)) unit[i].standby = 1;
			}
		}
		#endregion

		#region Battle
		public void CreateBattle()
		{
			// All per-battle data is replaced with a fresh object.
			battle = new DivisionDataBattle();
		}

		public void InitDividsionField()
		{
			force = 0;
			barrier = 0;
		}

		/// <summary>
		/// 所属と位置をユニットに書く
		/// </summary>
		public void SetUnitDivision()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				unit[i].division = index;
				unit[i].location = i;
			}
		}

		public void BackUpDivs()
		{
			// Clone copies the array, so later shifts of divs leave the backup as it was.
			backUpDivs = (int[])divs.Clone();
		}

		public void SetBattleHPAll()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].battleHP = unit[i].hp.now;
			}
		}

		public void BTL_BackUpHPNowAll()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].battle.HP = unit[i].hp.now;
			}
		}

		public void HP1All()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].hp.now = 1;
			}
		}

		/// <summary>
		/// 位置 loc のユニットに dmg を与える。バリアが先に受け、受けた量を返す
		/// </summary>
		public int SubHP(int loc, int dmg)
		{
			// The unit is found by its location, not by slot index, and an empty location absorbs
			// nothing.
			int n = GetDivsIndex(loc);
			if (n < 0)
			{
				return 0;
			}
			int absorb = 0;
			// Only positive damage draws on the barrier; zero or negative damage skips it and is
			// subtracted from HP as it is.
			if (dmg > 0)
			{
				absorb = Math.Min(barrier, dmg);
				barrier -= absorb;
			}
			// For example, barrier 30 and damage 50 absorb 30, HP drops by 20 and not below 0, and
			// the method returns 30.
			unit[n].hp.now = Math.Max(0, unit[n].hp.now - (dmg - absorb));
			return absorb;
		}

		/// <summary>
		/// 位置 loc のユニットに dmg を与える（HPは1残る）
		/// </summary>
		public void Sub1HP(int loc, int dmg)
		{
			int n = GetDivsIndex(loc);
			if (n < 0)
			{
				return;
			}
			// Positive damage leaves at least 1 HP, while zero or negative damage is subtracted
			// without that floor.
			unit[n].hp.now = dmg > 0 ? Math.Max(1, unit[n].hp.now - dmg) : unit[n].hp.now - dmg;
		}

		public void UnitBattleInitAll()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].battle.Init();
			}
		}

		public void BattleDamagesInit()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (CheckUnit(i)) unit[i].battle.BattleDamages = 0;
			}
		}

		public void BTL_InitCalcL1M1N1()
		{
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				unit[i].battle.CalcL1 = 0;
				unit[i].battle.CalcM1 = 0;
				unit[i].battle.CalcN1 = 0;
				// オールスキルが足し直し、Status2ExecCalc が 100 を足して％にするので毎回 0 から
				unit[i].battle.CalcM050 = unit[i].battle.CalcM051 = unit[i].battle.CalcM052 = 0;
				UnitDataBattle b = unit[i].battle;
				b.CalcL031 = b.CalcL032 = b.CalcL033 = b.CalcL034 = 0;
				b.CalcM031 = b.CalcM032 = b.CalcM033 = b.CalcM034 = 0;
				b.CalcN031 = b.CalcN032 = b.CalcN033 = b.CalcN034 = 0;
				b.CalcM060 = b.CalcM061 = 0;
			}
		}

		/// <summary>
		/// C・E（対術・増幅）の初期化
		/// </summary>
		public void BTL_InitCalcCE()
		{
			battle.CalcE004 = 0;
			for (int i = 0; i < UNITMAX; i++)
			{
				if (!CheckUnit(i)) continue;
				UnitDataBattle b = unit[i].battle;
				b.CalcC001 = b.CalcE001 = b.CalcE002 = b.CalcE003 = b.CalcE004 = b.CalcE005 = b.CalcE006 = 0;
				b.CalcC001_2 = b.CalcE001_2 = b.CalcE003_2 = b.CalcE004_2 = b.CalcE005_2 = 0;
			}
		}

		/// <summary>
		/// 特技の援護：特技を使う（state 2）他の自軍師団を援護に付ける
		/// </summary>
		public void BTL_TrickInit()
		{
			// The support record is reset on every call, and only divisions on side 0 gather
			// support; the others keep it empty.
			battle.trick = new TrickData();
			if (dominions != 0)
			{
				return;
			}
			foreach (DivisionData d in GameDatas.Instance.userData.Divisions.player)
			{
				// Support comes only from other player divisions in state 2 that have a trick
				// whose skill id is found in the skill list.
				if (d == null || d == this || d.state != 2 || d.GetTrick() == null) continue;
				SkillData sd = d.GetTrick();
				SkillBase sb = GameDatas.Instance.userData.skillList.getClassFindId(sd.id);
				if (sb == null) continue;
				battle.trick.assist.Add(d);
				// The skill is added with slot -1 and this division's side.
				battle.trick.skills.AddSkill(sb, sd.power, -1, dominions);
			}
		}

		/// <summary>
		/// 援護の特技スキルを timing で発動（trickDiv は援護の番号）
		/// </summary>
		public List<string> BTL_TrickSkillExecCalc(DivisionData divTo, SkillBase.SkillTiming timing)
		{
			List<SkillBase> sblst;
			return battle.trick.skills.TrickSkillExecCalc(timing, this, divTo, out sblst);
		}

		/// <summary>
		/// 援護師団としての特技 id の威力：(威力 + WIS_T) × n（持っていなければ 0）
		/// </summary>
		public int BTL_CalcTrickSkillPower(string id, int n)
		{
			SkillData sd = trick.Find(a => a.id == id);
			// For example, power 5, WIS_T 3.7 (truncated to 3) and n 2 give (5 + 3) × 2 = 16.
			return sd == null ? 0 : (sd.power + (int)WIS_T) * n;
		}

		/// <summary>
		/// 撃破金運Ｒ（T039）：特技の威力をレアリティ（1～14）として、その枠に1つ
		/// </summary>
		public List<int> BTL_CalcTrickSkillT039()
		{
			List<int> ret = HDDataSetDef.SetInitialize<int>(HDDataSetDef.ITEMRARECOUNT, 0);
			SkillData sd = trick.Find(a => a.id == "T039");
			if (sd != null && sd.power > 0)
			{
				// A power above the rarity count is capped to the last slot; power 3 adds one at
				// index 2.
				ret[Math.Min(sd.power, HDDataSetDef.ITEMRARECOUNT) - 1]++;
			}
			return ret;
		}

		/// <summary>
		/// 奇襲の隊列ずらし：枠 i のユニットを枠 (i + n) % 6 へ（リーダー・戦術の使用者、ユニットのスキルの対象番号も付いて動く）。
		/// 戦闘の後は 6 - n ずらして戻す（backUpDivs の隊列になる）
		/// </summary>
		public void ShiftDivs(int n)
		{
			// n is first reduced modulo 6, so 7 shifts by 1, while 0, 6 or a negative remainder do
			// nothing.
			n %= UNITMAX;
			if (n <= 0)
			{
				return;
			}
			// The copies are read while the originals are written, so no slot is overwritten
			// before it has moved.
			UnitData[] u = (UnitData[])unit.Clone();
			int[] d = (int[])divs.Clone();
			for (int i = 0; i < UNITMAX; i++)
			{
				int j = (i + n) % UNITMAX;
				unit[j] = u[i];
				divs[j] = d[i];
				if (unit[j] == null) continue;
				// Only skills aimed at the unit's old slot are retargeted. location still holds
				// that old slot at this point, so this must run before location is updated.
				foreach (SkillBase sb in unit[j].skills.skills.skill) if (sb.index == unit[j].location) sb.index = j;
				unit[j].location = j;
			}
			// For example, leader 4 with n 3 moves to (4 + 3) % 6 = 1.
			if (leader > -1) leader = (leader + n) % UNITMAX;
			if (tactics.user > -1) tactics.user = (tactics.user + n) % UNITMAX;
		}

		/// <summary>
		/// 戦場のユニット6枠の make タグ（target は狙われている枠、shift は奇襲のずれ）
		/// </summary>
		public List<string> TagMake(int target, int shift)
		{
			List<string> ret = new List<string>();
			for (int i = 0; i < UNITMAX; i++)
			{
				BattleSystem.MakeCode m = new BattleSystem.MakeCode();
				m.powered = dominions;
				m.unit = i;
				// Empty slots still get a tag, with every string set to the none marker, so six
				// tags always come back.
				m.file = m.rank = m.image = m.name = HDDataSetDef.STRTAGNONE;
				m.surprise = shift;
				if (CheckUnit(i))
				{
					UnitData u = unit[i];
					m.file = u.image1[0];
					// The modulo keeps the rank inside the image table.
					m.rank = ExValue.rankBackImage[u.rank % ExValue.rankBackImage.Length];
					m.image = u.image1[4];
					m.name = u.unique;
					m.status = new List<int> { u.hp.now, u.POW, u.DEF, u.SPD, u.WIS };
					m.job = u.job;
					m.divine = u.divine.ConvertAll(a => a.ToString());
					m.leader = i == leader;
					m.target = i == target;
				}
				ret.Add(m.Encode());
			}
			return ret;
		}

		/// <summary>
		/// 遭遇時のリーダーのセリフ [名前, 攻撃セリフ]。num に喋る枠（陣営×6＋枠、いなければ -1）を足す
		/// </summary>
		public List<string> GetEncountScript(ref List<int> num)
		{
			// A dead or missing leader gives two empty strings and still adds -1 to num.
			if (!CheckAlive(leader))
			{
				num.Add(-1);
				return new List<string> { string.Empty, string.Empty };
			}
			UnitData u = unit[leader];
			// The speaker number for side 1, slot 2 is 1 × 6 + 2 = 8.
			num.Add(dominions * UNITMAX + leader);
			// One of three attack lines is picked at random and offset by language through iMode:
			// random value plus 3 × language number.
			return new List<string> { u.unique, u.unitDatas.attack[CoreSystem.TextResource.iMode(UnityEngine.Random.Range(0, 3), 3)] };
		}
		#endregion

		#region Target
		/// <summary>
		/// 狙われる枠：枠 target が生きていればそこ、でなければ前から最初の生存枠（いなければ -1）
		/// </summary>
		public int GetTarget(int target)
		{
			if (CheckAlive(target))
			{
				return target;
			}
			for (int i = 0; i < UNITMAX; i++)
			{
				// The search runs front to back, so a front-row unit is picked before any back-row
				// unit.
				if (CheckAlive(i)) return i;
			}
			return -1;
		}

		/// <summary>
		/// 通常攻撃の対象（位置 loc のユニットが divTo を攻撃）。主目標の枠を返す（いなければ -1）。
		/// 前列(0-2)が残っていれば後列(3-5)は側面・遠隔（昼）・次元斬撃でしか狙えない。
		/// 貫通は前後、扇形は同じ列、十字は両方、全域・軍団は全員（無効スキルで消える、軍団は消えない）。
		/// 使った攻撃スキルを CheckAttackSkill に記録する
		/// </summary>
		public int SetSelectTarget(int loc, DivisionData divTo, int lockTarget, out DivisionData divOut, out List<UnitData> units)
		{
			divOut = divTo;
			units = new List<UnitData>();
			// The attacker is found by location, and loc is expected to belong to a unit of this
			// division.
			UnitData ud = unit[GetDivsIndex(loc)];
			SkillsControl sc = ud.skills.skills;
			// A locked target that is still alive wins; otherwise this division's target setting
			// goes through GetTarget.
			int t = divTo.CheckAlive(lockTarget) ? lockTarget : divTo.GetTarget(target);
			if (t == -1)
			{
				return -1;
			}
			bool side = sc.GetSkillNameActiveCount("側面攻撃") > 0 && divTo.GetActiveSkills("側面無効") == 0;
			bool range = sc.GetSkillNameActiveCount("遠隔攻撃") > 0 && divTo.GetActiveSkills("遠隔無効") == 0;
			bool dim = sc.GetSkillNameActiveCount("次元斬撃") > 0;
			// front is the first living slot, so a value below 3 means the front row still has
			// someone.
			int front = divTo.GetTarget(-1);
			// For example, aiming at slot 4 while slot 1 lives, with no flank, dimension or
			// daytime range attack, redirects to slot 1 if it is alive, otherwise to front.
			if (t >= 3 && front < 3 && !(side || dim || (range && GameDatas.Instance.userData.gameData.Day)))
			{
				t = divTo.CheckAlive(t - 3) ? t - 3 : front;
			}
			bool corps = sc.GetSkillNameActiveCount("軍団攻撃") > 0;
			// Area immunity on the defender turns off all-area, cross, pierce and fan attacks, but
			// corps attacks ignore it.
			bool area = divTo.GetActiveSkills("範囲無効") == 0;
			bool all = area && sc.GetSkillNameActiveCount("全域攻撃") > 0 && divTo.GetActiveSkills("全域無効") == 0;
			bool crossArea = area && divTo.GetActiveSkills("十字無効") == 0;
			// A cross attack brings both pierce and fan, and the defender can still block each of
			// them separately.
			bool cross = crossArea && sc.GetSkillNameActiveCount("十字攻撃") > 0;
			bool pierce = crossArea && divTo.GetActiveSkills("貫通無効") == 0
				&& (cross || sc.GetSkillNameActiveCount("貫通攻撃") > 0);
			bool fan = crossArea && divTo.GetActiveSkills("扇形無効") == 0
				&& (cross || sc.GetSkillNameActiveCount("扇形攻撃") > 0);
			// The flags are written into the attacker's own array in place, and index 5 marks
			// pierce and fan together.
			bool[] flg = ud.battle.CheckAttackSkill;
			flg[0] = side;
			flg[1] = range;
			flg[2] = dim;
			flg[3] = pierce && !fan;
			flg[4] = fan && !pierce;
			flg[5] = pierce && fan;
			flg[6] = all && !corps;
			flg[7] = corps;
			units.Add(divTo.unit[t]);
			for (int i = 0; i < UNITMAX; i++)
			{
				if (i == t || !divTo.CheckAlive(i)) continue;
				// Pierce adds the slot (t + 3) % 6 in the other row, and fan adds the rest of the
				// same row. Only living units join, after the main target.
				if (corps || all || (pierce && i == (t + 3) % UNITMAX) || (fan && i / 3 == t / 3)) units.Add(divTo.unit[i]);
			}
			return t;
		}

		/// <summary>
		/// 戦術・スキルの対象（STREFFECTTARGET：単体, 前列, 後列, 全体, 自軍全体）。
		/// 自軍全体は自師団、他は other から選ぶ。単体・全体は狙われている枠 lockTarget が先頭
		/// （死んでいれば自軍は idx の枠、相手は自師団の target 指定から選び直す）
		/// </summary>
		public void SetSelectTarget(DivisionData other, string target, int idx, int lockTarget, out DivisionData divOut, out List<UnitData> units, SkillBase.SkillTiming timing)
		{
			// STREFFECTTARGET[4] picks this division; every other target picks other.
			bool own = target == HDDataSetDef.STREFFECTTARGET[4];
			divOut = own ? this : other;
			units = new List<UnitData>();
			if (target == HDDataSetDef.STREFFECTTARGET[1] || target == HDDataSetDef.STREFFECTTARGET[2])
			{
				// The front row uses slots 0-2 and the back row 3-5. Only living units are added,
				// so the list may be empty.
				int from = target == HDDataSetDef.STREFFECTTARGET[1] ? 0 : 3;
				for (int i = from; i < from + 3; i++)
				{
					if (divOut.CheckAlive(i)) units.Add(divOut.unit[i]);
				}
				return;
			}
			// The fallback slot is idx on the own side, and this division's target setting against
			// the other side.
			int t = divOut.CheckAlive(lockTarget) ? lockTarget : divOut.GetTarget(own ? idx : this.target);
			if (t == -1)
			{
				return;
			}
			units.Add(divOut.unit[t]);
			// Single targets stop here, while whole-side targets add all other living units after
			// the first.
			if (!own && target != HDDataSetDef.STREFFECTTARGET[3])
			{
				return;
			}
			for (int i = 0; i < UNITMAX; i++)
			{
				if (i != t && divOut.CheckAlive(i)) units.Add(divOut.unit[i]);
			}
		}
		#endregion

		[Serializable]
		public class EnemyDivision
		{
			public string bg = string.Empty;
			public string bgm = string.Empty;
			public int dominion;
			public int ai;
			public int progress;
		}
	}

	/// <summary>
	/// 師団に設定した戦術
	/// </summary>
	[Serializable]
	public class TacticalData
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public int index = -1;
		public int user = -1;
		public int timing;
		public bool permanency;

		public void Init()
		{
			// Index, id, name and user are cleared, while timing and permanency keep their values.
			index = -1;
			ReetUnitTacticalData();
		}

		/// <summary>
		/// 使用者の割り当てを外す（戦術も未設定になる）
		/// </summary>
		public void ReetUnitTacticalData()
		{
			id = string.Empty;
			name = string.Empty;
			user = -1;
		}
	}

	/// <summary>
	/// 特技の援護
	/// </summary>
	[Serializable]
	public class TrickData
	{
		public List<DivisionData> assist = new List<DivisionData>();
		public SkillsControl skills = new SkillsControl();

		/// <summary>
		/// 援護師団ごとの能力（生存ユニットの平均 攻撃・現在HP・知力）を div.battle.trickAbility に、
		/// 知力補正 WIS_T（平均知力÷10）を援護師団に書く
		/// </summary>
		public void SetAbility(DivisionData div)
		{
			// The list is replaced on each call, with one entry per support division in assist
			// order.
			div.battle.trickAbility = new List<TrickAbility>();
			foreach (DivisionData d in assist)
			{
				TrickAbility ab = new TrickAbility();
				int n = d.CheckAlive();
				for (int i = 0; i < DivisionData.UNITMAX; i++)
				{
					if (!d.CheckAlive(i)) continue;
					ab.pow += d.unit[i].POW;
					ab.hp += d.unit[i].hp.now;
					ab.wis += d.unit[i].WIS;
				}
				// These are integer averages; with no living units the sums stay 0 and no division
				// happens.
				if (n > 0)
				{
					ab.pow /= n;
					ab.hp /= n;
					ab.wis /= n;
				}
				// For example, an average wisdom of 47 gives WIS_T 4.7, which
				// BTL_CalcTrickSkillPower truncates to 4.
				d.WIS_T = ab.wis / 10.0;
				div.battle.trickAbility.Add(ab);
			}
		}
	}

	/// <summary>
	/// 援護師団の能力
	/// </summary>
	[Serializable]
	public class TrickAbility
	{
		public int pow;
		public int hp;
		public int wis;
	}
}
