/*
 * Defines battle skills, each derived from SkillBase and marked with SkillClassSetup, that share
 * one pattern. setInfo writes a skill's fixed identity and starting values, LoadSet copies the
 * four tunable values from a stored skill, GetTypeName reports the runtime class name, and
 * execCalac applies the effect only while execActive is true. The passive T-series skills run the
 * trick setup and GetBattleCalcObj first, then, if trickDiv names a valid slot, grant an ability
 * or add a value to every living unit of divFrom, and finally reset trickDiv to -1. The active
 * TCS-series skills pick targets through divFrom.SetSelectTarget and add damage to or subtract
 * recovery from each unit's BattleDamages, or hand the work to btlCalc.TacticsSpecials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
    /// <summary>
    /// Passive T048 runs at the 初期化 timing and gives each living unit of the acting division the
    /// skill id "G005" with no strength value, provided trickDiv points at a valid trick slot.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T048 : SkillConfig.SkillBase
    {
        public Skill_T048()
            : base()
        {
        }

        /// <summary>
        /// Writes the fixed identity of the skill. power starts at 0 and count at
        /// SkillBase.MAXCOUNT, while dominion and index start at -1 and keep that value until
        /// LoadSet copies stored ones over them.
        /// </summary>
        public override void setInfo()
        {
            id = "T048";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "絶対治療Ｐ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "攻撃師団に絶対治療を追加する";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Restores per-instance values from a stored skill. Only power, count, dominion and index
        /// are copied, so id, name, timing and comment keep what setInfo wrote. The cast throws
        /// InvalidCastException when dat is not a SkillBase, and a null dat fails on the first
        /// field read.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        /// <summary>
        /// Reports the runtime type's full name, so this class returns "SkillConfig.Skill_T048"; a
        /// subclass would report its own name instead.
        /// </summary>
        public override string GetTypeName()
        {
			return this.GetType().FullName;
       }

        /// <summary>
        /// The returned list is empty on every path; the effect is the change made to the units.
        /// Nothing happens unless execActive is true.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                // This call comes after the trick setup and before trickDiv is read, so the range
                // check below sees whatever state those two calls leave behind.
                GetBattleCalcObj();
                // Acts only when trickDiv is a usable slot: the value -1, or any value at or past
                // trickAbility.Count, skips the grant. With three entries, trickDiv 0 to 2 pass
                // and 3 does not.
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // The loop runs over the indexes of divs and uses the same index into unit, so
                    // unit has to be at least as long as divs.
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        // Positions that fail CheckAlive are skipped and gain nothing.
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Grants by id with no strength argument, unlike T051 to T054, which pass
                        // a computed buff.
                        divFrom.unit[i].skills.AddSkillsId("G005");
                    }
                }
                // trickDiv is cleared after every active run, even when the check failed. A later
                // call therefore acts only if trickDiv is set again before the range check.
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T049 runs at 初期化 and grants the named ability "側面攻撃" to each living unit, with a
    /// strength equal to power plus the trick assist value.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T049 : SkillBase
    {
        public Skill_T049()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T049";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "側面攻撃Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に側面攻撃の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Uses the same copy rule as every class here. A stored power replaces the 0 from setInfo,
        /// and that power then feeds the buff in execCalac.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();

                // Uses the same slot guard as T048. When trickDiv is outside the valid range, no
                // unit is touched and only the reset below runs.
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // buff is power plus the assist entry's WIS_T converted to Int32, and it is
                    // computed once for all units. With power 5 and WIS_T 12, every living unit
                    // gets 17.
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Grants by name and passes buff as the strength, so each living unit
                        // receives the same value.
                        divFrom.unit[i].skills.AddSkillsName("側面攻撃", buff);
                    }
                }
                // Reset so that the slot from this run is not reused by a later call.
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T050 runs at 初期化 and grants the named ability "遠隔攻撃" to each living unit of the
    /// acting division when the trick slot is valid.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T050 : SkillBase
    {
        public Skill_T050()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T050";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "遠隔攻撃Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に遠隔攻撃の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Copies the four tunable fields from the stored skill; the rest stays as setInfo left it.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // The grant is by name, with no strength argument.
                        divFrom.unit[i].skills.AddSkillsName("遠隔攻撃");
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T051 runs at 初期化 and grants skill id "I007" to each living unit, with power plus the
    /// assist WIS_T as its strength.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T051 : SkillBase
    {
        public Skill_T051()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T051";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "確率追撃Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に確率追撃の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Power loaded here is the base that the assist value is added to in execCalac.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // With the default power 0 and a WIS_T of 8, buff is 8, so the grant strength
                    // comes only from the trick assist.
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Unlike T048, the id grant carries the buff value as its strength.
                        divFrom.unit[i].skills.AddSkillsId("I007", buff);
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T052 follows the same path as T051 but grants skill id "I008" with the buff
    /// strength.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T052 : SkillBase
    {
        public Skill_T052()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T052";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "必殺増加Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に必殺増加の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // buff is built from the same parts as in T051: the loaded power plus the
                    // WIS_T of the assist entry at trickDiv.
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Every living unit receives "I008" at the same strength; dead positions
                        // were skipped just above.
                        divFrom.unit[i].skills.AddSkillsId("I008", buff);
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T053 follows the same path as T051 but grants skill id "I010" with the buff
    /// strength.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T053 : SkillBase
    {
        public Skill_T053()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T053";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "次元斬撃Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に次元斬撃の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // The grant goes to unit[i] at the same index that passed CheckAlive.
                        divFrom.unit[i].skills.AddSkillsId("I010", buff);
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T054 follows the same path as T051 but grants skill id "I011" with the buff
    /// strength.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T054 : SkillBase
    {
        public Skill_T054()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "T054";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "致命必殺Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.初期化;
            comment = "前線師団に致命必殺の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Same four-field restore as the other skills; a null or non-SkillBase dat throws before
        /// any field is set.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Each run calls AddSkillsId once per living unit with the shared buff.
                        divFrom.unit[i].skills.AddSkillsId("I011", buff);
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T055 runs each ラウンド. Instead of granting a skill, it adds the buff straight into
    /// each living unit's battle.CalcI012.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T055 : SkillConfig.SkillBase
    {
        public Skill_T055()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "T055";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "カブト割Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "前線師団にカブト割の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        /// <summary>
        /// Because this skill runs each round, every active run with a valid slot adds to the same
        /// counter again.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // With power 2 and WIS_T 10, buff is 12 for this run.
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // += accumulates: two valid runs with buff 12 leave CalcI012 24 higher,
                        // since nothing here resets it.
                        divFrom.unit[i].battle.CalcI012 += buff;
                    }
                }
                // Cleared so that the next round only adds if trickDiv is set again.
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T056 runs at the 計算時 timing and adds the buff into each living unit's
    /// battle.CalcI013.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T056 : SkillConfig.SkillBase
    {
        public Skill_T056()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "T056";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "自決自爆Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算時;
            comment = "前線師団に自決自爆の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    // Same buff formula as the other A-series skills: loaded power plus the
                    // converted WIS_T.
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Adds to the current value rather than overwriting it, so repeated runs
                        // stack.
                        divFrom.unit[i].battle.CalcI013 += buff;
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T057 runs each ラウンド and adds the buff into each living unit's battle.CalcI015.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T057 : SkillConfig.SkillBase
    {
        public Skill_T057()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "T057";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "全力攻撃Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "前線師団に全力攻撃の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Each living unit's CalcI015 rises by buff on every valid run.
                        divFrom.unit[i].battle.CalcI015 += buff;
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T058 runs each ラウンド and adds the buff into each living unit's battle.CalcI016.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T058 : SkillConfig.SkillBase
    {
        public Skill_T058()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "T058";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "反撃耐性Ａ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "前線師団に反撃耐性の能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    Int32 buff = power + (Int32)divFrom.battle.trick.assist[trickDiv].WIS_T;            // 威力向上分のﾊﾞﾌ効果を付与する
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Each living unit's CalcI016 rises by buff on every valid run.
                        divFrom.unit[i].battle.CalcI016 += buff;
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive T059 runs each ラウンド and adds its own power into each living unit's battle.CalcI018.
    /// The valid trick slot only gates the step and does not change the amount.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_T059 : SkillConfig.SkillBase
    {
        public Skill_T059()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "T059";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "心核穿ちＡ";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "前線師団に心核穿ちの能力支援を行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // トリック設定を読み込む
                divFrom.battle.trick.SetAbility(divFrom);

                GetBattleCalcObj();
                // The slot still has to be valid even though no assist value is read in this
                // skill.
                if (trickDiv > -1 && trickDiv < divFrom.battle.trickAbility.Count)
                {
                    for (int i = 0; i < divFrom.divs.Length; i++)
                    {
                        if (divFrom.CheckAlive(i) == false)
                            continue;
                        // Adds power alone. With power 6, each living unit's CalcI018 rises by 6
                        // per run; with the default power 0 it does not change.
                        divFrom.unit[i].battle.CalcI018 += power;
                    }
                }
                trickDiv = -1;
            }
            return retString;
        }
    }



    /// <summary>
    /// Passive U001 with timing 開幕. Its setInfo, LoadSet and GetTypeName follow the same pattern as
    /// the T-series classes.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_U001 : SkillConfig.SkillBase
    {
        public Skill_U001()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "U001";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "火炎砲弾";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            comment = "敵師団に、火属性のダメージ。種族属性「炎」に対しては効果がない。障壁、結界、吸収、反射で効果が軽減される";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        /// <summary>
        /// Restores power, count, dominion and index from the stored skill.
        /// </summary>
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive V001 with timing 開幕. Its name and comment text match U001, but its id is "V001", so
    /// lookups by id tell them apart.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_V001 : SkillBase
    {
        public Skill_V001()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "V001";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "火炎砲弾";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            comment = "敵師団に、火属性のダメージ。種族属性「炎」に対しては効果がない。障壁、結界、吸収、反射で効果が軽減される";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
            }
            return retString;
        }
    }

    /// <summary>
    /// Passive W001 with timing 開幕. It shares the name and comment of U001 and V001 and differs
    /// only in id.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_W001 : SkillBase
    {
        public Skill_W001()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "W001";
            type = SkillType.Passive;
            mode = SkillMode.Skill;
            name = "火炎砲弾";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.開幕;
            comment = "敵師団に、火属性のダメージ。種族属性「炎」に対しては効果がない。障壁、結界、吸収、反射で効果が軽減される";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
            }
            return retString;
        }
    }


    /// <summary>
    /// Active TCS000 fires right after charging. It selects targets on the side opposite the caster
    /// and adds computed tactics damage to each living target's BattleDamages.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS000 : SkillBase
    {
        public Skill_TCS000()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS000";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "攻撃";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象にダメージを与える。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        /// <summary>
        /// When active, the result list holds the single entry "Damages"; otherwise the list is
        /// empty.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                // Logs name, id, power and target each time the skill fires; the <b> tags make the
                // line bold in the Unity console.
                Debug.Log("<b>" + name + " ID=" + id + " pow=" + power + " target=" + target + "</b>");
                // This runs before btlCalc is used in the target selection and damage steps below.
                GetBattleCalcObj();

                // divF and unitF receive, through out parameters, the division and unit list
                // chosen by SetSelectTarget.
                DataSet.DivisionData divF;
                List<DataSet.UnitData> unitF;
                // Targets the other side. For dominions 0 it passes battleDivision[1] with
                // Player2EnemyTarget; for any other value it passes battleDivision[0] with
                // Enemy2PlayerTarget. index goes through GetDivsIndex first, and timing is passed
                // along.
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[1] : btlCalc.battleDivision[0], target
                    , divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? btlCalc.Player2EnemyTarget : btlCalc.Enemy2PlayerTarget, out divF, out unitF, timing);

                // 戦闘時行動ベース値計算
                btlCalc.CalcO003004(divF);                 // フロントラインを決める

                foreach (DataSet.UnitData o in unitF)                   // 全滅時処理等を含めてカット
                {
                    // Dead units are skipped, so they take no new damage.
                    if (o.DEATH == true)
                        continue;

                    // Logs each hit unit's location and unique value.
                    Debug.Log("Loc=" + o.location + " name:" + o.unique);
                    // += stacks this hit on top of damage already recorded. unitFrom is the
                    // attacker, and attribute and power feed the damage calculation for the target
                    // o in division divF.
                    o.battle.BattleDamages += btlCalc.GetTacticsDamage(unitFrom, divF, o, attribute, power);
                }
                // "Damages" is added even when unitF held no living units.
                retString.Add("Damages");
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS010 fires right after charging and heals targets on the caster's own side by
    /// subtracting recovery from BattleDamages.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS010 : SkillBase
    {
        public Skill_TCS010()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS010";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "回復";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象を回復する。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();

                DataSet.DivisionData divF;
                List<DataSet.UnitData> unitF;
                // This is the TCS000 call with the sides swapped: dominions 0 picks
                // battleDivision[0] with Enemy2PlayerTarget, and any other value picks
                // battleDivision[1] with Player2EnemyTarget.
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[0] : btlCalc.battleDivision[1], target
                    , divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? btlCalc.Enemy2PlayerTarget : btlCalc.Player2EnemyTarget, out divF, out unitF, timing);

                foreach (DataSet.UnitData o in unitF)                   // 全滅時処理等を含めてカット
                {
                    // Dead units are skipped; reviving them is left to TCS011.
                    if (o.DEATH == true)
                        continue;
                    // Damage and healing share one counter. With 30 damage recorded and 12
                    // recovery it ends at 18, and nothing here stops it from going below zero.
                    o.battle.BattleDamages -= btlCalc.GetTacticsRecovery(unitFrom, divF, o, attribute, power);
                }
                retString.Add("Damages");
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS011 fires right after charging and heals own-side targets; a target that is dead
    /// is also flagged for revival.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS011 : SkillBase
    {
        public Skill_TCS011()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS011";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "蘇生";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍死亡した対象を蘇生し、回復する。生存している場合は回復のみ行う";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }
        /// <summary>
        /// Target selection is the same as in TCS010, but the loop below skips no one.
        /// </summary>
        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();

                DataSet.DivisionData divF;
                List<DataSet.UnitData> unitF;
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[0] : btlCalc.battleDivision[1], target
                    , divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? btlCalc.Enemy2PlayerTarget : btlCalc.Player2EnemyTarget, out divF, out unitF, timing);

                // Unlike TCS010, dead units are included, so they receive the recovery too.
                foreach (DataSet.UnitData o in unitF)
                {
                    // Recovery is applied before the death check, so a revived unit starts with
                    // its recorded damage already reduced.
                    o.battle.BattleDamages -= btlCalc.GetTacticsRecovery(unitFrom, divF, o, attribute, power);
                    // DEATH is read after the healing. Only dead units get Resuscitation set to 1;
                    // living ones are healed and nothing else.
                    if (o.DEATH == true)
                      o.battle.Resuscitation = 1; 
                }
                retString.Add("Damages");
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS020 fires right after charging and hands the whole effect to
    /// btlCalc.TacticsSpecials.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS020 : SkillBase
    {
        public Skill_TCS020()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS020";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "男性特攻";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営に威力値分の男性特攻を付与する。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();
                // id and name are passed along with power, target, index and timing, so
                // TacticsSpecials can tell which special is firing. Its returned string becomes
                // the only list entry.
                retString.Add(btlCalc.TacticsSpecials(divFrom, unitFrom, id, name, power, target, index, timing));
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS021 is identical to TCS020 except for its id, name and comment text.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS021 : SkillBase
    {
        public Skill_TCS021()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS021";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "女性特攻";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営に威力値分の女性特攻を付与する。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();
                // The different id and name passed here are all that separate this effect from
                // TCS020.
                retString.Add(btlCalc.TacticsSpecials(divFrom, unitFrom, id, name, power, target, index, timing));
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS022 is identical to TCS020 except for its id, name and comment text.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS022 : SkillBase
    {
        public Skill_TCS022()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS022";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "人間特攻";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営に威力値分の人間特攻を付与する。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();
                // The string from TacticsSpecials is returned as the single entry when the skill
                // is active.
                retString.Add(btlCalc.TacticsSpecials(divFrom, unitFrom, id, name, power, target, index, timing));
            }
            return retString;
        }
    }

    /// <summary>
    /// Active TCS023 is identical to TCS020 except for its id, name and comment text.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS023 : SkillBase
    {
        public Skill_TCS023()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "TCS023";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "魔族特攻";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営に威力値分の魔族特攻を付与する。";

            count = SkillBase.MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase tr = (SkillBase)dat;
            power = tr.power;
            count = tr.count;
            dominion = tr.dominion;
            index = tr.index;
        }
        public override string GetTypeName()
        {
			return this.GetType().FullName;
        }

        public override List<string> execCalac()
        {
            List<string> retString = new List<string>();
            if (execActive)
            {
                GetBattleCalcObj();
                // GetBattleCalcObj runs first so that btlCalc is ready for the TacticsSpecials
                // call on the next line.
                retString.Add(btlCalc.TacticsSpecials(divFrom, unitFrom, id, name, power, target, index, timing));
            }
            return retString;
        }
    }
    

}
