/*
 * Skill H113 has timing ラウンド. Apart from holding configuration from setInfo and LoadSet, its
 * execCalac only hands back a new list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_H113 : SkillBase{
		public Skill_H113(){}
		public override void setInfo(){
			id = "H113";
			type = SkillType.Passive2;
			mode = SkillMode.Skill;
			name = "吸血攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "ダメージを与えたとき、自己HP現在値のスキル％分を回復";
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
			// Each call returns a fresh empty list rather than null, unlike the other skills here
			// that return null.
			var rslt = new List<string> ();
			if(execActive){
			}
			return rslt;
		}
	}
}
