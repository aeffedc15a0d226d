/*
 * Skill I003 is configured by setInfo and then LoadSet, and its execCalac returns a new empty list
 * instead of null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I003 : SkillBase{
		public Skill_I003(){}
		public override void setInfo(){
			id = "I003";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "十字攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "ターゲットと同じ列と前後の敵を全て攻撃";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Only power, count, dominion and index come from dat. id, name, type and timing keep the
		/// values setInfo gave them.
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
