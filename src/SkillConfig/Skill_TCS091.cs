/*
 * Defines skill TCS091, which raises slot 1 of tacticsStatusPlus on the caster's division to its
 * power and reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS091 : SkillBase
    {
        public Skill_TCS091()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS091";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "防御強化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の防御値を威力値分％分増加させる。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // Throws if dat is not a SkillBase; the power copied here sets the slot value later.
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
                // Takes the maximum and does not add: a slot at 10 becomes 25 for power 25 and
                // stays at 10 for power 5. No battle calculator is needed.
                divFrom.battle.tacticsStatusPlus[1] = divFrom.battle.tacticsStatusPlus[1] < power ? power : divFrom.battle.tacticsStatusPlus[1];
                // Added only when active; otherwise the list is empty.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
