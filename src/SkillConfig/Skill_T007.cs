/*
 * Defines twenty passive support skills, T007 through T026, each a SkillBase subclass whose
 * setInfo fills fixed metadata and whose execCalac applies an effect to the units of the division
 * divFrom. Every execCalac follows one path. When execActive is true it calls
 * divFrom.battle.trick.SetAbility(divFrom) and checks that trickDiv indexes into
 * divFrom.battle.trickAbility. It then walks each index of divFrom.divs, acting only where
 * CheckAlive returns true. The effect either adds power plus the int-cast WIS_T of
 * assist[trickDiv] to a per-unit battle field, passes that sum to btlCalc.SkillExec20C, or
 * attaches a skill id through AddSkillsId. trickDiv is shared state, reset to -1 at the end of
 * each active run, so one selection drives one application.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
    /// <summary>
    /// スキルID T007 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T007 : SkillBase
    {
        /// <summary>
        /// Skill_T007 adds its amount to each living unit's battle.CalcE005_2. The constructor only
        /// chains to SkillBase; the per-skill values are assigned in setInfo.
        /// </summary>
        public Skill_T007() : base()
        {
        }

        /// <summary>
        /// Fills the fixed identity of the skill. power starts at 0, so until LoadSet copies a
        /// stored power, the amount added equals the int-cast WIS_T term alone.
        /// </summary>
        public override void setInfo()
        {
            id = "T007";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "砲撃結界Ｄ";
            power = 0;
            hierarchy = Hierarchy;
            // T007 is the only skill in this file whose timing is 開幕.
            timing = SkillTiming.開幕;
            comment = "前線師団に砲撃結界の支援を行う";
            // count starts at MAXCOUNT, and dominion and index start at -1, until LoadSet copies
            // stored values over them.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Copies the four per-instance values (power, count, dominion and index) from another
        /// SkillBase; id, name, type, timing and comment stay as setInfo set them. dat must be a
        /// SkillBase. Any other type makes the cast throw InvalidCastException, and a null dat
        /// casts to null and then throws NullReferenceException on the first member read.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        /// <summary>
        /// Returns the runtime type's full name, here "SkillConfig.Skill_T007". Because it uses
        /// GetType(), a subclass would report its own name rather than this one.
        /// </summary>
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        /// <summary>
        /// Applies the effect. The returned list is created empty and nothing is added to it, so
        /// callers receive an empty list on every path.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            // When execActive is false nothing happens and trickDiv is not reset either, so a
            // pending selection survives until an active run.
            if(execActive == true)
            {
                // SetAbility runs before the range check, so it is called on every active run,
                // even when trickDiv turns out to be out of range.
                divFrom.battle.trick.SetAbility(divFrom);

                // trickDiv must lie in 0..trickAbility.Count-1. A value of -1, which the reset
                // below leaves behind, skips the whole loop. With three entries, the values 0, 1
                // and 2 pass and 3 does not.
                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // Iterates by index over divFrom.divs and uses that same index for CheckAlive
                    // and divFrom.unit, so the collections are read in step.
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Each living unit gains power + (int)WIS_T on CalcE005_2; with power
                            // 2 and WIS_T 10, every living unit gets +12. Because this is +=, a
                            // second active run with a valid trickDiv stacks another 12 on top.
                            divFrom.unit[i].battle.CalcE005_2 += (power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T);
                        }
                    }
                }
                // Clears the selection so a later call does not apply the same assist entry again
                // unless trickDiv is set anew.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T008 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T008 : SkillBase
    {
        /// <summary>
        /// Skill_T008 follows the same path as T007 but adds to battle.CalcE001_2, and its timing
        /// is 継続 rather than 開幕.
        /// </summary>
        public Skill_T008() : base()
        {
        }

        public override void setInfo()
        {
            id = "T008";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "対術結界Ｄ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.継続;
            comment = "前線師団に対術結界の支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Same copy as every skill here: only power, count, dominion and index come from dat; a
        /// non-SkillBase dat throws on the cast.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        /// <summary>
        /// Like T007, this run does not call GetBattleCalcObj; it only writes a per-unit field and
        /// returns an empty list.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                // SetAbility is called before trickDiv is validated, as in every skill of this
                // file.
                divFrom.battle.trick.SetAbility(divFrom);

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Example: with power 0 and WIS_T 7, CalcE001_2 of each living unit
                            // rises by 7, while slots for which CheckAlive is false keep their
                            // current value.
                            divFrom.unit[i].battle.CalcE001_2 += (power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T);
                        }
                    }
                }
                // Resetting here means the next active run does nothing until trickDiv is set
                // again.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T009 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T009 : SkillBase
    {
        /// <summary>
        /// Skill_T009 routes its amount through btlCalc.SkillExec20C for each living unit instead
        /// of writing a field, and skips units by tribe.
        /// </summary>
        public Skill_T009() : base()
        {
        }

        public override void setInfo()
        {
            id = "T009";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "全体治癒Ｈ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.継続;
            comment = "前線師団に全体治癒の支援回復を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                // GetBattleCalcObj is called before the loop that uses btlCalc, and it runs on
                // every active run, even when trickDiv is out of range.
                GetBattleCalcObj();

                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // A unit whose tribe gives true from NTCompareStr("死") is skipped with
                            // continue; all other living units reach the call below.
                            if(divFrom.unit[i].tribe.NTCompareStr("死") == true) continue;
                            // Passes the target unit, the division, unitFrom, this skill's timing
                            // and id, the selected trickAbility entry's wis and hp, false, and
                            // power + (int)WIS_T. The same trickDiv indexes both trickAbility and
                            // assist.
                            btlCalc.SkillExec20C(divFrom.unit[i], divFrom, unitFrom, timing, id, divFrom.battle.trickAbility[trickDiv].wis, divFrom.battle.trickAbility[trickDiv].hp, false
                                , power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T);
                        }
                    }
                }
                // Reset as in the other skills, after the loop and only on active runs.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T010 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T010 : SkillBase
    {
        /// <summary>
        /// Skill_T010 makes the same SkillExec20C call as T009 with the tribe test turned around:
        /// only living units for which NTCompareStr("魔", "死") returns true are processed.
        /// </summary>
        public Skill_T010() : base()
        {
        }

        public override void setInfo()
        {
            id = "T010";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "魔族医療Ｈ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.継続;
            comment = "前線師団に魔族医療の支援回復を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                // btlCalc is prepared here, before the loop, because the loop calls it.
                GetBattleCalcObj();

                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // There is no continue here. The call happens only when NTCompareStr
                            // with both literals returns true, and any other unit is passed over
                            // with nothing done.
                            if(divFrom.unit[i].tribe.NTCompareStr("魔", "死") == true) btlCalc.SkillExec20C(divFrom.unit[i], divFrom, unitFrom, timing, id, divFrom.battle.trickAbility[trickDiv].wis, divFrom.battle.trickAbility[trickDiv].hp, false
                                , power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T);
                        }
                    }
                }
                // Clears the selection whether or not any unit matched the tribe test.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T011 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T011 : SkillBase
    {
        /// <summary>
        /// Skill_T011 makes the same SkillExec20C call as T009 and T010, but with no tribe test, so
        /// every living unit is processed.
        /// </summary>
        public Skill_T011() : base()
        {
        }

        public override void setInfo()
        {
            id = "T011";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "平等治癒Ｈ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.継続;
            comment = "前線師団に平等治癒の支援回復を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // For a division with five slots, four of them alive, SkillExec20C
                            // runs four times, each time with the same wis, hp and amount taken
                            // from the one trickDiv entry.
                            btlCalc.SkillExec20C(divFrom.unit[i], divFrom, unitFrom, timing, id, divFrom.battle.trickAbility[trickDiv].wis, divFrom.battle.trickAbility[trickDiv].hp, false
                                , power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T);
                        }
                    }
                }
                // The reset also runs when the range check failed, so an out-of-range trickDiv is
                // discarded too.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T012 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T012 : SkillBase
    {
        /// <summary>
        /// Skill_T012 adds one shared amount to battle.CalcJ008, and it is the only class in this
        /// file that writes a Debug.Log line per unit.
        /// </summary>
        public Skill_T012() : base()
        {
        }

        public override void setInfo()
        {
            id = "T012";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "特攻防御Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            // Timing 計算時 is shared by T012 to T016 and by T020 to T022.
            timing = SkillTiming.計算時;
            comment = "前線師団に特攻防御の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // The amount is computed once from the selected assist entry and reused for
                    // every unit. For example, power 5 and WIS_T 20 give val 25 for all living
                    // units.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            divFrom.unit[i].battle.CalcJ008 += val;
                            // Logs the unit's unique, the amount added and the CalcJ008 total
                            // after the add. With a prior total of 10 and val 25, the line ends
                            // with J008=35.
                            Debug.Log(divFrom.unit[i].unique + ".特攻防御Ｃ=" + val + " J008=" + divFrom.unit[i].battle.CalcJ008);
                        }
                    }
                }
                // Reset after logging, so the next active run needs a fresh trickDiv.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T013 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T013 : SkillBase
    {
        /// <summary>
        /// Skill_T013 adds the shared val to battle.CalcJ009 of each living unit. Its timing and
        /// the rest of its path match T012, without logging.
        /// </summary>
        public Skill_T013() : base()
        {
        }

        public override void setInfo()
        {
            id = "T013";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "パリングＣ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団にパリングの防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // With power 0, val equals (int)WIS_T, so the field changes only by the assist
                    // value; for example, WIS_T 8 adds 8.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // The += accumulates, so repeated active runs with valid selections
                            // keep raising CalcJ009.
                            divFrom.unit[i].battle.CalcJ009 += val;
                        }
                    }
                }
                // Only reached on active runs; an inactive call leaves trickDiv untouched.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T014 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T014 : SkillBase
    {
        /// <summary>
        /// Skill_T014 applies the same single computed val, this time to battle.CalcJ010.
        /// </summary>
        public Skill_T014() : base()
        {
        }

        public override void setInfo()
        {
            id = "T014";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "イベイドＣ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団にイベイドの防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // Computed once, inside the range check, so an invalid trickDiv never reads
                    // assist.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Example: power 3 and WIS_T 6 give val 9, added to CalcJ010 of each
                            // unit for which CheckAlive(i) is true.
                            divFrom.unit[i].battle.CalcJ010 += val;
                        }
                    }
                }
                // Reset as in the other skills.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T015 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T015 : SkillBase
    {
        /// <summary>
        /// Skill_T015 applies val to battle.CalcJ014 of each living unit, with timing 計算時.
        /// </summary>
        public Skill_T015() : base()
        {
        }

        public override void setInfo()
        {
            id = "T015";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "堅守体躯Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に堅守体躯の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // val is fixed for the whole loop; every living unit receives the same
                    // increase.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // A slot that is not alive is skipped, so two living units out of
                            // three each get +val and the third is unchanged.
                            divFrom.unit[i].battle.CalcJ014 += val;
                        }
                    }
                }
                // Clears trickDiv after applying.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T016 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T016 : SkillBase
    {
        /// <summary>
        /// Skill_T016 applies val to battle.CalcJ017 of each living unit, following the T012
        /// pattern without logging.
        /// </summary>
        public Skill_T016() : base()
        {
        }

        public override void setInfo()
        {
            id = "T016";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "竜鱗守護Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に竜鱗守護の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // power + (int)WIS_T; with power 1 and WIS_T 14, val is 15.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Adds, not sets, so any value already in CalcJ017 is kept and
                            // increased.
                            divFrom.unit[i].battle.CalcJ017 += val;
                        }
                    }
                }
                // Reset for the next selection.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T017 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T017 : SkillBase
    {
        /// <summary>
        /// Skill_T017 writes no battle field. Instead it attaches skill id "J018" to each living
        /// unit through AddSkillsId, carrying the computed amount.
        /// </summary>
        public Skill_T017() : base()
        {
        }

        public override void setInfo()
        {
            id = "T017";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "リカバリＣ";
            power = 0;
            hierarchy = Hierarchy;
            // Timing 初期化 is shared by T017, T018 and T019, the three skills that attach skill ids.
            timing = SkillTiming.初期化;
            comment = "前線師団にリカバリの防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // The amount is computed once before the loop, as in the field-writing skills.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Passes "J018", val, the unit's own index, divFrom.dominions and
                            // MAXCOUNT. Every living unit gets the same val, for example 9 when
                            // power is 4 and WIS_T is 5.
                            divFrom.unit[i].skills.AddSkillsId("J018", val, divFrom.unit[i].index, divFrom.dominions, MAXCOUNT);
                        }
                    }
                }
                // Reset so the grant does not repeat without a new trickDiv.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T018 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T018 : SkillBase
    {
        /// <summary>
        /// Skill_T018 attaches "J019" with a fixed 0 in place of an amount, so neither power nor
        /// WIS_T affects what is granted.
        /// </summary>
        public Skill_T018() : base()
        {
        }

        public override void setInfo()
        {
            id = "T018";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "兵士運搬Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に兵士運搬の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                // The range check still gates the grant: with trickDiv at -1 no unit receives
                // J019, even though no assist entry is read here.
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // The arguments match T017 apart from the id and the literal 0 in
                            // place of val.
                            divFrom.unit[i].skills.AddSkillsId("J019", 0, divFrom.unit[i].index, divFrom.dominions, MAXCOUNT);
                        }
                    }
                }
                // Cleared as in the other skills.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T019 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T019 : SkillBase
    {
        /// <summary>
        /// Skill_T019 mirrors T018, attaching "J020" with a fixed 0 to each living unit.
        /// </summary>
        public Skill_T019() : base()
        {
        }

        public override void setInfo()
        {
            id = "T019";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "地形無効Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に地形無効の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                // A valid trickDiv is required here too, though only its range matters for this
                // skill.
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Uses the unit's own index and divFrom.dominions, the same as T017
                            // and T018.
                            divFrom.unit[i].skills.AddSkillsId("J020", 0, divFrom.unit[i].index, divFrom.dominions, MAXCOUNT);
                        }
                    }
                }
                // Reset after the grant.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T020 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T020 : SkillBase
    {
        /// <summary>
        /// Skill_T020 adds val to battle.CalcJ021 of each living unit, with timing 計算時.
        /// </summary>
        public Skill_T020() : base()
        {
        }

        public override void setInfo()
        {
            id = "T020";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "必殺耐性Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に必殺耐性の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // With power 0 and WIS_T 11, val is 11.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Accumulates into CalcJ021 with +=.
                            divFrom.unit[i].battle.CalcJ021 += val;
                        }
                    }
                }
                // Clears the selection.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T021 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T021 : SkillBase
    {
        /// <summary>
        /// Skill_T021 adds val to battle.CalcJ022 of each living unit, the same path as T020.
        /// </summary>
        public Skill_T021() : base()
        {
        }

        public override void setInfo()
        {
            id = "T021";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "致命耐性Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に致命耐性の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // One val serves every unit in the loop.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Only units for which CheckAlive(i) is true are changed.
                            divFrom.unit[i].battle.CalcJ022 += val;
                        }
                    }
                }
                // Reset as elsewhere.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T022 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T022 : SkillBase
    {
        /// <summary>
        /// Skill_T022 adds val to battle.CalcJ023 of each living unit; it is the last skill here
        /// with timing 計算時.
        /// </summary>
        public Skill_T022() : base()
        {
        }

        public override void setInfo()
        {
            id = "T022";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "自爆障壁Ｃ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に自爆障壁の防御支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // Example: power 2 and WIS_T 3 give val 5.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Stacks onto any existing CalcJ023 value.
                            divFrom.unit[i].battle.CalcJ023 += val;
                        }
                    }
                }
                // Cleared after the loop.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T023 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T023 : SkillBase
    {
        /// <summary>
        /// Skill_T023 adds val to battle.CalcL1 of each living unit. It is the first of the four
        /// skills with timing オール.
        /// </summary>
        public Skill_T023() : base()
        {
        }

        public override void setInfo()
        {
            id = "T023";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "師団活性Ｂ";
            power = 0;
            hierarchy = Hierarchy;
            // Timing オール is shared by T023 to T026.
            timing = SkillTiming.オール;
            comment = "前線師団に師団活性の能力支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // val is power + (int)WIS_T from the selected assist entry.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // With val 6 and three living units, each unit's CalcL1 rises by 6.
                            divFrom.unit[i].battle.CalcL1 += val;
                        }
                    }
                }
                // Reset for the next selection.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T024 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T024 : SkillBase
    {
        /// <summary>
        /// Skill_T024 adds val to battle.CalcL031 of each living unit, with timing オール.
        /// </summary>
        public Skill_T024() : base()
        {
        }

        public override void setInfo()
        {
            id = "T024";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "攻撃布陣Ｂ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.オール;
            comment = "前線師団に攻撃布陣の能力支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // Computed only after trickDiv passes the range check.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Accumulates with +=, so repeated valid runs stack.
                            divFrom.unit[i].battle.CalcL031 += val;
                        }
                    }
                }
                // Clears trickDiv.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T025 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T025 : SkillBase
    {
        /// <summary>
        /// Skill_T025 adds val to battle.CalcL032 of each living unit, with timing オール.
        /// </summary>
        public Skill_T025() : base()
        {
        }

        public override void setInfo()
        {
            id = "T025";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "防御布陣Ｂ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.オール;
            // Its execCalac changes nothing per unit besides CalcL032.
            comment = "前線師団に防御布陣の能力支援を行う。庇う効果はない";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // The same val goes to every living unit.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // A unit that is not alive keeps its CalcL032 unchanged.
                            divFrom.unit[i].battle.CalcL032 += val;
                        }
                    }
                }
                // Reset as in the other skills.
                trickDiv = -1;
            }
            return buildStr;
        }
    }

    /// <summary>
    /// スキルID T026 定義
    /// </summary>
    [System.Serializable]
    [SkillClassSetup()]
    public class Skill_T026 : SkillBase
    {
        /// <summary>
        /// Skill_T026 adds val to battle.CalcL033 of each living unit; it is the last of the オール
        /// skills.
        /// </summary>
        public Skill_T026() : base()
        {
        }

        public override void setInfo()
        {
            id = "T026";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "速度布陣Ｂ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.オール;
            comment = "前線師団に速度布陣の能力支援を行う";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase src = (SkillBase)dat;
            this.power = src.power;
            this.count = src.count;
            this.dominion = src.dominion;
            this.index = src.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> buildStr = new List<string>();

            if(execActive == true)
            {
                divFrom.battle.trick.SetAbility(divFrom);
                GetBattleCalcObj();

                if(trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // With power 0 and WIS_T 4, val is 4.
                    int val = power + (int)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == true)
                        {
                            // Adds to CalcL033 rather than replacing it.
                            divFrom.unit[i].battle.CalcL033 += val;
                        }
                    }
                }
                // Clears the selection so the next active run needs a new trickDiv.
                trickDiv = -1;
            }
            return buildStr;
        }
    }
}
