/*
 * Skill I004 is a Passive skill with ラウンド timing whose execCalac returns a new empty list on every
 * call.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I004 : SkillBase{
		public Skill_I004(){}
		public override void setInfo(){
			id = "I004";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "全域攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "敵師団全てを攻撃";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// dat must be a SkillBase. A null dat or another type makes this throw before any field is
		/// copied.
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
			var rslt = new List<string> ();
			if(execActive){
			}
			return rslt;
		}
	}
}
