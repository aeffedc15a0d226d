/*
 * Skill I007 is a Passive skill whose settings are setInfo defaults overlaid by LoadSet, and its
 * execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I007 : SkillBase{
		public Skill_I007(){}
		/// <summary>
		/// Resets power to 0, count to MAXCOUNT and dominion and index to -1.
		/// </summary>
		public override void setInfo(){
			id = "I007";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "確率追撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "性能値の確率で追加攻撃が発生する。100％を超えた分は確定で攻撃が追加される";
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
		/// Reports the runtime full type name, which is SkillConfig.Skill_I007 for this class.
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
