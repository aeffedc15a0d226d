/*
 * Skill I019 is a Passive skill with ラウンド timing that holds defaults from setInfo and saved values
 * from LoadSet. Its execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I019 : SkillBase{
		public Skill_I019(){}
		public override void setInfo(){
			id = "I019";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "軍団攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "敵師団全てを攻撃し、無効系ｽｷﾙで範囲効果を無効化できない。全てのﾀﾞﾒｰｼﾞが半減する";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Only power, count, dominion and index are taken from dat, and a null dat throws on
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
