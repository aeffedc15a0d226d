/*
 * Skill J006 is configured by setInfo and then LoadSet, in that order, because setInfo resets
 * power to 0 and count to MAXCOUNT. Its execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J006 : SkillBase{
		public Skill_J006(){}
		public override void setInfo(){
			id = "J006";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "全域無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の全域攻撃のみを無効化する";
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
		/// <summary>
		/// Returns the runtime full type name, which is SkillConfig.Skill_J006 for this class.
		/// </summary>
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
