/*
 * Skill I015 is a Passive1 skill with ラウンド timing that adds its power into
 * unitFrom.battle.CalcI015 whenever execCalac runs with execActive true.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I015 : SkillBase{
		public Skill_I015(){}
		public override void setInfo(){
			id = "I015";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "全力攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "攻撃時にダメージが増加ただし反撃も増加する";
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
				// The addition stacks: power 12 over two runs raises CalcI015 by 24.
				unitFrom.battle.CalcI015 += power;
			}
			return null;
		}
	}
}
