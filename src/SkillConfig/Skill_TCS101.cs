/*
 * Defines skill TCS101, which raises all four tacticsStatusMinus slots on divTo to its power in
 * one cast and reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS101 : SkillBase
    {
        public Skill_TCS101()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS101";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "全種弱体";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の能力値を威力値分％分減少させる。";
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
                // Covers slots 0 to 3, the same slots TCS094 to TCS097 set one at a time, and acts
                // on divTo, not the caster.
                for (int i = 0; i < 4; i++)
                {
                    // Each slot keeps its larger value: with slots 5, 40, 0 and 20 and power 20,
                    // they become 20, 40, 20 and 20.
                    divTo.battle.tacticsStatusMinus[i] = divTo.battle.tacticsStatusMinus[i] < power ? power : divTo.battle.tacticsStatusMinus[i];
                }
                // Added once for the whole cast, only when active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
