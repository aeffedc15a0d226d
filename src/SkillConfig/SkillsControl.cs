/*
 * Holds one unit's list of skills and runs them against unit and division data at each phase of
 * status building and battle. Most battle methods pick a subset of the list by timing, hierarchy
 * or id, put it in a temporary SkillsControl and pass that to BattleSkillExecCalc.
 * BattleSkillExecCalc sorts the subset by hierarchy and calls setBase and then execCalac on each
 * skill, collecting any message strings. The temporary list holds the same SkillBase objects as
 * this one, so any state a skill changes while running stays on this instance's skills. Status
 * building runs in a fixed order through StatusExecCalcBase, Status2ExecCalc and Status3ExecCalc,
 * each writing ud.status and reading ud.battle values left by the skills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{

	[System.Serializable]
	public class SkillsControl
	{
		/// <summary>
		/// The skill list that Unity serializes. Every other member reads or rewrites it, and the
		/// filtered lists built from it share its objects.
		/// </summary>
		[SerializeField]
		public List<SkillBase> skill;

		/// <summary>
		/// Filled by TitleSkillExecCalc and added to the status by AddLimitBonus, so the title step
		/// must run first. It is not serialized and is not copied by Set or Clone.
		/// </summary>
		DataSet.AbilityData limitbonus = new DataSet.AbilityData();
		#region Constructor

		public SkillsControl()
		{
			skill = new List<SkillBase>();
		}

		/// <summary>
		/// Copy constructor: builds a new list of cloned skills through Set.
		/// </summary>
		public SkillsControl(SkillsControl dat)
		{
			Set(dat);
		}

		#endregion

		#region Set

		/// <summary>
		/// Replaces the list with clones of dat's skills, so later changes to either control do not
		/// reach the other's SkillBase objects. Only the list is copied; limitbonus keeps this
		/// instance's value.
		/// </summary>
		public void Set(SkillsControl dat)
		{
			skill = new List<SkillBase>();
			foreach (var sb in dat.skill)
			{
				skill.Add(sb.Clone() as SkillBase);
			}

		}

		#endregion

		#region Clone


		/// <summary>
		/// Builds a new control holding a clone of each skill. The new control starts with a fresh
		/// limitbonus.
		/// </summary>
		public object Clone()
		{
			SkillsControl skillcontrol = new SkillsControl();
			skillcontrol.skill = new List<SkillBase>();
			foreach (var sb in skill)
			{
				skillcontrol.skill.Add(sb.Clone() as SkillBase);
			}

			return skillcontrol;
		}
		#endregion

		/// <summary>
		/// Reads the global game data on every access rather than keeping a reference.
		/// </summary>
		public GameData gamedata
		{
			get
			{
				return GameDatas.Instance.userData.gameData;
			}
		}


		#region skillCount
		public int SkillCount { get { return skill.Count; } }
		#endregion

		#region SkillBase
		/// <summary>
		/// Wraps each skill in a SkillSaveData, in list order. LoadSet restores by the same
		/// position, so the list order must match the saved order when loading.
		/// </summary>
		public List<SkillSaveData> GetSkillBase()
		{
			List<SkillSaveData> ret = new List<SkillSaveData>();

			foreach (var sb in skill)
			{
				ret.Add(new SkillSaveData());
				ret[ret.Count - 1].SetDataObject(sb);
			}

			return ret;
		}
		#endregion

		#region skillType
		public List<string> GetSkillType()
		{
			List<string> ret = new List<string>();
			foreach (var sb in skill)
			{
				ret.Add(sb.GetTypeName());
			}

			return ret;
		}

		/// <summary>
		/// Throws if idx is outside the list.
		/// </summary>
		public string GetSkillType(int idx)
		{
			return skill[idx].GetTypeName();
		}
		#endregion

        #region skillbase

        #region AddSkill

        /// <summary>
        /// The number of args decides which fields are overwritten: power, then index, dominion,
        /// count and mode, in that order. A negative dominion or count keeps the skill's current
        /// value. With five args the hierarchy is also recomputed from the Hierarchy property after
        /// the mode is set. With zero or more than five args the skill is added unchanged. Example:
        /// AddSkill(s, 10, 2, -1) sets power 10 and index 2, keeps the dominion, and appends s. A
        /// null dat adds nothing and returns null.
        /// </summary>
        public SkillBase AddSkill(SkillBase dat, params int[] args)
        {
            if (dat != null)
            {
                switch (args.Length)
                {
                    case 1:
                        dat.power = args[0];
                        skill.Add(dat);
                        break;
                    case 2:
                        dat.power = args[0];
                        dat.index = args[1];
                        skill.Add(dat);
                        break;
                    case 3:
                        dat.power = args[0];
                        dat.index = args[1];
                        dat.dominion = args[2] >= 0 ? args[2] : dat.dominion;
                        skill.Add(dat);
                        break;
                    case 4:
                        dat.power = args[0];
                        dat.index = args[1];
                        dat.dominion = args[2] >= 0 ? args[2] : dat.dominion;
                        dat.count = args[3] >= 0 ? args[3] : dat.count;
                        skill.Add(dat);
                        break;
                    case 5:
                        dat.power = args[0];
                        dat.index = args[1];
                        dat.dominion = args[2] >= 0 ? args[2] : dat.dominion;
                        dat.count = args[3] >= 0 ? args[3] : dat.count;
                        dat.mode = (SkillBase.SkillMode)args[4];
                        dat.hierarchy = dat.Hierarchy;
                        skill.Add(dat);
                        break;
                    default:
                        skill.Add(dat);
                        break;
                }
            }

            return dat;
        }

        #endregion

        /// <summary>
        /// Resets to MAXCOUNT any count that has reached CHECKCOUNT or more.
        /// </summary>
        public void RefreshCount()
        {
            for (int i = 0; i < skill.Count; i++)
            {
                if (skill[i].count >= SkillBase.CHECKCOUNT)
                {
                    skill[i].count = SkillBase.MAXCOUNT;
                }
            }
        }

        /// <summary>
        /// Ends a round for every skill. CheckH106 runs first, so duplicated H106 entries are
        /// zeroed before the decrement. Each count then drops by one. An entry whose id equals
        /// STRTAGAILMENT[4] and that has run out gives its power back by subtracting it from
        /// CalcH106. All entries at or below MINCOUNT are removed only after the loop, so the
        /// indices stay valid while it runs. RefreshCount then clamps the remaining counts.
        /// </summary>
        public void RoundEnd(UnitData ud)
        {
            CheckH106();
            for (int i = 0; i < skill.Count; i++)
            {
                Dec(i);
                if (skill[i].count <= SkillBase.MINCOUNT && skill[i].id == HDDataSetDef.STRTAGAILMENT[4])
                {
					ud.battle.CalcH106 -= skill[i].power;
                }
            }
            skill.RemoveAll(a => (a.count <= SkillBase.MINCOUNT));
            RefreshCount();
        }

		/// <summary>
		/// Decrements the stored count in place and returns the new value.
		/// </summary>
		public int Dec(int idx)
		{
			SkillBase sb = skill[idx];
			return --sb.count;
		}

		public int GetCount(int idx)
		{
			return skill[idx].Count;
		}

		/// <summary>
		/// Does nothing on an empty list. RemoveAt still throws for an index outside the list.
		/// </summary>
		public void Del(int idx)
		{
			if (skill != null && skill.Count > 0)
			{
				skill.RemoveAt(idx);
			}
		}

		/// <summary>
		/// Removes every skill with this id and reports whether any was removed. Returns false on
		/// an empty list.
		/// </summary>
		public bool Del(string id)
		{
			return (skill != null && skill.Count > 0? skill.RemoveAll(a => (a.id == id)) > 0: false);
		}

		public bool Del(string id, int dom)
		{
			return (skill != null && skill.Count > 0 ? skill.RemoveAll(a => (a.id == id && a.dominion == dom)) > 0 : false);
		}

		/// <summary>
		/// A negative divIdx returns false without removing anything. Otherwise it removes skills
		/// used by unit unitIdx whose divFrom has index divIdx.
		/// </summary>
		public bool Del(int unitIdx, int divIdx)
		{
			return (divIdx > -1?(skill != null && skill.Count > 0 ? skill.RemoveAll(a => (a.index == unitIdx && a.divFrom != null && a.divFrom.index == divIdx)) > 0 :
				skill.RemoveAll(a => (a.index == unitIdx)) > 0) : false);
		}

		/// <summary>
		/// A dom of -1 matches any dominion. Otherwise the id, dominion and unit index must all
		/// match.
		/// </summary>
		public bool Del(string id, int unitIdx, int dom)
		{
			return (skill != null && skill.Count > 0 ? skill.RemoveAll(a => (a.id == id && 
				(dom == -1 || (dom > -1 && a.dominion == dom)) && unitIdx == a.index)) > 0 : false);
		}

		public void LoadSet(int idx, SkillSaveData dat)
		{
			skill[idx].LoadSet2(dat);
		}

		/// <summary>
		/// Orders skills by the integer value of their hierarchy, ascending. List.Sort is not
		/// stable, so skills with equal hierarchy may change order.
		/// </summary>
		public void Sort()
		{
			skill.Sort((a, b) => (int)a.hierarchy - (int)b.hierarchy);
		}

		/// <summary>
		/// Replaces the list with the merged result from SkillIntegrate.
		/// </summary>
		public void Integrate()
		{
			skill = SkillIntegrate().skill;
		}

		/// <summary>
		/// Merges skills with the same id into one clone of the first one found. A later duplicate
		/// whose own mode is neither Item nor ItemSkill changes that clone. Passive duplicates add
		/// their power, for example 3 and 5 give 8. Other duplicates replace the power when theirs
		/// has the larger magnitude, for example a kept 5 and a later -7 give -7. Item and
		/// ItemSkill duplicates are dropped without changing the kept copy. The result is sorted by
		/// hierarchy.
		/// </summary>
		public SkillsControl SkillIntegrate()
		{
			SkillsControl skillCtrl = new SkillsControl();
			SkillBase tgt;
			foreach (var sb in skill)
			{
				if ((tgt = skillCtrl.skill.Find(a => (a.id == sb.id))) == null)
				{
					skillCtrl.skill.Add(sb.CloneObject<SkillBase>());
				}
				else
				{
					if (sb.mode != SkillConfig.SkillBase.SkillMode.Item && sb.mode != SkillConfig.SkillBase.SkillMode.ItemSkill)
					{
						if (sb.type == SkillConfig.SkillBase.SkillType.Passive)
						{
							tgt.power += sb.power;
						}
						else
						{
							if (Math.Abs(tgt.Power) < Math.Abs(sb.Power))
							{
								tgt.power = sb.Power;
							}
						}
					}
				}
			}
			skillCtrl.Sort();
			return skillCtrl;
		}

		/// <summary>
		/// Returns clones, so changes to the result do not affect this list.
		/// </summary>
		public List<SkillBase> GetSkill(string id)
		{
			List<SkillBase> ret = new List<SkillBase>();
			foreach (var sb in skill)
			{
				if (sb.id == id)
				{
					ret.Add(sb.CloneObject<SkillBase>());
				}
			}

			return ret;
		}


        /// <summary>
        /// Unlike the string overload, this returns the stored objects themselves, not clones.
        /// </summary>
        public List<SkillBase> GetSkill(List<string> id)
        {
            return skill.FindAll(a => (a.id.NTCheckStr(id) != string.Empty));
        }

        /// <summary>
        /// Runs Title-mode skills on the unit alone, after clearing its work status. It then
        /// derives the base status. Each base stat is scaled by strengthMagnitude and by 100 plus
        /// flag 133, then divided by 10000 and the flat strength added. The expression is evaluated
        /// left to right, so the products come before the division. Skill messages are collected
        /// and returned.
        /// </summary>
        public List<string> TitleSkillExecCalc(DataSet.UnitData ud)
        {
            List<string> err = new List<string>();

            ud.battle.WkStatusClear();
            foreach (var sb in skill)
            {
                if (sb.mode == SkillBase.SkillMode.Title)
                {
                    sb.setBase(null, null, ud, new DataSet.UnitData[] { ud });
                    List<string> tlst = sb.execCalac();
                    if (tlst != null && tlst.Count > 0)
                    {
                        err.AddRange(tlst);
                    }
                }
            }

            AbilityData BasicAD = ud.unitDatas.GetBasicAD();
			BasicAD.pow = BasicAD.pow * ud.strengthMagnitude.pow * (100 + GameDatas.Instance.userData.Flags[133]) / 10000 + ud.strength.pow;
			BasicAD.def = BasicAD.def * ud.strengthMagnitude.def * (100 + GameDatas.Instance.userData.Flags[133]) / 10000 + ud.strength.def;
			BasicAD.spd = BasicAD.spd * ud.strengthMagnitude.spd * (100 + GameDatas.Instance.userData.Flags[133]) / 10000 + ud.strength.spd;
			BasicAD.wis = BasicAD.wis * ud.strengthMagnitude.wis * (100 + GameDatas.Instance.userData.Flags[133]) / 10000 + ud.strength.wis;

            // Sets the limit bonus for pow and def. Example: cost 16 gives 50 / (4 + 0.5) ≈ 11.1;
            // rank 5 gives 5 % 3 = 2, so each bonus is (int)22.2 = 22. A rank divisible by 3 gives
            // 0.
            double bitLmt = 50.0 / (Math.Sqrt(((float)ud.cost)) + 0.5);
            limitbonus.pow = (int)(bitLmt * (ud.rank % 3));
            limitbonus.def = (int)(bitLmt * (ud.rank % 3));

            // Adds the stat changes the title skills left in ud.battle.
            BasicAD.pow += ud.battle.pow;
            BasicAD.def += ud.battle.def;
            BasicAD.spd += ud.battle.spd;
            BasicAD.wis += ud.battle.wis;

            // Loyalty above 250 raises all stats and loyalty below 250 lowers them, shrinking with
            // cost. Example: loyalty 350 and cost 16 give 100 / 20 / 4 = 1.25, so pow, def and spd
            // gain 1 and wis gains (int)0.625 = 0. Then every stat is multiplied by 1 +
            // valor/10000, for example valor 500 gives 1.05.
            double valor = (ud.loyalty - 250.0f) / 20.0 / Math.Sqrt((float)(ud.cost));
            double vadd = valor / 2;
            BasicAD.Add((int)valor, (int)valor, (int)valor, (int)vadd);
            BasicAD.MulAll(1.0 + ud.valor / 10000.0);

			BasicAD.Limit1All();
            ud.status = BasicAD;

            return err;
        }


        /// <summary>
        /// Runs Item-mode skills after clearing the work status, then adds the pow, def, spd and
        /// wis changes they left in ud.battle to ud.status.
        /// </summary>
        public List<string> ItemSkillExecCalc(DataSet.UnitData ud)
        {
            List<string> err = new List<string>();

            ud.battle.WkStatusClear();
            foreach (var sb in skill)
            {
                if (sb.mode == SkillBase.SkillMode.Item)
                {
                    sb.setBase(null, null, ud, new DataSet.UnitData[] { ud });
                    List<string> tlst = sb.execCalac();
                    if (tlst != null && tlst.Count > 0)
                    {
                        err.AddRange(tlst);
                    }
                }
            }
            ud.status.Add(ud.battle.pow, ud.battle.def, ud.battle.spd, ud.battle.wis);

            return err;
        }

        public void AddLimitBonus(DataSet.UnitData ud)
        {
            ud.status.AddPow(limitbonus.pow);
            ud.status.AddDef(limitbonus.def);
        }

        /// <summary>
        /// Grows a stat with experience, then scales it by magnitude. Example: base 100 and exp
        /// 2500 give sqrt 50, so 100 + 100*50/500 + 50/25 = 112, then times magnitude, truncated to
        /// int.
        /// </summary>
        private int SubMagnitudeCalc(int basevalue, DataSet.UnitData ud)
        {
            return (int)((basevalue + (basevalue * Math.Sqrt((float)ud.exp) / 500.0) + (Math.Sqrt((float)ud.exp) / 25.0)) * ud.magnitude);
        }

        /// <summary>
        /// Overwrites all four status values from the unit's POW, DEF, SPD and WIS.
        /// </summary>
        public void MagnitudeCalc(DataSet.UnitData ud)
        {
            ud.status.pow = SubMagnitudeCalc(ud.POW, ud);
            ud.status.def = SubMagnitudeCalc(ud.DEF, ud);
            ud.status.spd = SubMagnitudeCalc(ud.SPD, ud);
            ud.status.wis = SubMagnitudeCalc(ud.WIS, ud);
        }

		/// <summary>
		/// Runs skills with timing オール, except those in Title or Item mode, with the unit as its
		/// own only target. Their messages are discarded.
		/// </summary>
		public void AllTimingSkillExecCalc(DataSet.DivisionData divFrom, DataSet.DivisionData divTo, DataSet.UnitData unitFrom)
		{
			foreach (var sb in skill)
			{
				if (sb.mode != SkillBase.SkillMode.Title &&
					sb.mode != SkillBase.SkillMode.Item &&
					sb.timing == SkillBase.SkillTiming.オール)
				{
					sb.setBase(divFrom, divTo, unitFrom, new DataSet.UnitData[] { unitFrom });
					sb.execCalac();
				}
			}
		}

        /// <summary>
        /// The order is fixed. Battle state is reset, title skills build the base status and limit
        /// bonus, MagnitudeCalc rewrites each stat, item skills add their changes and the limit
        /// bonus is added last. baseStatus is captured before the final Limit1All.
        /// </summary>
        public void StatusExecCalcBase(DataSet.UnitData ud)
		{
			ud.battle.Init();

            TitleSkillExecCalc(ud);
            MagnitudeCalc(ud);
            ItemSkillExecCalc(ud);
            AddLimitBonus(ud);
			ud.battle.baseStatus = ud.GetStatusReturn();
            ud.status.Limit1All();
        }

        public void StatusExecCalc(DataSet.UnitData ud)
        {
            StatusExecCalcBase(ud);
        }

        /// <summary>
        /// Turns CalcM051 and CalcM052 into percentages by adding 100. Each call adds 100 again, so
        /// they read correctly only when it runs once on values not already shifted.
        /// </summary>
        public void M050051052Calc(DataSet.UnitData ud)
        {
            ud.battle.CalcM051 = 100 + ud.battle.CalcM051;
            ud.battle.CalcM052 = 100 + ud.battle.CalcM052;
        }

        /// <summary>
        /// Builds each stat from its base plus the CalcL additions minus the CalcN and CalcH
        /// subtractions. For wis the shared CalcL1 - CalcN1 part counts only a quarter, truncated
        /// toward zero. Example: L1 10 and N1 2 give 8 for pow and (int)2.0 = 2 for wis.
        /// </summary>
        public void Status1ExecCalc(DataSet.DivisionData divFrom, DataSet.DivisionData divTo, DataSet.UnitData ud)
        {
            ud.status.pow = ud.POW + ud.battle.CalcL1 - ud.battle.CalcN1 - ud.battle.CalcN031 + ud.battle.CalcL031 - ud.battle.CalcH109;
            ud.status.def = ud.DEF + ud.battle.CalcL1 - ud.battle.CalcN1 - ud.battle.CalcN032 + ud.battle.CalcL032 - ud.battle.CalcH110;
            ud.status.spd = ud.SPD + ud.battle.CalcL1 - ud.battle.CalcN1 - ud.battle.CalcN033 + ud.battle.CalcL033 - ud.battle.CalcH111;
            ud.status.wis = ud.WIS + (int)((ud.battle.CalcL1 - ud.battle.CalcN1) / 4.0) - ud.battle.CalcN034 + ud.battle.CalcL034 - ud.battle.CalcH112; 
        }

        /// <summary>
        /// Status1ExecCalc runs first, but this method then overwrites every stat. Its lasting
        /// effects are the shift made by M050051052Calc and the tactics calculation on divFrom. If
        /// either division passes CheckJ020, the geography factor is forced to 1.0.
        /// </summary>
        public void Status2ExecCalc(DataSet.DivisionData divFrom, DataSet.DivisionData divTo, DataSet.UnitData ud)
        {
			bool extflg = (divFrom.CheckJ020() || divTo.CheckJ020() ? true : false); //闘技場用被乗算無効

			Status1ExecCalc(divFrom, divTo, ud);
            M050051052Calc(ud);
            double CalcM050 = ud.battle.CalcM050;
            double CalcM051 = ud.battle.CalcM051 / 100.0;
            double CalcM052 = ud.battle.CalcM052 / 100.0;
            double CalcM060 = ud.GetGeographEffect(divFrom.CheckJ019()) / 100.0;
            double CalcM052Ex = ud.GetWeekCorrection() / 100.0;
            double CalcM053 = ud.GetCurseCorrection() / 100.0;
            divFrom.battle.TacticsStatusCalc();
            List<double> TBonus = divFrom.GetTacricsCorrection();

			CalcM060 = (extflg ? 1.0 : CalcM060);
			// Percentage bonuses become factors, for example M1 10 and M031 5 give (10 + 5 +
			// 100)/100 = 1.15.
			double CalcM031 = (ud.battle.CalcM1 + ud.battle.CalcM031 + 100) / 100.0;
			double CalcM032 = (ud.battle.CalcM1 + ud.battle.CalcM032 + 100) / 100.0;
			double CalcM033 = (ud.battle.CalcM1 + ud.battle.CalcM033 + 100) / 100.0;
			double CalcM034 = (ud.battle.CalcM1 + ud.battle.CalcM034 + 100) / 100.0;

            // Each stat is (base + flat bonus) times all factors, truncated to int. Wis gets a
            // quarter of the flat bonus. TBonus is indexed 0 to 3 for pow, def, spd and wis, so it
            // needs at least four entries.
            ud.status.pow = (int)((ud.POW + CalcM050) * CalcM051 * CalcM052 * CalcM031 * CalcM060 * CalcM052Ex * TBonus[0] * CalcM053);
            ud.status.def = (int)((ud.DEF + CalcM050) * CalcM051 * CalcM052 * CalcM032 * CalcM060 * CalcM052Ex * TBonus[1] * CalcM053);
            ud.status.spd = (int)((ud.SPD + CalcM050) * CalcM051 * CalcM052 * CalcM033 * CalcM060 * CalcM052Ex * TBonus[2] * CalcM053);
            ud.status.wis = (int)((ud.WIS + CalcM050/4.0) * CalcM051 * CalcM052 * CalcM034 * CalcM060 * CalcM052Ex * TBonus[3] * CalcM053);

            ud.status.Limit1All();

        }

        /// <summary>
        /// Applies a day or night percentage to all stats. By day the factor is CalcM060 - CalcM061
        /// + 100, but the CalcM061 part is dropped when CalcM063 is nonzero. Example: 20 and 10
        /// with CalcM063 0 give 110%. The night branch uses the same form with the roles of
        /// CalcM060 and CalcM061 swapped and CalcM062 as the switch. Each branch can also halve def
        /// depending on the STRTRIBE[18] tribe. Zero loyalty then halves all stats, and an encMag
        /// above 1 applies EncMag. Initiative is set last, from the final status.
        /// </summary>
        public void Status3ExecCalc(DataSet.UnitData ud)
        {
            if (gamedata.Day)
            {
                double CalcM061 = ud.battle.CalcM060;
                double CalcM062 = ud.battle.CalcM063==0 ? (ud.battle.CalcM061):0;
                ud.status.MulPerAll((int)(CalcM061 - CalcM062 + 100));
                if (ud.tribe.NTCountStr(HDDataSetDef.STRTRIBE[18]) > 0 && ud.battle.CalcM063 == 0)
                {
                    ud.status.def /= 2;
                }
            }
            else
            {
                double CalcM061 = ud.battle.CalcM062==0 ? (ud.battle.CalcM060):0;
                double CalcM062 = ud.battle.CalcM061;
                ud.status.MulPerAll((int)(CalcM062 - CalcM061 + 100));
                if (ud.tribe.NTCountStr(HDDataSetDef.STRTRIBE[18]) == 0 && ud.battle.CalcM062 == 0)
                {
                    ud.status.def /= 2;
                }
            }
            if (ud.loyalty == 0)
            {
                ud.status.HalfAll();
            }
            if (ud.battle.encMag > 1f)
            {
                ud.status.EncMag(ud.battle.encMag);
            }
            ud.status.Limit1All();
            ud.SetInitiative();
        }

        /// <summary>
        /// Full battle status: the base status first, then the battle multipliers, then the
        /// day/night and state adjustments.
        /// </summary>
        public void BattleStatusExecCalc(DataSet.DivisionData divFrom, DataSet.DivisionData divTo, DataSet.UnitData ud)
        {
            StatusExecCalc(ud);
            Status2ExecCalc(divFrom, divTo, ud);
            Status3ExecCalc(ud);
        }
		#region GetAilment

		/// <summary>
		/// Returns one entry per ailment id in STRTAGAILMENT: 1 where any held skill has that id,
		/// otherwise 0.
		/// </summary>
		public List<int> GetAilment()
		{
			List<int> ret = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRTAGAILMENT.Count, 0);
			int idx;
			foreach (var sb in skill)
			{
				if ((idx = HDDataSetDef.STRTAGAILMENT.FindIndex(a => (a == sb.id))) > -1)
				{
					ret[idx] = 1;
				}
			}

			return ret;
		}
		#endregion

		#region SkillExecCalc
		/// <summary>
		/// Runs the skills in sc, not this instance's list. sc is sorted in place by hierarchy
		/// first. A null toUnit is passed on to setBase as null. An empty sc returns an empty list
		/// without sorting.
		/// </summary>
		public List<string> BattleSkillExecCalc(SkillsControl sc, DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit, List<UnitData> toUnit)
        {
            List<string> err = new List<string>();
            if (sc.skill.Count > 0)
            {
                sc.Sort();

                foreach (var sb in sc.skill)
                {
                    sb.setBase(fromDiv, toDiv, fromUnit, toUnit != null ? toUnit.ToArray() : null);
                    List<string> tlst = sb.execCalac();
                    if (tlst != null && tlst.Count > 0)
                    {
                        err.AddRange(tlst);
                    }
                }
            }

            return err;
        }
		/// <summary>
		/// Same as BattleSkillExecCalc, but sets trickDiv on each skill before it runs.
		/// </summary>
		public List<string> BattleSkillExecCalcTrick(SkillsControl sc, DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit, List<UnitData> toUnit,int trickDiv)
		{
			List<string> err = new List<string>();
			if (sc.skill.Count > 0)
			{
				sc.Sort();

				foreach (var sb in sc.skill)
				{
					sb.setBase(fromDiv, toDiv, fromUnit, toUnit != null ? toUnit.ToArray() : null);
					sb.trickDiv = trickDiv;
					List<string> tlst = sb.execCalac();
					if (tlst != null && tlst.Count > 0)
					{
						err.AddRange(tlst);
					}
				}
			}

			return err;
		}
		#region BattleCalcTimingSkillExecCalc
		/// <summary>
		/// Runs 計算時 skills that are not in Title or Item mode. ItemSkill mode is not excluded.
		/// </summary>
		public List<string> BattleCalcTimingSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => (a.mode != SkillBase.SkillMode.Title && 
										   a.mode != SkillBase.SkillMode.Item && 
										   a.timing == SkillBase.SkillTiming.計算時));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, null);
		}
		#endregion

		/// <summary>
		/// Sums the power of all skills with each given id, in argument order. Example: P001 powers
		/// 2 and 3 and no P002 give [5, 0].
		/// </summary>
		public List<int> GetPowerTotal(params string[] arg)
		{
			List<int> retPow = HDDataSetDef.SetInitialize<int>(arg.Length, 0);
			for (int i = 0; i < arg.Length; i++)
			{
				List<SkillBase> sblst = skill.FindAll(a => (a.id == arg[i]));
				foreach (var sb in sblst)
				{
					retPow[i] += sb.power;
				}
			}

			return retPow;
		}

		#region BattleInitSkillExecCalc

		/// <summary>
		/// The P001 and P002 power totals are read before the initialization skills run, so the
		/// result does not see changes those skills make.
		/// </summary>
		public List<int> BattleInitSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			List<int> retPow;
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => (a.mode != SkillBase.SkillMode.Title &&
										   a.mode != SkillBase.SkillMode.Item &&
										   a.timing == SkillBase.SkillTiming.初期化));

			retPow = sc.GetPowerTotal("P001", "P002");

			BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
			return retPow;

		}

		#endregion
		#region BattleStartSkillExecCalc

		/// <summary>
		/// The 開幕 and 開幕継続 skills are split into three methods by hierarchy tier (Passive,
		/// Passive1, Passive2), so the caller decides the order the tiers run in.
		/// </summary>
		public void BattleStartSkillExecCalc0(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.開幕 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive));
			BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}

		public void BattleStartSkillExecCalc1(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.開幕 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive1));
			BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}
		public void BattleStartSkillExecCalc2(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.開幕 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive2));
			BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}
        #endregion

        #region BattleRoundStartSkillExecCalc
		/// <summary>
		/// Runs round-start skills, including 戦術全タイミング, without a source unit.
		/// </summary>
		public List<string> BattleRoundStartSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
        {
            SkillsControl sc = new SkillsControl();
            sc.skill = skill.FindAll(a => (a.timing == SkillBase.SkillTiming.ラウンド開始時のみ || a.timing == SkillBase.SkillTiming.戦術全タイミング));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
        }
        #endregion

        #region BattleUnitSkillExecCalc
		/// <summary>
		/// Runs ラウンド and ラウンド継続 skills for the given source unit, without narrowing by hierarchy.
		/// </summary>
		public List<string> BattleUnitSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit)
        {
            SkillsControl sc = new SkillsControl();
            sc.skill = skill.FindAll(a => (a.timing == SkillBase.SkillTiming.ラウンド || a.timing == SkillBase.SkillTiming.ラウンド継続));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, null);
        }
        #endregion

        #region BattleRoundEndSkillExecCalc
		/// <summary>
		/// Runs round-end skills, including 戦術全タイミング, without a source unit.
		/// </summary>
		public List<string> BattleRoundEndSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
        {
            SkillsControl sc = new SkillsControl();
            sc.skill = skill.FindAll(a => (a.timing == SkillBase.SkillTiming.ラウンド終了時のみ || a.timing == SkillBase.SkillTiming.戦術全タイミング));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
        }
        #endregion
        #region BattleRoundContinueSkillExecCalc
		/// <summary>
		/// The continuing timings are split into four methods by hierarchy tier, from Passive to
		/// Passive3. Only tiers 2 and 3 pass a source unit.
		/// </summary>
		public List<string> BattleRoundContinueSkillExecCalc0(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
        {
            SkillsControl sc = new SkillsControl();
            sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.継続 || a.timing == SkillBase.SkillTiming.ラウンド継続 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
        }
		public List<string> BattleRoundContinueSkillExecCalc1(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.継続 || a.timing == SkillBase.SkillTiming.ラウンド継続 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive1));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}
		public List<string> BattleRoundContinueSkillExecCalc2(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.継続 || a.timing == SkillBase.SkillTiming.ラウンド継続 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive2));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, null);
		}
        public List<string> BattleRoundContinueSkillExecCalc3(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit)
        {
            SkillsControl sc = new SkillsControl();
            sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.継続 || a.timing == SkillBase.SkillTiming.ラウンド継続 || a.timing == SkillBase.SkillTiming.開幕継続) && a.hierarchy == SkillConfig.SkillBase.SkillHierarchy.Passive3));
            Debug.Log("sc.skill.count=" + sc.skill.Count);
            return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, null);
        }

        #endregion

		#region BattleRoundChargedSkillExecCalc

		/// <summary>
		/// Logs every skill before filtering, then runs チャージ後即発動 and 戦術全タイミング skills.
		/// </summary>
		public List<string> BattleRoundChargedSkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
            SkillsControl sc = new SkillsControl();

            Debug.Log("<b>***スキルベース***</b>");
            foreach (SkillBase sl in skill)
            {
                Debug.Log("　ID：" + sl.id + " 名称：" + sl.name);
                Debug.Log("　使用者：" + sl.index);
                Debug.Log("　タイミング：" + sl.timing);
                Debug.Log("++++++++++++++++++");
            }

			sc.skill = skill.FindAll(a => ((a.timing == SkillBase.SkillTiming.チャージ後即発動 || a.timing == SkillBase.SkillTiming.戦術全タイミング) ));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}
		#endregion
		#region BattlePaySkillExecCalc

		/// <summary>
		/// Runs 報酬 skills for the given source unit.
		/// </summary>
		public List<string> BattlePaySkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => (a.timing == SkillBase.SkillTiming.報酬));
			return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, null);
		}
		#endregion

		#region BattleJ018ExecCalc(援護攻撃)
		/// <summary>
		/// Runs only the J018 skills that are currently active, against the given target units.
		/// </summary>
		public List<string> BattleJ018ExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit, List<UnitData> toUnit)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = GetSkillId("J018");
            sc.skill.RemoveAll(a => (!a.execActive));

            return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, toUnit);
		}
		#endregion

		#region BattleO001004SkillExecCalc
		/// <summary>
		/// Runs skills with ids O001 to O004, sorted by hierarchy, without a source unit.
		/// </summary>
		public List<string> BattleO001004SkillExecCalc(DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = skill.FindAll(a => a.id == "O001" ||
										  a.id == "O002" ||
										  a.id == "O003" ||
										  a.id == "O004");
			return BattleSkillExecCalc(sc, fromDiv, toDiv, null, null);
		}
		#endregion

		#region Trick

		/// <summary>
		/// Runs each skill with the given timing alone in its own wrapper, in list order. Its
		/// position in this list is passed as trickDiv. sblst receives the same skill objects that
		/// ran, in the same order.
		/// </summary>
		public List<string> TrickSkillExecCalc(SkillBase.SkillTiming tm, DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, out List<SkillBase> sblst)
		{
			SkillsControl sc = new SkillsControl();
			sblst = new List<SkillBase>();
			List<string> errlst = new List<string>();
			for (int i = 0; i < skill.Count; i++)
			{
				if (skill[i].timing == tm)
				{
					sc = new SkillsControl();
					sc.skill.Add(skill[i]);
					sblst.Add(skill[i]);
					errlst.AddRange( sc.BattleSkillExecCalcTrick(sc, fromDiv, toDiv, null, null,i));

				}
			}

			return errlst;
		}
		/// <summary>
		/// Returns the stored skills whose id is in idlst, keeping list order.
		/// </summary>
		public List<SkillBase> TrickSkillCount(List<string> idlst)
		{
			return (skill.FindAll(bsw => (idlst.FindIndex(b => b == bsw.id) > -1 ? true : false)));
		}
		public List<SkillBase> TrickSkillCount(string chkid)
		{
			return (skill.FindAll(bsw => (bsw.id == chkid)));
		}
		#endregion

		#region BattleSkillExecCalc

		/// <summary>
		/// Runs the active skills with the given id, sorted by hierarchy.
		/// </summary>
		public List<string> BattleSkillExecCalc(string sid, DataSet.DivisionData fromDiv, DataSet.DivisionData toDiv, DataSet.UnitData fromUnit, List<UnitData> toUnit)
		{
			SkillsControl sc = new SkillsControl();
			sc.skill = GetSkillId(sid);
			sc.skill.RemoveAll(a => (!a.execActive));

			return BattleSkillExecCalc(sc, fromDiv, toDiv, fromUnit, toUnit);
		}


		#endregion

		#endregion

		#region GetSkillId

		/// <summary>
		/// Groups results by the order of ids, so a skill appears once for each time its id is
		/// passed.
		/// </summary>
		public List<SkillBase> GetSkillId(params string[] ids)
        {
            List<SkillBase> retlst = new List<SkillBase>();

            foreach (var st in ids)
            {
                retlst.AddRange(skill.FindAll(a => (a.id == st)));
            }

            return retlst;
        }
        #endregion

        #region GetSkillName
        public List<SkillBase> GetSkillName(params string[] names)
        {
            List<SkillBase> retlst = new List<SkillBase>();

            foreach (var st in names)
            {
                retlst.AddRange(skill.FindAll(a => (a.name == st)));
            }

            return retlst;
        }

        /// <summary>
        /// Trims only the search name, not the stored names. Returns null when nothing matches.
        /// </summary>
        public SkillBase GetSkillNameSingle(string names)
        {
			names = names.Trim();
			return skill.Find(a => (a.name == names));
        }

        #endregion

        #region GetSkillId/NameActiveCount
		/// <summary>
		/// Counts the skills with this id whose execActive is set.
		/// </summary>
		public int GetSkillIdActiveCount(string id)
		{
			List<SkillBase> sblst = GetSkillId(id);
			int cnt = 0;
			foreach (var sb in sblst)
			{
				cnt = (sb.execActive ? cnt + 1 : cnt);
			}
			return cnt;

		}
		public int GetSkillNameActiveCount(string nm)
		{
			List<SkillBase> sblst = GetSkillName(nm);
			int cnt = 0;
			foreach (var sb in sblst)
			{
				cnt = (sb.execActive ? cnt + 1 : cnt);
			}
			return cnt;
		}
        #endregion

        #region GetSkillIdActive

        public SkillBase GetSkillIdActive(string ids)
        {
            return skill.Find(a => (a.id == ids && a.execActive));
        }
        #endregion

        #region TargetCheckSkillAtt
        /// <summary>
        /// FindAll is used only for its side effect. Each active skill whose name appears in
        /// STRCHECKTARGETATT sets the flag at that position.
        /// </summary>
        public List<bool> TargetCheckSkillAtt()
		{
			int idx;
			List<bool> retlst = HDDataSetDef.SetInitialize<bool>(HDDataSetDef.STRCHECKTARGETATT.Count,false);
			skill.FindAll(a => { if ((idx = HDDataSetDef.STRCHECKTARGETATT.FindIndex(b => (b == a.name))) > -1 && a.execActive){return (retlst[idx] = true);} return false; });
			return retlst;
		}
		#endregion

		#region TargetCheckSkillDef

		/// <summary>
		/// Same as TargetCheckSkillAtt, but matches ids against STRCHECKTARGETDEF2.
		/// </summary>
		public List<bool> TargetCheckSkillDef()
		{
			int idx;
			List<bool> retlst = HDDataSetDef.SetInitialize<bool>(HDDataSetDef.STRCHECKTARGETDEF2.Count, false);
			skill.FindAll(a => { if ((idx = HDDataSetDef.STRCHECKTARGETDEF2.FindIndex(b => (b == a.id))) > -1 && a.execActive) { return (retlst[idx] = true); } return false; });
			return retlst;
		}

		#endregion

		/// <summary>
		/// When two or more H106 skills are held, all of their counts are zeroed, so RoundEnd
		/// removes every one of them.
		/// </summary>
		public void CheckH106()
		{
			List<SkillBase> sblst = skill.FindAll(a => (a.id == "H106"));
			if (sblst.Count >= 2)
			{
				foreach (var bsl in sblst)
				{
					bsl.count = 0;
				}
			}
		}

		#region GetSkillG001005
		/// <summary>
		/// Counts active skills per name listed in STRG001005. FindAll runs only for the side
		/// effect of the increments, and its returned list is discarded.
		/// </summary>
		public List<int> GetSkillG001005()
		{
			int idx;
			List<int> retlst = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRG001005.Count, 0);
			skill.FindAll(a => { if ((idx = HDDataSetDef.STRG001005.FindIndex(b => (b == a.name))) > -1 && a.execActive) { return (((retlst[idx]++) > 0)?true:false); } return false; });
			return retlst;
		}
		#endregion

        #region GetSkillJ001007
        public List<int> GetSkillJ001007()
        {
            int idx;
            List<int> retlst = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRJ001007.Count, 0);
            skill.FindAll(a => { if ((idx = HDDataSetDef.STRJ001007.FindIndex(b => (b == a.name))) > -1 && a.execActive) { return (((retlst[idx]++) > 0) ? true : false); } return false; });
            return retlst;
        }
        #endregion

        #region GetAttackSkill

        public List<int> GetAttackSkill()
		{
			int idx;
			List<int> retlst = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRCHECKATTACKSKILL.Count, 0);
			skill.FindAll(a => { if ((idx = HDDataSetDef.STRCHECKATTACKSKILL.FindIndex(b => (b == a.name))) > -1 && a.execActive) { return (((retlst[idx]++) > 0) ? true : false); } return false; });
			return retlst;
		}
		#endregion

		#region GetDeffenceSkill

		public List<int> GetDeffenceSkill()
		{
			int idx;
			List<int> retlst = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRCHECKDEFENCESKILL.Count, 0);
			skill.FindAll(a => { if ((idx = HDDataSetDef.STRCHECKDEFENCESKILL.FindIndex(b => (b == a.name))) > -1 && a.execActive) { return (((retlst[idx]++) > 0) ? true : false); } return false; });
			return retlst;
		}
		#endregion
		#region SetExecActive

		/// <summary>
		/// Calls SetExecActive on every skill in list order.
		/// </summary>
		public void SetExecActiveAll()
		{
			foreach (var sb in skill)
			{
				sb.SetExecActive();
			}
		}

		#endregion

		#region GetCountPassive
		/// <summary>
		/// powlst refers to the same list as countList, so the caller's list is updated directly.
		/// For each skill whose id is in checkStringList, its power is added and then COUNTPASSIVE
		/// is ORed into that entry.
		/// </summary>
		public void GetCountPassive(List<string> checkStringList, ref List<int> countList)
		{
			int idx;
			var powlst = countList;
			foreach (var sb in skill)
			{
				if ((idx = checkStringList.FindIndex(a => (a == sb.id))) > -1)
				{
					powlst[idx] += sb.power;
					powlst[idx] |= HDDataSetDef.COUNTPASSIVE;
				}
			}
		}
		/// <summary>
		/// Del runs for every id in STRTAGAILMENT2 even after one succeeds, because it is evaluated
		/// before ret. Returns true if any skill was removed.
		/// </summary>
		public bool DelAilment2()
		{
			bool ret = false;
			foreach (var st in HDDataSetDef.STRTAGAILMENT2)
			{
				ret = (Del(st) ? true : ret);
			}
			return ret;
		}
		#endregion
		#endregion
	}
}
