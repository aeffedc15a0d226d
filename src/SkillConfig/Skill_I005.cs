/*
 * Skill I005 is a Passive1 skill that adds its loaded power into unitFrom.battle.CalcI005 whenever
 * execCalac runs with execActive true.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I005 : SkillBase{
		public Skill_I005(){}
		public override void setInfo(){
			id = "I005";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "側面攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "敵フォースを削り、後列の敵も狙える。敵のイベイド値を減らす";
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
				// The addition stacks, so with power 4, two active runs raise CalcI005 by 8. The
				// method always returns null.
				unitFrom.battle.CalcI005 += power;
			}
			return null;
		}
	}
}
