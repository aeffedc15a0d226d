/*
 * Defines skill H107 as a SkillBase subclass. setInfo fills fixed defaults, LoadSet then overlays
 * saved per-instance values, and execCalac writes a flag into unitFrom.battle.
 */
using System.Collections.Generic;
using UnityEngine;



namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H107 : SkillBase{
		public Skill_H107(){}
		public override void setInfo(){
			id = "H107";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "封印攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "ダメージ後、対象に継続効果を封印する効果を与える。「超」無効";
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
				// This is an assignment, not an addition, so running it more than once still
				// leaves CalcH107 at 1 and ignores power.
				unitFrom.battle.CalcH107 = 1;
			}
			return null;
		}
	}
}
