/*
 * Defines skill Z001, a passive attack run at round timing. It picks an attack target in divTo for
 * the acting unit's location and hands the attack to the battle calculator. Unlike the TCS skills,
 * it returns null instead of an empty list when it is inactive or finds no target, so callers must
 * handle null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_Z001 : SkillBase
    {
        public Skill_Z001()
            : base()
        {
        }

        public override void setInfo()
        {
            id = "Z001";
            type = SkillType.Passive9;
            mode = SkillMode.Skill;
            name = "攻撃";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "敵を攻撃する";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; only power, count, dominion and index are copied.
            SkillBase data = (SkillBase)dat;
            power = data.power;
            count = data.count;
            dominion = data.dominion;
            index = data.index;
        }

        public override string GetTypeName()
        {
            return this.GetType().FullName;
        }


        // 攻撃・殲滅の対象を求める
        public override List<string> execCalac()
        {
            if (execActive==true)
            {
                GetBattleCalcObj();
                // Filled by SetSelectTarget below. Its target table follows divTo.dominions: 1
                // selects Player2EnemyTarget, and any other value selects Enemy2PlayerTarget.
                List<DataSet.UnitData> toUnitWork;
                DataSet.DivisionData toDivisionWork;
                // 攻撃対象を抽出
                int p = divFrom.SetSelectTarget(unitFrom.location,
                    divTo, 
                    divTo.dominions == 1 ? btlCalc.Player2EnemyTarget : btlCalc.Enemy2PlayerTarget, 
                    out toDivisionWork, out toUnitWork);
                // A value of -1 from SetSelectTarget means no target was found; otherwise the
                // calculator's attack result becomes this skill's return value.
                if (p != -1)
                {
                    return btlCalc.SkillExecAttack(divFrom, toDivisionWork, unitFrom, toUnitWork);
                }
                else
                {
                    return null;
                }
            }
            return null;
        }
    }
}
