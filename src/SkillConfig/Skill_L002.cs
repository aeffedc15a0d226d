/*
 * Defines a passive skill with timing オール. LoadSet copies power, count, dominion and index from a
 * SkillBase. When active, execCalac writes four values to the Unity log and then calls
 * SkillExec12A with tribe entry 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup]
	public class Skill_L002 : SkillBase
	{
		public Skill_L002()
		{
		}

		public override void setInfo()
		{
			this.id = "L002";
			this.type = SkillBase.SkillType.Passive;
			this.mode = SkillBase.SkillMode.Skill;
			this.name = "女性活性";
			this.power = 0;
			this.hierarchy = this.Hierarchy;
			this.timing = SkillBase.SkillTiming.オール;
			this.comment = "種族「女」を持つ味方の能力値を強化する。（所持者は無効）";
			this.count = SkillBase.MAXCOUNT;
			this.dominion = -1;
			this.index = -1;
		}

		public override void LoadSet(object dat)
		{
			SkillBase skillBase = (SkillBase)dat;
			this.power = skillBase.power;
			this.count = skillBase.count;
			this.dominion = skillBase.dominion;
			this.index = skillBase.index;
		}

		public override string GetTypeName()
		{
			return base.GetType().FullName;
		}

		public override List<string> execCalac()
		{
            if (execActive)
			{
				GetBattleCalcObj();
                // These four Debug.Log calls run on every active execution before the calculator
                // call, writing one console line per value; they do not change any state.
                Debug.Log("divFrom=" + divFrom);
                Debug.Log("unitFrom=" + unitFrom);
                Debug.Log("power=" + power);
                Debug.Log("name=" + name);
                btlCalc.SkillExec12A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[1]);
			}
			return null;
		}
	}
}
