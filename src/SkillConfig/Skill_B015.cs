/*
 * Single-target continuing-effect skill. setInfo supplies defaults, LoadSet restores power, count,
 * dominion and index, and execCalac calls SkillExec02 with a true flag and two tribes while
 * execActive is set.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B015 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "強酸放射";
            //スキルＩＤ
            this.id = "B015";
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
            this.comment = "目標に酸属性の継続ダメージ。種族「海・蟲」無効。";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // The cast requires a SkillBase. Name, id, type and timing are not taken from dat.
            SkillBase base2 = (SkillBase)dat;
            this.power = base2.power;
            this.count = base2.count;
            this.dominion = base2.dominion;
            this.index = base2.index;
        }

        public override string GetTypeName()
        {
            // GetType yields the derived class, so this returns SkillConfig.Skill_B015.
            System.Type type = base.GetType();
            return type.FullName;
        }

        public override List<string> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();
                // Shares the true flag with B005 and B012, whose descriptions likewise omit
                // barrier reduction. The two tribes match those in the description.
                btlCalc.SkillExec02(divTo, divFrom, index, timing, unitFrom, id, name, power, true, new string[] { "海", "蟲" });
            }
            return null;
        }
    }
}
