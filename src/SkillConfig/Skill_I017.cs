/*
 * Skill I017 is a Passive1 skill whose execCalac adds its power into unitFrom.battle.CalcI017 and
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_I017 : SkillBase{
		public Skill_I017(){}
		public override void setInfo(){
			id = "I017";
			type = SkillType.Passive1;
			mode = SkillMode.Skill;
			name = "多段攻撃";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.ラウンド;
			comment = "攻撃時の威力がスキル値毎に増加。敵のﾊﾟﾘﾝｸﾞ・ｲﾍﾞｲﾄﾞ値をスキル値毎に減少";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Casts dat to SkillBase and copies four fields. Calling setInfo afterwards would reset
		/// power to 0 and count to MAXCOUNT.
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
				unitFrom.battle.CalcI017 += power;
			}
			return null;
		}
	}
}
