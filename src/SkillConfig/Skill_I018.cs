/*
 * Skill I018 has ラウンド timing. It adds its loaded power into unitFrom.battle.CalcI018 each time
 * execCalac runs with execActive true.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I018 : SkillBase{
		public Skill_I018(){}
		public override void setInfo(){
			id = "I018";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "心核穿ち";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "与ダメージが性能値％上昇。無形体躯によるダメージ低下と必殺耐性効果を無視";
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
				// The addition stacks per run: power 25 twice adds 50, while a power still at 0
				// from setInfo leaves the sum unchanged.
				unitFrom.battle.CalcI018 += power;
			}
			return null;
		}
	}
}
