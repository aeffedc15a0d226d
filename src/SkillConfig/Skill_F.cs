/*
 * Three passive healing skills share one pattern: each registers its settings in setInfo and
 * restores saved state in LoadSet, and when execActive is set, its execCalac heals through
 * btlCalc.SkillHeeling. Skill_F005 walks every division slot on the owner's side and heals each
 * living unit whose tribe passes a check against two tribe strings. Skill_F006 and Skill_F007 heal
 * only the owning unit, and they differ only in which weekTime.time value makes them return early.
 * Every execCalac returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
    #region Fスキル：パッシブ２
    [Serializable]
    [SkillClassSetup]
    public class Skill_F005 : SkillBase
    {
        public Skill_F005()
        {
        }
        public override void setInfo()
        {
            this.id = "F005";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "魔族医療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.継続;
            this.comment = "種族「魔・死」を持つ味方のＨＰ継続回復。封印呪い無効";

            // count starts at MAXCOUNT, and dominion and index start at -1; LoadSet overwrites
            // these and power with saved values.
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // The cast throws InvalidCastException when dat is not a SkillBase. A null dat passes
            // the cast but then fails on dt.power with a NullReferenceException.
            SkillBase dt = (SkillBase) dat;
            power = dt.power;
            count = dt.count;
            dominion = dt.dominion;
            index = dt.index;
        }
        public override string GetTypeName()
        {
            // Reports the runtime type, for example "SkillConfig.Skill_F005", so each subclass
            // returns its own name without hard-coding it.
            return this.GetType().FullName;
        }


        public override List<String> execCalac()
        {
            if (this.execActive)
            {
                // Called before the loop and the heal call read divFrom, unitFrom and btlCalc.
                this.GetBattleCalcObj();
                // The bound comes from divs, but the body indexes unit[j] and calls CheckAlive(j),
                // so unit needs at least as many entries as divs.
                for (int j=0; j < divFrom.divs.Length; j++) {//師団ループ

                    if (!divFrom.CheckAlive(j)) { continue; }

                    Debug.Log(id + " " + name + "[" + power + "] 所持：" + unitFrom.unique + " 目標：" + divFrom.unit[j].unique);

                    // The heal amount is power, which setInfo leaves at 0 until LoadSet copies a
                    // saved value.
                    if (divFrom.unit[j].tribe.NTCompareStr("魔", "死")) {
                        btlCalc.SkillHeeling(unitFrom, divFrom.unit[j], power, name);
                    }
                }

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_F006 : SkillBase
    {
        public Skill_F006()
        {
        }
        public override void setInfo()
        {
            this.id = "F006";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "日中再生";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.継続;
            this.comment = "昼戦時、自分を継続回復。封印呪い無効";

            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase dt = (SkillBase)dat;
            power = dt.power;
            count = dt.count;
            dominion = dt.dominion;
            index = dt.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }


        public override List<String> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();

                // The log is written before the time check, so it appears even on calls that then
                // return without healing.
                Debug.Log(id + " " + name + "[" + power + "] 所持：" + unitFrom.unique + " 目標：" + unitFrom.unique);

                //昼戦
                if (gamedata.weekTime.time == 1) { return null; }
                // Reached only when weekTime.time is not 1; the owner is both the source and the
                // target of the heal.
                btlCalc.SkillHeeling(unitFrom, unitFrom, power, name);
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_F007 : SkillBase
    {
        public Skill_F007()
        {
        }
        public override void setInfo()
        {
            this.id = "F007";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "夜間再生";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.継続;
            this.comment = "夜戦時、自分を継続回復。封印呪い無効";

            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            SkillBase dt = (SkillBase)dat;
            power = dt.power;
            count = dt.count;
            dominion = dt.dominion;
            index = dt.index;
        }
        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }


        public override List<String> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();

                Debug.Log(id + " " + name + "[" + power + "] 所持：" + unitFrom.unique + " 目標：" + unitFrom.unique);

                //夜戦
                if (gamedata.weekTime.time == 0) { return null; }
                // This gate is the reverse of Skill_F006's. At time 0 only Skill_F006 heals, at
                // time 1 only Skill_F007 heals, and any other value lets both heal.
                btlCalc.SkillHeeling(unitFrom, unitFrom, power, name);
            }
            return null;
        }
    }

    #endregion
}
