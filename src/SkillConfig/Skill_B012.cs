/*
 * Division-wide continuing-effect skill, the wide counterpart of B005. Defaults come from setInfo,
 * LoadSet restores power, count, dominion and index, and execCalac calls SkillExec01 with a true
 * flag and three tribes while execActive holds.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B012 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "大毒気陣";
            //スキルＩＤ
            this.id = "B012";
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
            this.comment = "師団全体に毒属性の継続ダメージ。種族「毒・死・器」無効。";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // A non-SkillBase dat throws at this cast. A null dat throws on the first field read.
            SkillBase base2 = (SkillBase)dat;
            this.power = base2.power;
            this.count = base2.count;
            this.dominion = base2.dominion;
            this.index = base2.index;
        }

        public override string GetTypeName()
        {
            // Reports the runtime class name, SkillConfig.Skill_B012.
            System.Type type = base.GetType();
            return type.FullName;
        }

        public override List<string> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();
                // Passes the same flag and tribe array as B005. The only change is SkillExec01 in
                // place of SkillExec02, which matches the description's division-wide wording.
                btlCalc.SkillExec01(divTo, divFrom, index, timing, unitFrom, id, name, power, true, new string[] { "毒", "死", "器" });
            }
            return null;
        }
    }
}
