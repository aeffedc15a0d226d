/*
 * Division-wide continuing-effect skill. setInfo writes defaults, LoadSet restores four tunable
 * values, and execCalac forwards everything to SkillExec01 only while execActive is set, returning
 * null in every case.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B011 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "大雷撃陣";
            //スキルＩＤ
            this.id = "B011";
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
            this.comment = "師団全体に雷属性の継続ダメージ。種族「雷」無効。障壁・結界・吸収・反射で効果軽減";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only four fields come from the saved object. The rest keep setInfo's values, and a
            // wrong type or null dat throws.
            SkillBase base2 = (SkillBase)dat;
            this.power = base2.power;
            this.count = base2.count;
            this.dominion = base2.dominion;
            this.index = base2.index;
        }

        public override string GetTypeName()
        {
            // GetType reflects the derived class, so this gives SkillConfig.Skill_B011.
            System.Type type = base.GetType();
            return type.FullName;
        }

        public override List<string> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();
                // Same shape as the other single-tribe division skills. Only the tribe entry, id
                // and name change between them.
                btlCalc.SkillExec01(divTo, divFrom, index, timing, unitFrom, id, name, power, false, new string[] { "雷" });
            }
            return null;
        }
    }
}
