/*
 * Skill I009 adds its power to unitFrom.battle.CalcI009 in execCalac, then logs the unit's unique
 * value together with the new total.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I009 : SkillBase{
		public Skill_I009(){}
		public override void setInfo(){
			id = "I009";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "反撃倍加";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "反撃時に性能値分、ダメージ倍率が増加";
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
				unitFrom.battle.CalcI009 += power;
				// The log comes after the addition, so it prints the running total, for example 15
				// when power 5 is added to 10.
				Debug.Log ("反撃倍加(" + unitFrom.unique + ")：" + unitFrom.battle.CalcI009);
			}
			return null;
		}
	}
}
