/*
 * Skill J004's setInfo supplies defaults that LoadSet then partly replaces with saved values, and
 * its execCalac returns null.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillConfig
{
	[System.Serializable]
	[SkillClassSetup]public class Skill_J004 : SkillBase{
		public Skill_J004(){}
		public override void setInfo(){
			id = "J004";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "扇形無効";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算時;
			comment = "敵の扇形攻撃を無効化する。十字攻撃の扇形部分を無効化";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}
		/// <summary>
		/// Replaces only power, count, dominion and index, so id, type, name and timing keep their
		/// setInfo values.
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
