/*
 * Continuing-timing passive skill. When active, it selects one unit through the holder division's
 * SetSelectTarget and heals it by the skill's power via SkillHeeling, unless that unit's tribe
 * matches the one listed. Debug lines record the chosen target indices and the final target. The
 * method always returns null.
 */
namespace SkillConfig
{
    using System;
    using System.Collections.Generic;

    [Serializable, SkillClassSetup]
    public class Skill_F002 : SkillBase
    {
        public override void setInfo()
        {
            //スキル名称
            this.name = "対象治癒";
            //スキルＩＤ
            this.id = "F002";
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
            this.comment = "種族「死」以外のターゲットされた味方を継続回復。封印呪い無効";
            //　効果持続回数
            this.count = SkillBase.MAXCOUNT;
            //　スキル発動支配条件
            this.dominion = -1;
            //　スキル対象の番号
            this.index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Restores power, count, dominion and index from a saved SkillBase. The restored power
            // is the heal amount.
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
                // Must precede the uses of btlCalc below, which read its target fields and call
                // SkillHeeling.
                this.GetBattleCalcObj();
                UnityEngine.Debug.Log(string.Concat(new object[] { "[", this.divFrom.dominions, "][locate：", this.unitFrom.location, "][MyNo:", this.divFrom.GetDivsIndex(index), "]", this.unitFrom.unique, "　対象治癒目標(敵軍⇨自軍):", this.btlCalc.Enemy2PlayerTarget, "　対象治癒目標(自軍⇨敵軍):", this.btlCalc.Player2EnemyTarget }));
                DataSet.DivisionData data2 = null;
                List<DataSet.UnitData> list = null;
                // The target index comes from Enemy2PlayerTarget when divFrom.dominions is 0, and
                // from Player2EnemyTarget otherwise. SetSelectTarget fills the two out values;
                // only list is read afterwards.
                this.divFrom.SetSelectTarget(this.divTo, HDDataSetDef.STREFFECTTARGET[4], this.divFrom.GetDivsIndex(index), (this.divFrom.dominions == 0) ? this.btlCalc.Enemy2PlayerTarget : this.btlCalc.Player2EnemyTarget, out data2, out list, this.timing);
                // Reads list[0], so SetSelectTarget must return a non-empty list or this line
                // throws.
                UnityEngine.Debug.Log(string.Concat(new object[] { this.id, " ", this.name, "[", this.power, "] 所持：", this.unitFrom.unique, " 目標：", list[0].unique }));
                // The target is logged before this check, so a skipped unit still appears in the
                // log. A tribe match ends the method with no heal.
                if (list[0].tribe.NTCompareStr(new string[] { "死" }))
                {
                    return null;
                }
                // Heals only the first unit in the list, with the holder as the source.
                this.btlCalc.SkillHeeling(this.unitFrom, list[0], this.power, this.name);
            }
            return null;
        }
    }
}
