/*
 * Skill I011 contributes its power to unitFrom.battle.CalcI011 whenever execCalac runs with
 * execActive true.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I011 : SkillBase{
		public Skill_I011(){}
		public override void setInfo(){
			id = "I011";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "致命必殺";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "クリティカル時の与ダメージが増加";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Casts dat to SkillBase and copies power, count, dominion and index, while the other
		/// fields keep setInfo's values.
		/// </summary>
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
				// This stacks with each active run.
				unitFrom.battle.CalcI011 += power;
			}
			return null;
		}
	}
}
