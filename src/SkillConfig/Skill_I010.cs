/*
 * Skill I010 is a Passive1 skill with 計算時 timing whose execCalac adds its loaded power to
 * unitFrom.battle.CalcI010 and returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I010 : SkillBase{
		public Skill_I010(){}
		public override void setInfo(){
			id = "I010";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "次元斬撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "遠隔攻撃・カブト割・パリングと同等の効果＋敵の竜鱗守護とパリングを無効化する";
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
				// Each active run adds again, and the power of 0 set by setInfo contributes
				// nothing until LoadSet supplies a value.
				unitFrom.battle.CalcI010 += power;
			}
			return null;
		}
	}
}
