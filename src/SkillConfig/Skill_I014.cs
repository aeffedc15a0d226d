/*
 * Skill I014 adds its power into unitFrom.battle.CalcI014 in execCalac. Unlike most skills here,
 * its default count is 1.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I014 : SkillBase{
		public Skill_I014(){}
		public override void setInfo(){
			id = "I014";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "精神攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "攻撃時に目標の士気をスキル値分減少。スキル値分フォースゲージに変換する";
			// count starts at 1 rather than MAXCOUNT, but LoadSet overwrites it with the saved
			// value.
			count = 1;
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
				// This adds again on each active run, and the method then returns null.
				unitFrom.battle.CalcI014 += power;
			}
			return null;
		}
	}
}
