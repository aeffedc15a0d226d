/*
 * Six treatment skills share one pattern: when execActive is set, execCalac only raises integer
 * flags to 1 on a battle record, for later battle code to read. Skill_G001 to Skill_G004 each set
 * one of CalcG001 to CalcG004 on divFrom.battle. Skill_G005 sets those four plus CalcG005 on the
 * same record. Skill_G006 instead sets CalcG006 on unitFrom.battle, so its flag belongs to one
 * unit rather than the division. The flags are assigned, not added, so a second run or several
 * holders in one division still leave the value at 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
    #region Gスキル：治療
    /// <summary>
    /// All six register as Passive with timing 計算時 and power 0. Power is never read in this file,
    /// so a loaded power value has no effect here.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_G001 : SkillBase
    {
        public Skill_G001()
        {
        }
        public override void setInfo()
        {
            this.id = "G001";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "解毒治療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "師団への状態異常「毒」を無効化。毒系の開幕継続ダメージを半減";

            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // Only power, count, dominion and index are copied. id, name, type, timing and comment
            // keep the values setInfo gave them, so setInfo is what fills those fields.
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


        /// <summary>
        /// Unlike the healing skills, there is no GetBattleCalcObj call here, so divFrom must
        /// already be set when execActive is true. A null divFrom would throw at the assignment.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                // Nothing in this file resets the flag to 0 once it is set.
                divFrom.battle.CalcG001 = 1;

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_G002 : SkillBase
    {
        public Skill_G002()
        {
        }
        public override void setInfo()
        {
            this.id = "G002";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "解呪治療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "師団への状態異常「呪い」を無効化";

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


        /// <summary>
        /// Follows the same pattern as Skill_G001, but raises only CalcG002.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                divFrom.battle.CalcG002 = 1;

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_G003 : SkillBase
    {
        public Skill_G003()
        {
        }
        public override void setInfo()
        {
            this.id = "G003";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "麻痺治療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "師団への状態異常「麻痺」を無効化";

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


        /// <summary>
        /// Follows the same pattern as Skill_G001, but raises only CalcG003.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                divFrom.battle.CalcG003 = 1;

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_G004 : SkillBase
    {
        public Skill_G004()
        {
        }
        public override void setInfo()
        {
            this.id = "G004";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "削減治療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "師団への状態異常「削減・解除」を無効化";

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


        /// <summary>
        /// Follows the same pattern as Skill_G001, but raises only CalcG004.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                divFrom.battle.CalcG004 = 1;

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_G005 : SkillBase
    {
        public Skill_G005()
        {
        }
        public override void setInfo()
        {
            this.id = "G005";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "絶対治療";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            // The comment string lists five effects, and execCalac below raises one flag for each.
            this.comment = "師団への毒・麻痺・呪い・削減・解除の効果を無効化";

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


        /// <summary>
        /// One call has the combined effect of holding Skill_G001 through Skill_G004. It also sets
        /// CalcG005, which none of the single-ailment skills in this file set.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                //毒
                divFrom.battle.CalcG001 = 1;
                //呪い
                divFrom.battle.CalcG002 = 1;
                //麻痺
                divFrom.battle.CalcG003 = 1;
                //削減
                divFrom.battle.CalcG004 = 1;
                //解除
                divFrom.battle.CalcG005 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_G006 : SkillBase
    {
        public Skill_G006()
        {
        }
        public override void setInfo()
        {
            this.id = "G006";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "異常耐性";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "自身へのあらゆる状態異常を受けつけない";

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


        /// <summary>
        /// This is the only skill in this file that writes to the owning unit's record rather than
        /// the division's.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive) {

                // Reads unitFrom instead of divFrom, so unitFrom must be set whenever execActive
                // is true.
                this.unitFrom.battle.CalcG006 = 1;

            }
            return null;
        }
    }
    #endregion
}
