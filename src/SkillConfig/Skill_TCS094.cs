/*
 * Defines skill TCS094, which raises slot 0 of tacticsStatusMinus on divTo, the division it acts
 * against, to its power and reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS094 : SkillBase
    {
        public Skill_TCS094()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS094";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "攻撃弱化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の攻撃値を威力値分％分減少させる。";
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

        public override List<string> execCalac()
        {
            List<string> ret = new List<string>();
            if (execActive == true)
            {
                // Writes to divTo and does not touch divFrom. It takes the maximum and does not
                // add: a slot at 20 stays at 20 for power 15 and becomes 30 for power 30.
                divTo.battle.tacticsStatusMinus[0] = divTo.battle.tacticsStatusMinus[0] < power ? power : divTo.battle.tacticsStatusMinus[0];
                // The only entry, added only when the skill is active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
