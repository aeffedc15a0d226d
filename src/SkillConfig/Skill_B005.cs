/*
 * Passive skill that deals a continuing effect to one target. setInfo fills in fixed defaults.
 * LoadSet overwrites the four tunable values from a saved SkillBase. While execActive is set,
 * execCalac hands that state to the battle calculator's SkillExec02.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B005 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "毒気放射";
            //スキルＩＤ
            this.id = "B005";
            //スキルタイプ
            this.type = SkillType.Passive2;
            //スキルモード
            this.mode = SkillMode.Skill;
            //　威力
            this.power = 0;
            //個人スキル階級
            this.hierarchy = this.Hierarchy;
            //　発動タイミング
            this.timing = SkillTiming.継続;
            //　スキル解説文
            this.comment = "目標に毒属性の継続ダメージ。種族「毒・死・器」無効。";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // If dat is not a SkillBase, the cast throws. A null dat passes the cast but fails on
            // the next field read. Name, id, type and timing are not copied, so they keep the
            // values this instance already holds.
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
                this.GetBattleCalcObj();
                // The flag is true here, as in every skill in this set whose description does not
                // mention barrier reduction. The array holds the tribes the description lists.
                // Single-target skills call SkillExec02; the division-wide ones call SkillExec01.
                btlCalc.SkillExec02(divTo, divFrom, index, timing, unitFrom, id, name, power, true, new string[] { "毒", "死", "器" });
            }
            // Returns null on both paths, active or not.
            return null;
        }
    }
}
