/*
 * Defines skill TCS092, which raises slot 2 of tacticsStatusPlus on the caster's division to its
 * power, logs the firing and reports "Status".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS092 : SkillBase
    {
        public Skill_TCS092()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS092";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "速度強化";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "対象陣営の速度値を威力値分％分増加させる。";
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
                // Writes name, id and power to the Unity console each time the skill fires.
                Debug.Log("<b>"+this.name+ " ID=" + this.id + " pow=" + this.power + "</b>");
                // Takes the maximum and does not add: a slot at 40 stays at 40 for power 30 and
                // becomes 50 for power 50.
                divFrom.battle.tacticsStatusPlus[2] = divFrom.battle.tacticsStatusPlus[2] < power ? power : divFrom.battle.tacticsStatusPlus[2];
                // The only entry in the result, present only when active.
                ret.Add("Status");
            }
            return ret;
        }
    }
}
