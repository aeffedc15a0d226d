/*
 * Defines skill TCS071, which picks a division on the caster's own side, asks the battle
 * calculator for a recovery amount and raises the wall of the caster's division by it. Its result
 * list is always empty.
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
    public class Skill_TCS071 : SkillBase
    {
        public Skill_TCS071()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS071";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "城壁構築";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の城壁を増加させる。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; the copied fields overwrite the setInfo defaults.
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
                // The reverse of TCS070: a dominions value of 0 selects battleDivision[0] with
                // Enemy2PlayerTarget, and any other value selects battleDivision[1] with
                // Player2EnemyTarget.
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[0] : btlCalc.battleDivision[1], target, divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? btlCalc.Enemy2PlayerTarget : btlCalc.Player2EnemyTarget, out dd, out ud,timing);
                // dd serves only as input to this calculation; the wall and the marker below are
                // written to divFrom.
                int r = btlCalc.GetTacticsRecovery(unitFrom,dd,attribute,power);
                // The recovery is added to the current wall. With a wall of 500 and
                // a recovery of 300, it becomes 800.
                divFrom.wall = divFrom.wall + r;
                // The marker goes on divFrom's battle data, while TCS070 writes its marker to the
                // target division.
                divFrom.battle.tacticsWall = "D002";
            }
            return ret;
        }
    }
}
