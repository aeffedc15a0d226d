/*
 * Skill N044 fills fixed defaults in setInfo, takes saved power, count, dominion and index through
 * LoadSet, and in execCalac adds power to CalcN1 of each non-null unit in divTo once for every
 * divine entry equal to 4.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup]
	public class Skill_N044 : SkillBase
	{
		// コンストラクタ
		public Skill_N044()
		{
		}
		//-----------------------------------------------
		// Skillの初期設定
		public override void setInfo()
		{
			id			= "N044";
			type		= SkillBase.SkillType.Passive;
			mode		= SkillBase.SkillMode.Skill;
			name		= "光属弱体";
			power		= 0;
			hierarchy	= Hierarchy;
			timing		= SkillBase.SkillTiming.オール;
			comment		= "加護「光」を持つ敵の各能力値を弱体化させる";
			count		= MAXCOUNT;
			dominion	= -1;
			index		= -1;
		}
		public override void LoadSet(System.Object dat)
		{
			var	Setbase	= (SkillBase)dat;
			power		= Setbase.power;
			count		= Setbase.count;
			dominion	= Setbase.dominion;
			index		= Setbase.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}

		// セットされたパラメーターから計算処理を行う
		public override List<string> execCalac()
		{
			List<string>	Message	= new List<string>();

			if(execActive)
			{
				foreach(var U in divTo.unit)
				{
					if(U==null)continue;

					// Matches stack within one call and across calls: one entry of 4 with power 2
					// adds 2 each time execCalac runs.
					foreach(var D in U.divine)
					{
						// 「光」
						if(D==4)
							U.battle.CalcN1 += power;
					}
				}
			}
			// The returned list is always empty, since no message is added.
			return Message;
		}
	}
}
