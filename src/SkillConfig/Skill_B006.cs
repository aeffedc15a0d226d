/*
 * Single-target continuing-effect skill. It has fixed defaults from setInfo and tunable values
 * restored by LoadSet. Each execCalac call, while execActive holds, forwards the target, source,
 * timing and power to SkillExec02.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_B006 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "神術放射";
            //スキルＩＤ
            this.id = "B006";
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
            this.comment = "目標に神属性の継続ダメージ。障壁・結界・吸収・反射で効果軽減";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only power, count, dominion and index come from dat, and a non-SkillBase dat throws
            // at the cast. The values setInfo wrote for name, id and timing stay in place.
            SkillBase base2 = (SkillBase)dat;
            this.power = base2.power;
            this.count = base2.count;
            this.dominion = base2.dominion;
            this.index = base2.index;
        }

        public override string GetTypeName()
        {
            // GetType resolves on the runtime object, so this returns SkillConfig.Skill_B006 even
            // when called through a SkillBase reference.
            System.Type type = base.GetType();
            return type.FullName;
        }

        public override List<string> execCalac()
        {
            if (this.execActive)
            {
                this.GetBattleCalcObj();
                // The flag is false and the tribe array is empty, the same arguments B007 passes.
                // B005 differs only in these two values.
                btlCalc.SkillExec02(divTo, divFrom, index, timing, unitFrom, id, name, power, false, new string[0]);
            }
            return null;
        }
    }
}
