/*
 * Defines skill TCS090, which raises slot 0 of tacticsStatusPlus on the caster's division to its
 * power and reports "Status" to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS090 : SkillBase
    {
        public Skill_TCS090()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS090";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "攻撃強化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の攻撃値を威力値分％分増加させる。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; power copied here is the value the slot is raised
            // to.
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
                // Keeps the larger value and does not add: a slot at 20 stays at 20 for power 15
                // and becomes 30 for power 30. btlCalc is not used, so GetBattleCalcObj is not
                // called.
                divFrom.battle.tacticsStatusPlus[0] = divFrom.battle.tacticsStatusPlus[0] < power ? power : divFrom.battle.tacticsStatusPlus[0];
                // The only entry, added only when the skill is active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
