/*
 * Skill J001 is a Passive skill with 計算時 timing, configured by setInfo and LoadSet. Its execCalac
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J001 : SkillBase{
		public Skill_J001(){}
		/// <summary>
		/// Sets all defaults, including power 0 and count MAXCOUNT, so it must run before LoadSet
		/// or it discards the loaded values.
		/// </summary>
		public override void setInfo(){
			id = "J001";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "側面無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の側面攻撃を無効化する";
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
			}
			return null;
		}
	}
}
