/*
 * Skill H112 (Passive2) is configured by setInfo and then LoadSet. Its execCalac adds power into
 * unitFrom.battle.CalcH112 and returns null, so callers must accept a null list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H112 : SkillBase{
		public Skill_H112(){}
		/// <summary>
		/// Sets every default, including power 0 and count MAXCOUNT, so calling it after LoadSet
		/// would discard the loaded values.
		/// </summary>
		public override void setInfo(){
			id = "H112";
			type = SkillType.Passive2;
			mode = SkillMode.Skill;
			name = "知力削減";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "１回の攻撃ごとに、敵の知力値を削減する。「超」無効";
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
				unitFrom.battle.CalcH112 += power;
			}
			return null;
		}
	}
}
