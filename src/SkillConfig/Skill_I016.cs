/*
 * Skill I016 adds its power into unitFrom.battle.CalcI016 during execCalac, and otherwise only
 * stores configuration from setInfo and LoadSet.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I016 : SkillBase{
		public Skill_I016(){}
		public override void setInfo(){
			id = "I016";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "反撃耐性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "攻撃時にスキル値%分の反撃ダメージを低減させる最大値は90";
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
				// Power is added unchanged, so a loaded power of 60 run twice adds 120 to
				// CalcI016.
				unitFrom.battle.CalcI016 += power;
			}
			return null;
		}
	}
}
