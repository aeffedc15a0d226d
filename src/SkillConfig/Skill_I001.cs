/*
 * Skill I001 has timing ラウンド. setInfo supplies its defaults, and LoadSet copies power, count,
 * dominion and index from a saved SkillBase instance.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I001 : SkillBase{
		public Skill_I001(){}
		public override void setInfo(){
			id = "I001";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "貫通攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "ターゲットの前後の敵も同時に攻撃する";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// The cast requires dat to be a SkillBase, and a null dat throws when info.power is read.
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
			}
			return null;
		}
	}
}
