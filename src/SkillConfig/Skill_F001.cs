/*
 * Continuing-timing passive skill. While execActive holds, it logs itself and asks the battle
 * calculator to heal the holder by its power, with the holder as both source and target. It always
 * returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_F001 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "自己治癒";
            //スキルＩＤ
            this.id = "F001";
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
            this.comment = "自分のＨＰを継続回復。封印呪い無効";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only four values come from dat. The restored power is the amount handed to
            // SkillHeeling below.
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
                // Runs before btlCalc is used on the following lines.
                this.GetBattleCalcObj();
                UnityEngine.Debug.Log(string.Concat(new object[] { this.id, " ", this.name, "[", this.power, "] 所持：", this.unitFrom.unique, " 目標：", this.unitFrom.unique }));
                // Passes unitFrom twice, so the healer and the healed are the same unit. No tribe
                // or ailment check is made here.
                this.btlCalc.SkillHeeling(this.unitFrom, this.unitFrom, this.power, this.name);
            }
            return null;
        }
    }
}
