/*
 * Skill J002 is configured by setInfo defaults and then LoadSet's saved values. Its execCalac
 * returns null, so callers must handle a null list.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J002 : SkillBase{
		public Skill_J002(){}
		public override void setInfo(){
			id = "J002";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "遠隔無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の遠隔攻撃を無効化する。次元斬撃の遠隔能力は無効化できない。";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// dat must be a SkillBase: another type throws InvalidCastException, and null throws on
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
