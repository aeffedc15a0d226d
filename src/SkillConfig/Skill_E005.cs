/*
 * Opening-timing passive skill. When active, and when the holder's sixth ailment entry is not 1,
 * it adds its power to the holder's own CalcE005 total. It always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_E005 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "砲撃障壁";
            //スキルＩＤ
            this.id = "E005";
            //スキルタイプ
            this.type = SkillType.Passive1;
            //スキルモード
            this.mode = SkillMode.Skill;
            //　威力
            this.power = 0;
            //個人スキル階級
            this.hierarchy = this.Hierarchy;
            //　発動タイミング
            this.timing = SkillTiming.開幕;
            //　スキル解説文
            this.comment = "自分への毒以外の開幕ダメージを軽減する";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // The cast needs a SkillBase. Only power, count, dominion and index are overwritten.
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
        /// Same gate and accumulate pattern as E001. The timing set in setInfo is opening rather
        /// than continuing.
        /// </summary>
        public override List<string> execCalac()
        {
            if (!this.execActive)
            {
                return null;
            }
            List<int> list = this.unitFrom.skills.skills.GetAilment();
            // GetAilment must return at least six entries. The value 1 in the sixth entry skips
            // the addition.
            if (list[5] != 1)
            {
                this.unitFrom.battle.CalcE005 += this.power;
            }
            return null;
        }
    }
}
