/*
 * Defines a passive skill. setInfo fills its fixed descriptive fields, and LoadSet restores power,
 * count, dominion and index from a saved SkillBase. When execActive is set, execCalac forwards
 * these values with tribe entry 10 to SkillExec11.
 */
using System;
using System.Collections.Generic;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup]
	public class Skill_K011 : SkillBase
	{
		public Skill_K011()
		{
		}

		public override void setInfo()
		{
			this.id = "K011";
			this.type = SkillBase.SkillType.Passive;
			this.mode = SkillBase.SkillMode.Skill;
			this.name = "死者特攻";
			this.power = 0;
			this.hierarchy = this.Hierarchy;
			this.timing = SkillBase.SkillTiming.計算時;
			this.comment = "種族「死」を持つ敵に、スキル値ｘ100％の特効ダメージを付与";
			this.count = SkillBase.MAXCOUNT;
			this.dominion = -1;
			this.index = -1;
		}

		public override void LoadSet(object dat)
		{
			// A non-SkillBase argument throws InvalidCastException here, while a null argument
			// passes the cast and then throws on the next line.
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
                btlCalc.SkillExec11(divFrom, unitFrom, unitTo, power, name, id, HDDataSetDef.STRTRIBE[10], 10);
			}
			return null;
		}
	}
}
