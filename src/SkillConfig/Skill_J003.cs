/*
 * Skill J003 is a Passive skill with 計算時 timing that holds configuration from setInfo and LoadSet.
 * Its execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J003 : SkillBase{
		public Skill_J003(){}
		public override void setInfo(){
			id = "J003";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "貫通無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の貫通攻撃を無効化する。十字攻撃の貫通部分を無効化";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Copies four fields, while id and name stay as setInfo set them.
		/// </summary>
		public override void LoadSet(object dat){
			SkillBase info = (SkillBase)dat;
			power = info.power;
			count = info.count;
			dominion = info.dominion;
			index = info.index;
		}
		/// <summary>
		/// Returns the runtime full type name, which is SkillConfig.Skill_J003 here.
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
