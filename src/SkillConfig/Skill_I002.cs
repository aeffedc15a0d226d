/*
 * Skill I002 carries its identity and settings through setInfo and LoadSet, and its execCalac
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I002 : SkillBase{
		public Skill_I002(){}
		/// <summary>
		/// Resets power to 0 and count to MAXCOUNT, so it must run before LoadSet or the loaded
		/// values are overwritten.
		/// </summary>
		public override void setInfo(){
			id = "I002";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "扇形攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "ターゲットと同じ列にいる敵を全て攻撃";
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
