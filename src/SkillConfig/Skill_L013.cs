/*
 * Defines a passive skill whose execCalac, while execActive holds, passes divFrom, unitFrom,
 * power, name, id and tribe entry 12 to SkillExec12A. LoadSet copies four per-instance values from
 * a SkillBase.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup]
	public class Skill_L013 : SkillBase
	{
		public Skill_L013()
		{
		}

		public override void setInfo()
		{
			this.id = "L013";
			this.type = SkillBase.SkillType.Passive;
			this.mode = SkillBase.SkillMode.Skill;
			this.name = "炎霊活性";
			this.power = 0;
			this.hierarchy = this.Hierarchy;
			this.timing = SkillBase.SkillTiming.オール;
			this.comment = "種族「炎」を持つ味方の能力値を強化する。（所持者は無効）";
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
                btlCalc.SkillExec12A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[12]);
			}
			return null;
		}
	}
}
