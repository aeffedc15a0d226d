/*
 * Skill I008 is a Passive1 skill with 計算時 timing whose execCalac adds its power into
 * unitFrom.battle.CalcI008.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I008 : SkillBase{
		public Skill_I008(){}
		public override void setInfo(){
			id = "I008";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "必殺増加";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "攻撃・反撃時に性能値分、クリティカル発生％が増加";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		public override void LoadSet(object dat){
			SkillBase info = (SkillBase)dat;
			power = info.power;
			count = info.count;
			dominion = info.dominion;
			index = info.index;
		}
		public override string GetTypeName(){
			return this.GetType().FullName;
		}

		public override List<string> execCalac(){
			if(execActive){
				// This accumulates rather than assigns: power 10 applied twice raises CalcI008 by
				// 20, and with power left at 0 nothing changes.
				unitFrom.battle.CalcI008 += power;
			}
			return null;
		}
	}
}
