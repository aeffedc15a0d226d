/*
 * Skill I006 (Passive1, ラウンド timing) holds defaults from setInfo and saved values from LoadSet,
 * and its execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I006 : SkillBase{
		public Skill_I006(){}
		public override void setInfo(){
			id = "I006";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "遠隔攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "敵後列を狙え、反撃を受けない。夜は後列を狙えない";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Copies four fields from a saved SkillBase. A null dat throws NullReferenceException on
		/// info.power.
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
