/*
 * Passive skill with combined opening and continuing timing. When active, and only if the holder's
 * ailment list allows it, it adds its power to the holder's CalcC001 total; it does nothing else
 * and always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_C001 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "術式増幅";
            //スキルＩＤ
            this.id = "C001";
            //スキルタイプ
            this.type = SkillType.Passive1;
            //スキルモード
            this.mode = SkillMode.Skill;
            //　威力
            this.power = 0;
            //個人スキル階級
            this.hierarchy = this.Hierarchy;
            //　発動タイミング
            this.timing = SkillTiming.開幕継続;
            //　スキル解説文
            this.comment = "師団の開幕ダメージ及び継続ダメージと継続回復効果をスキル％増幅させる";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only power, count, dominion and index are restored. A saved power of 0 leaves this
            // skill with no effect on CalcC001.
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

        /// <summary>
        /// The += accumulates, so two such skills with power 10 and 15 on one holder raise CalcC001
        /// by 25. Whatever resets CalcC001 is outside this method.
        /// </summary>
        public override List<string> execCalac()
        {
            if (!this.execActive)
            {
                return null;
            }
            List<int> list = this.unitFrom.skills.skills.GetAilment();
            // The sixth entry is read by position, so GetAilment must return at least six entries
            // or this indexer throws. Any value other than 1 lets the bonus through.
            if (list[5] != 1)
            {
                this.unitFrom.battle.CalcC001 += this.power;
            }
            return null;
        }
    }
}
