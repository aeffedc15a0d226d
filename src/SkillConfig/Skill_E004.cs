/*
 * Continuing-timing passive skill with the same flow as E003. The ailment gate and the += to
 * CalcE004 both act on unitTo[0], and the method always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_E004 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "対術吸収";
            //スキルＩＤ
            this.id = "E004";
            //スキルタイプ
            this.type = SkillType.Passive1;
            //スキルモード
            this.mode = SkillMode.Skill;
            //　威力
            this.power = 0;
            //個人スキル階級
            this.hierarchy = this.Hierarchy;
            //　発動タイミング
            this.timing = SkillTiming.継続;
            //　スキル解説文
            this.comment = "師団への毒以外の継続攻撃を軽減し、回復値として師団に分配する";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only four values are restored from the saved object.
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
            if (!this.execActive)
            {
                return null;
            }
            // Requires a non-empty unitTo, or indexing element 0 throws. This skill never touches
            // unitFrom.
            List<int> list = base.unitTo[0].skills.skills.GetAilment();
            if (list[5] != 1)
            {
                // Stacks across repeated calls. Two passes with power 6 raise that unit's CalcE004
                // by 12.
                base.unitTo[0].battle.CalcE004 += this.power;
            }
            return null;
        }
    }
}
