/*
 * Defines skill TCS096, which raises slot 2 of tacticsStatusMinus on divTo to its power and
 * reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS096 : SkillBase
    {
        public Skill_TCS096()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS096";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "速度弱化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の速度値を威力値分％分減少させる。";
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
                // Acts on divTo, not the caster. A slot at 40 stays at 40 for power 30 and becomes
                // 50 for power 50, so repeated casts do not stack.
                divTo.battle.tacticsStatusMinus[2] = divTo.battle.tacticsStatusMinus[2] < power ? power : divTo.battle.tacticsStatusMinus[2];
                // The only entry in the result, present only when active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
