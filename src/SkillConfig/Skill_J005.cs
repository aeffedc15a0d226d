/*
 * Skill J005 is a Passive skill with 計算時 timing whose settings come from setInfo and LoadSet. Its
 * execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J005 : SkillBase{
		public Skill_J005(){}
		public override void setInfo(){
			id = "J005";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "十字無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の十字・貫通・扇形攻撃を無効化する";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// The cast to SkillBase fails for other types, and a null dat throws when info.power is
		/// read.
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
