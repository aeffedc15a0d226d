/*
 * Division-wide continuing-effect skill. setInfo sets defaults, LoadSet restores power, count,
 * dominion and index, and execCalac forwards the state to the battle calculator's SkillExec01
 * while execActive is set.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B008 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "大火炎陣";
            //スキルＩＤ
            this.id = "B008";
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
            this.comment = "師団全体に火属性の継続ダメージ。種族「炎」無効。障壁・結界・吸収・反射で効果軽減";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // The cast needs a SkillBase; anything else throws, and null fails at the first read.
            // Fields other than the four copied keep their current values.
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
                // SkillExec01 is the call shared by all division-wide skills in this set
                // (B008–B014, B016). The one-element array matches the single tribe named in the
                // description, and the false flag matches the description's barrier-reduction
                // note.
                btlCalc.SkillExec01(divTo, divFrom, index, timing, unitFrom, id, name, power, false, new string[] { "炎" });
            }
            return null;
        }
    }
}
