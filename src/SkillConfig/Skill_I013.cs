/*
 * Skill I013 is a Passive1 skill whose execCalac adds power into unitFrom.battle.CalcI013 when
 * execActive is true, then returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I013 : SkillBase{
		public Skill_I013(){}
		public override void setInfo(){
			id = "I013";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "自決自爆";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "死亡時に残ＨＰ量で敵に自爆ダメージ。継続効果では発動できない";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// A null dat throws on info.power.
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
				// Repeated active runs stack: power 7 applied three times raises CalcI013 by 21.
				unitFrom.battle.CalcI013 += power;
			}
			return null;
		}
	}
}
