/*
 * Skill H109's execCalac adds its power to unitFrom.battle.CalcH109 when execActive holds, then
 * returns null. setInfo must run before LoadSet, since setInfo resets power to 0.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H109 : SkillBase{
		public Skill_H109(){}
		public override void setInfo(){
			id = "H109";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "攻撃削減";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "１回の攻撃ごとに、敵の攻撃値を削減する。「超」無効";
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
				// This accumulates: two active runs with power 5 raise CalcH109 by 10, and if
				// power was never loaded it adds 0.
				unitFrom.battle.CalcH109 += power;
			}
			return null;
		}
	}
}
