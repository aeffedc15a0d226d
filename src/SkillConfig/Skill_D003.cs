/*
 * Init-time passive skill. When active, it adds a level-scaled amount to the holder's division
 * CalcD003 total, then logs that amount and the new total. It always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_D003 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "バリアー";
            //スキルＩＤ
            this.id = "D003";
            //スキルタイプ
            this.type = SkillType.InitPassive;
            //スキルモード
            this.mode = SkillMode.Skill;
            //　威力
            this.power = 0;
            //個人スキル階級
            this.hierarchy = this.Hierarchy;
            //　発動タイミング
            this.timing = SkillTiming.初期化;
            //　スキル解説文
            this.comment = "戦闘開始時に(使用者レベル+50)×スキル性能値のバリア値を展開する";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // A saved power is the multiplier used below, so a power of 0 adds nothing.
            SkillBase base2 = (SkillBase)dat;
            this.power = base2.power;
            this.count = base2.count;
            this.dominion = base2.dominion;
            this.index = base2.index;
        }

        public override string GetTypeName()
        {
            System.Type type = base.GetType();
            return type.FullName;
        }

        public override List<string> execCalac()
        {
            if (this.execActive)
            {
                // Amount = (level + 50) × power. For a level 30 holder with power 4 that is 80 × 4
                // = 320, added to any amount already in CalcD003 from other holders.
                this.divFrom.battle.CalcD003 += (this.unitFrom.level + 50) * this.power;
                // Computes the same product again for the log instead of reusing it, and prints
                // the running total after the addition.
                UnityEngine.Debug.Log(string.Concat(new object[] { "バリア値[", this.unitFrom.unique, ":", (this.unitFrom.level + 50) * this.power, "]：", this.divFrom.battle.CalcD003 }));
            }
            return null;
        }
    }
}
