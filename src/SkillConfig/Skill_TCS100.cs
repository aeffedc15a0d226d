/*
 * Defines skill TCS100, which raises all four tacticsStatusPlus slots on the caster's division to
 * its power in one cast and reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS100 : SkillBase
    {
        public Skill_TCS100()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS100";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "全種強化";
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
                // Covers slots 0 to 3, the same slots TCS090 to TCS093 set one at a time.
                for(int i=0; i < 4; i++)
                {
                    // Each slot keeps its larger value: with slots 10, 30, 0 and 25 and power 20,
                    // they become 20, 30, 20 and 25.
                    divFrom.battle.tacticsStatusPlus[i] = divFrom.battle.tacticsStatusPlus[i] < power ? power : divFrom.battle.tacticsStatusPlus[i];
                }
                // Added once for the whole cast, only when active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
