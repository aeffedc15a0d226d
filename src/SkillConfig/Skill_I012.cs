/*
 * Skill I012 has ラウンド timing. Its execCalac adds its power into unitFrom.battle.CalcI012 and logs
 * the unit's unique value with the updated total.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I012 : SkillBase{
		public Skill_I012(){}
		public override void setInfo(){
			id = "I012";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "カブト割";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "攻撃時に性能値％、敵の防御値を無視する";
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
				unitFrom.battle.CalcI012 += power;
				// The log follows the addition, so with a prior total of 20 and power 10 it prints
				// +30.
				Debug.Log (unitFrom.unique + ".カブト割！！+" + unitFrom.battle.CalcI012);
			}
			return null;
		}
	}
}
