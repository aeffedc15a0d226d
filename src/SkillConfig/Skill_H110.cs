/*
 * Skill H110 is typed Passive2. Its execCalac adds the loaded power into unitFrom.battle.CalcH110,
 * and otherwise the class only carries configuration.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H110 : SkillBase{
		public Skill_H110(){}
		public override void setInfo(){
			id = "H110";
			type = SkillType.Passive2;
			mode = SkillMode.Skill;
			name = "防御削減";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "１回の攻撃ごとに、敵の防御値を削減する。「超」無効";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// dat is cast straight to SkillBase, so a null dat fails on info.power and any other type
		/// throws InvalidCastException. id, name and timing stay as setInfo left them.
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
				unitFrom.battle.CalcH110 += power;
			}
			return null;
		}
	}
}
