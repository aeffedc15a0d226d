/*
 * Skill H108 gets power 0 from setInfo. LoadSet replaces power, count, dominion and index from a
 * saved SkillBase, and execCalac marks unitFrom.battle.CalcH108.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H108 : SkillBase{
		public Skill_H108(){}
		public override void setInfo(){
			id = "H108";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "解除攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "活性・指揮などの能力値上昇効果を解除する状態異常を付与。「超」無効";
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
				// Assigning 1 makes this an on/off flag: repeated runs or a nonzero power do not
				// raise it further.
				unitFrom.battle.CalcH108 = 1;
			}
			return null;
		}
	}
}
