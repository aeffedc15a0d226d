/*
 * Status-ailment skills record their effect, when execActive is set, on the owning unit's battle
 * record as CalcH fields for later battle code, and most return null. Two update styles are used.
 * CalcH003, CalcH004, CalcH006, CalcH009 to CalcH013, CalcH016, CalcH103, CalcH104 and CalcH106
 * grow by power, so repeated calls stack. CalcH005, CalcH007, CalcH008, CalcH014, CalcH015 and
 * CalcH105 are flags set to 1. Skill_H002 writes several fields in one call, the H1xx classes use
 * their own CalcH1xx fields, and Skill_H104 and Skill_H106 also change count. Skill_H001 and
 * Skill_H101 return an empty list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
    #region Hスキル：異常
    /// <summary>
    /// Registers with timing ラウンド, while most skills in this file use 計算時.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_H001 : SkillBase
    {
        public Skill_H001()
        {
        }
        public override void setInfo()
        {
            this.id = "H001";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "愚者の嘘";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.ラウンド;
            this.comment = "敵師団全体のスキルを、スキル値分削除させる。師団内で、最大値が適用される";

            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void LoadSet(object dat)
        {
            // Every LoadSet in this file copies the same four fields from a SkillBase, with the
            // same cast and null behavior. All other settings keep their setInfo values.
            SkillBase dt = (SkillBase)dat;
            power = dt.power;
            count = dt.count;
            dominion = dt.dominion;
            index = dt.index;
        }
        public override string GetTypeName()
        {
            // Returns the full runtime type name, for example "SkillConfig.Skill_H001".
            return this.GetType().FullName;
        }


        public override List<String> execCalac()
        {
            // A new empty list is returned on every call whether or not execActive is set. Callers
            // therefore get a non-null result here, where most sibling skills return null.
            List<String> txt = new List<String>();

            if (this.execActive)
            {
            }
            return txt;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H002 : SkillBase
    {
        public Skill_H002()
        {
        }
        public override void setInfo()
        {
            this.id = "H002";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "虹の毒撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "毒・呪い・麻痺・４種能力値削減効果を同時に付与する";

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
        /// The seven ailment fields are each updated in their own style. With power 5, one call
        /// adds 5 to CalcH003 and to CalcH009 through CalcH012, adds 2 to CalcH004, and sets
        /// CalcH005 to 1.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive)
            {

                this.unitFrom.battle.CalcH003 += power;//毒
                // The paralysis amount is a fixed 2, not power, so two calls add 4 even when power
                // is 0.
                this.unitFrom.battle.CalcH004 += 2;//麻痺
                // Assigned rather than added, so repeated calls leave the curse flag at 1.
                this.unitFrom.battle.CalcH005 = 1;//呪い
                // These four reductions are the same fields that Skill_H009 through Skill_H012
                // raise one at a time, so they sum on the same unit's record.
                this.unitFrom.battle.CalcH009 += power;//攻撃減少
                this.unitFrom.battle.CalcH010 += power;//防御減少
                this.unitFrom.battle.CalcH011 += power;//速度減少
                this.unitFrom.battle.CalcH012 += power;//知力減少

            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H003 : SkillBase
    {
        public Skill_H003()
        {
        }
        public override void setInfo()
        {
            this.id = "H003";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "毒化攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "敵に毒を与え、継続的に毒ダメージを与える。「死・毒・超」無効";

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
        /// The effect is written to unitFrom.battle, so it marks the attacker's record rather than
        /// a target's.
        /// </summary>
        public override List<String> execCalac()
        {
            if (this.execActive)
            {
                // Repeated calls stack: two calls at power 3 raise CalcH003 by 6.
                this.unitFrom.battle.CalcH003 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H004 : SkillBase
    {
        public Skill_H004()
        {
        }
        public override void setInfo()
        {
            this.id = "H004";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "麻痺攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "麻痺値を敵に与え、２たまると１行動スタン。「雷・超」無効";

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
                // Adds to the same field that Skill_H002 raises by a fixed 2. A unit holding both
                // therefore gets power plus 2 per round of calls.
                this.unitFrom.battle.CalcH004 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H005 : SkillBase
    {
        public Skill_H005()
        {
        }
        public override void setInfo()
        {
            this.id = "H005";
            this.type = SkillBase.SkillType.Passive;
            // mode is SkillMode.enemy and type is Passive, while most skills in this file use
            // SkillMode.Skill and Passive2.
            this.mode = SkillBase.SkillMode.enemy;
            this.name = "呪の一撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "敵に呪いを与え、回復を阻害する。「神・超」無効";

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
                // This is a flag, so the skill's power has no effect on what is stored.
                this.unitFrom.battle.CalcH005 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H006 : SkillBase
    {
        public Skill_H006()
        {
        }
        public override void setInfo()
        {
            this.id = "H006";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "魅了攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "ダメージ後、「男か女」を所持し、敵が逆の種族を所持時、魅了する。「炎・超」無効";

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
                // Grows by power, unlike the flag fields CalcH007 and CalcH008 written by the next
                // two skills.
                this.unitFrom.battle.CalcH006 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H007 : SkillBase
    {
        public Skill_H007()
        {
        }
        public override void setInfo()
        {
            this.id = "H007";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "封印攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "ダメージ後、対象に継続効果を封印する効果を与える。「超」無効";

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
                // Set to 1, so a unit that reaches this from several calls still ends with 1.
                this.unitFrom.battle.CalcH007 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H008 : SkillBase
    {
        public Skill_H008()
        {
        }
        public override void setInfo()
        {
            this.id = "H008";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "解除攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "活性・指揮などの能力値上昇効果を解除する状態異常を付与。「超」無効";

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
                // Follows the same flag pattern as Skill_H007, but on CalcH008.
                this.unitFrom.battle.CalcH008 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H009 : SkillBase
    {
        public Skill_H009()
        {
        }
        public override void setInfo()
        {
            this.id = "H009";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "攻撃削減";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "１回の攻撃ごとに、敵の攻撃値を削減する。「超」無効";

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
                // Skill_H009 through Skill_H012 each add power to one of the four stat-reduction
                // fields, which are also raised together by Skill_H002.
                this.unitFrom.battle.CalcH009 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H010 : SkillBase
    {
        public Skill_H010()
        {
        }
        public override void setInfo()
        {
            this.id = "H010";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "防御削減";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "１回の攻撃ごとに、敵の防御値を削減する。「超」無効";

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
                // Defense-reduction counter, matching the field that Skill_H002 raises alongside
                // the other three.
                this.unitFrom.battle.CalcH010 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H011 : SkillBase
    {
        public Skill_H011()
        {
        }
        public override void setInfo()
        {
            this.id = "H011";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "速度削減";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "１回の攻撃ごとに、敵の速度値を削減する。「超」無効";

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
                // Speed-reduction counter. Like the others, it grows by power on every active
                // call.
                this.unitFrom.battle.CalcH011 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H012 : SkillBase
    {
        public Skill_H012()
        {
        }
        public override void setInfo()
        {
            this.id = "H012";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "知力削減";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "１回の攻撃ごとに、敵の知力値を削減する。「超」無効";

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
                // Intelligence-reduction counter, completing the set of four.
                this.unitFrom.battle.CalcH012 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H013 : SkillBase
    {
        public Skill_H013()
        {
        }
        public override void setInfo()
        {
            this.id = "H013";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "吸血攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "ダメージを与えたとき、自己HP現在値のスキル％分を回復";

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
                // Stores the raw power value, so power 10 adds 10. Any conversion to a percentage
                // of HP is not done here.
                this.unitFrom.battle.CalcH013 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H014 : SkillBase
    {
        public Skill_H014()
        {
        }
        public override void setInfo()
        {
            this.id = "H014";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "複数異常";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            // Round-timed and of type Passive, like Skill_H001's timing. Its effect is a single
            // flag, not a counter.
            this.timing = SkillBase.SkillTiming.ラウンド;
            this.comment = "状態異常攻撃を攻撃対象全てに発生させる";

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
                // This is a flag, so power does not change the result.
                this.unitFrom.battle.CalcH014 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H015 : SkillBase
    {
        public Skill_H015()
        {
        }
        public override void setInfo()
        {
            this.id = "H015";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "反撃異常";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "状態異常攻撃を反撃対象に発生させる";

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
                // Follows the same flag pattern as Skill_H014, on CalcH015, with timing 計算時.
                this.unitFrom.battle.CalcH015 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H016 : SkillBase
    {
        public Skill_H016()
        {
        }
        public override void setInfo()
        {
            this.id = "H016";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "強制異常";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "攻撃対象の種族・スキル等の異常耐性を稀に無視。魅了・封印・吸血は含まず";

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
                // Unlike the flag-style Skill_H014 and Skill_H015, this adds power, so the stored
                // value keeps growing with each active call.
                this.unitFrom.battle.CalcH016 += power;
            }
            return null;
        }
    }
    #endregion


    #region
    /// <summary>
    /// Same settings, comment string and execCalac behavior as Skill_H001, under id H101.
    /// </summary>
    [Serializable]
    [SkillClassSetup]
    public class Skill_H101 : SkillBase
    {
        public Skill_H101()
        {
        }
        public override void setInfo()
        {
            this.id = "H101";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "愚者の嘘";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.ラウンド;
            this.comment = "敵師団全体のスキルを、スキル値分削除させる。師団内で、最大値が適用される";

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
            // As in Skill_H001, a fresh empty list is returned whether or not execActive is set.
            List<String> txt = new List<String>();

            if (this.execActive)
            {
            }
            return txt;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H103 : SkillBase
    {
        public Skill_H103()
        {
        }
        public override void setInfo()
        {
            this.id = "H103";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "毒化攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.継続;  //ラウンド中にダメージを与えるものは継続に変更
            this.comment = "敵に毒を与え、継続的に毒ダメージを与える。「死・毒・超」無効";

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
                // The log reads divTo and divFrom, so both must be non-null whenever execActive is
                // true, even though only unitFrom.battle is written.
                Debug.Log("diviTo=" + divTo.unique + "diviFrom=" + divFrom.unique + ", id=" + id + ", name=" + name + ", power=" + power);
                // Accumulates in CalcH103, kept separate from Skill_H003's CalcH003.
                this.unitFrom.battle.CalcH103 += power;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H104 : SkillBase
    {
        public Skill_H104()
        {
        }
        public override void setInfo()
        {
            this.id = "H104";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "麻痺攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "麻痺値を敵に与え、２たまると１行動スタン。「雷・超」無効";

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
            // The effect applies at most once per arming. The first active call adds power and
            // drops count to MAXCOUNT - 1, and later calls fail the count test and add nothing.
            // Only setInfo, or a LoadSet whose saved count equals MAXCOUNT, re-arms it. A call
            // with execActive false leaves count untouched, so the single use waits for an active
            // call.
            if (this.execActive && count == MAXCOUNT)
            {
                this.unitFrom.battle.CalcH104 += power;
                this.count -= 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H105 : SkillBase
    {
        public Skill_H105()
        {
        }
        public override void setInfo()
        {
            this.id = "H105";
            this.type = SkillBase.SkillType.Passive;
            this.mode = SkillBase.SkillMode.enemy;
            this.name = "呪の一撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.オール;//攻撃中に使いたい場合もあるのでオールにする
            this.comment = "敵に呪いを与え、回復を阻害する。「神・超」無効";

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
                // A flag on CalcH105, using mode enemy like Skill_H005 but its own field.
                this.unitFrom.battle.CalcH105 = 1;
            }
            return null;
        }
    }

    [Serializable]
    [SkillClassSetup]
    public class Skill_H106 : SkillBase
    {
        public Skill_H106()
        {
        }
        public override void setInfo()
        {
            this.id = "H106";
            this.type = SkillBase.SkillType.Passive2;
            this.mode = SkillBase.SkillMode.Skill;
            this.name = "魅了攻撃";
            this.power = 0;
            this.hierarchy = this.Hierarchy;
            this.timing = SkillBase.SkillTiming.計算時;
            this.comment = "ダメージ後、「男か女」を所持し、敵が逆の種族を所持時、魅了する。「炎・超」無効";

            // This is the only skill in these files whose count starts at 2 rather than MAXCOUNT.
            count = 2;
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
                this.unitFrom.battle.CalcH106 += power;
                // Only a power above 1 zeroes count: power 3 adds 3 and sets count to 0, while
                // power 1 adds 1 and keeps count. This method never reads count, so calls after
                // count reaches 0 still add power.
                if (power > 1) { this.count = 0; }
            }
            return null;
        }
    }
    #endregion
}
