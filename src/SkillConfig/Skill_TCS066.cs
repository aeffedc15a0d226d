/*
 * Defines skill TCS066, an active skill that fires right after charging and passes its data to the
 * battle calculator's ailment handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ionic.Zlib;
namespace SkillConfig
{
    [Serializable]
    [SkillClassSetup]
    public class Skill_TCS066 : SkillBase
    {
        public Skill_TCS066()
            : base()
        {
        }
        public override void setInfo()
        {
            id = "TCS066";
            type = SkillType.Active;
            mode = SkillMode.Skill;
            name = "治療付与";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.チャージ後即発動;
            comment = "自軍陣営の全ての異常効果を無効化する。また、同ラウンド中は異常攻撃の全てを無効化する。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }

        public override void LoadSet(object dat)
        {
            // The direct cast throws if dat is not a SkillBase; only power, count, dominion and
            // index are copied, so id, name and timing keep their setInfo values.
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
            if (execActive==true)
            {
                // Runs before btlCalc is read. The string TacticsAilment returns is the only entry
                // in the list, which stays empty when execActive is false.
                GetBattleCalcObj();
                ret.Add(btlCalc.TacticsAilment(divFrom, unitFrom, id, name, power, target, index, timing));
            }
            return ret;
        }
    }
}
