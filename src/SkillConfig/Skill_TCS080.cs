/*
 * Defines skill TCS080, which selects a division the same way TCS071 does and sets the barrier of
 * the caster's division from the battle calculator's recovery value. Its result list is always
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ionic.Zlib;



namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS080 : SkillBase
    {
        public Skill_TCS080()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS080";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "バリア";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営のバリアを増加させる。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; only power, count, dominion and index are taken
            // from it.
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

        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();
            if (execActive == true)
            {
                GetBattleCalcObj();
                DataSet.DivisionData dd;
                List<DataSet.UnitData> ud;
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[0] : btlCalc.battleDivision[1], target, divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? btlCalc.Enemy2PlayerTarget : btlCalc.Player2EnemyTarget, out dd, out ud,timing);
                // Worked out from the selected division dd, but the barrier written below belongs
                // to divFrom.
                int r = btlCalc.GetTacticsRecovery(unitFrom, dd, attribute, power);
                // Barriers do not stack: a barrier of 400 stays at 400 for a value of 300 and
                // rises to 500 for a value of 500.
                divFrom.barrier = Math.Max(r, divFrom.barrier);
                divFrom.battle.tacticsBarrier = "D003";
            }
            return ret;
        }
    }
}
