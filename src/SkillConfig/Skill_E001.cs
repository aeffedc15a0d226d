/*
 * Continuing-timing passive skill. When active, and when the holder's ailment list permits, it
 * adds its power to the holder's own CalcE001 total. It always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_E001 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "対術障壁";
            //スキルＩＤ
            this.id = "E001";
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
            this.comment = "自分への毒以外の継続ダメージを軽減する";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only four values are restored. A power of 0 makes the addition below a no-op.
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
        /// Reads and writes the same unit, unitFrom, unlike E003 and E004, which use unitTo[0].
        /// </summary>
        public override List<string> execCalac()
        {
            if (!this.execActive)
            {
                return null;
            }
            List<int> list = this.unitFrom.skills.skills.GetAilment();
            // The sixth ailment entry gates the effect, so GetAilment must return at least six
            // entries. Only the value 1 blocks it.
            if (list[5] != 1)
            {
                this.unitFrom.battle.CalcE001 += this.power;
            }
            return null;
        }
    }
}
