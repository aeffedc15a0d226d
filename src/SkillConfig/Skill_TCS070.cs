/*
 * Defines skill TCS070, which picks a division on the side opposite the caster and lowers that
 * division's wall by an amount the battle calculator works out. Its result list is always empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;



namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS070 : SkillBase
    {
        public Skill_TCS070()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS070";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "城壁破壊";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の城壁を減少させる。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; only power, count, dominion and index carry over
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
            if (execActive == true) {
                GetBattleCalcObj();
                DataSet.DivisionData dd;
                List<DataSet.UnitData> ud;
                // A dominions value of 0 selects battleDivision[1] with the Player2EnemyTarget
                // table; any other value selects battleDivision[0] with Enemy2PlayerTarget. The
                // chosen division comes back in dd.
                divFrom.SetSelectTarget(divFrom.dominions == 0 ? btlCalc.battleDivision[1] : btlCalc.battleDivision[0], target,divFrom.GetDivsIndex(index),divFrom.dominions == 0 ? btlCalc.Player2EnemyTarget: btlCalc.Enemy2PlayerTarget, out dd, out ud,timing);
                // With a wall of 800 and a destruct value of 300, dd.wall becomes 500.
                dd.wall -= btlCalc.GetWallDestruct(unitFrom, dd, attribute, power);
                dd.battle.tacticsWall = "D001";
            }
            // Nothing is added to ret, so the caller gets an empty list even when the skill fired.
            return ret;
        }

    }
}
