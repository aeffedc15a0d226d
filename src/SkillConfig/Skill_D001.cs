/*
 * Init-time passive skill. When active, it adds its power to the opposing division's CalcD001
 * total and always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_D001 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "城壁崩し";
            //スキルＩＤ
            this.id = "D001";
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
            this.comment = "戦闘開始時に敵軍の城壁防御値を減らす";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Restores power, count, dominion and index from a saved SkillBase. A null or wrongly
            // typed dat throws.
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
                // Writes to divTo, the other side, unlike D002 and D004, which write to divFrom.
                // The += lets several holders stack: powers 5 and 8 add 13.
                this.divTo.battle.CalcD001 += this.power;
            }
            return null;
        }
    }
}
