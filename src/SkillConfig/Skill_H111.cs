/*
 * Skill H111 is a Passive2 skill whose execCalac adds power to unitFrom.battle.CalcH111 each time
 * execActive is true.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H111 : SkillBase{
		public Skill_H111(){}
		public override void setInfo(){
			id = "H111";
			type = SkillType.Passive2;
			mode = SkillMode.Skill;
			name = "速度削減";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "１回の攻撃ごとに、敵の速度値を削減する。「超」無効";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Only these four fields come from dat, and a null dat throws when info.power is read.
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
				// With power 3 and three active runs, CalcH111 grows by 9, and nothing in this
				// class resets it.
				unitFrom.battle.CalcH111 += power;
			}
			return null;
		}
	}
}
