/*
 * Defines skill TCS093, which raises slot 3 of tacticsStatusPlus on the caster's division to its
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
    public class Skill_TCS093 : SkillBase
    {
        public Skill_TCS093()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS093";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "知力強化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の知力値を威力値分％分増加させる。";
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
                // Takes the maximum and does not add: a slot at 15 becomes 35 for power 35 and
                // stays at 15 for power 10. No battle calculator is needed.
                divFrom.battle.tacticsStatusPlus[3] = divFrom.battle.tacticsStatusPlus[3] < power ? power : divFrom.battle.tacticsStatusPlus[3];
                // Added only when active; otherwise the list is empty.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
