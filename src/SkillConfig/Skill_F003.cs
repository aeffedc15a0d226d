/*
 * Continuing-timing passive skill. When active, it walks every slot of the holder's division and
 * heals each living unit whose tribe does not match the listed one, using the skill's power. It
 * logs each living slot and always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_F003 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "全体治癒";
            //スキルＩＤ
            this.id = "F003";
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
            this.comment = "種族「死」以外の味方全体のＨＰ継続回復。封印呪い無効";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Only four values come from dat. The restored power is applied to every qualifying
            // unit.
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
                // The bound comes from divs, while the unit is read from unit[i], so unit must
                // hold at least as many entries as divs.
                for (int i = 0; i < this.divFrom.divs.Length; i++)
                {
                    // Dead slots are skipped entirely, with neither a log line nor a heal.
                    if (this.divFrom.CheckAlive(i))
                    {
                        UnityEngine.Debug.Log(string.Concat(new object[] { this.id, " ", this.name, "[", this.power, "] 所持：", this.unitFrom.unique, " 目標：", this.divFrom.unit[i].unique }));
                        // The log above runs before this check. With three slots where slot 1 is
                        // dead and slot 2 has the matching tribe, slots 0 and 2 are logged and
                        // only slot 0 is healed.
                        if (!this.divFrom.unit[i].tribe.NTCompareStr(new string[] { "死" }))
                        {
                            // Each qualifying unit gets its own SkillHeeling call with the same
                            // power.
                            this.btlCalc.SkillHeeling(this.unitFrom, this.divFrom.unit[i], this.power, this.name);
                        }
                    }
                }
            }
            return null;
        }
    }
}
