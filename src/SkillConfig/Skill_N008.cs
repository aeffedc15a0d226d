/*
 * Skill N008 fills fixed defaults in setInfo, receives saved power, count, dominion and index
 * through LoadSet, and in execCalac raises CalcN1 by power on each non-null unit in divTo whose
 * tribe list holds the name at STRTRIBE[7].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace SkillConfig
{
	[Serializable]
	[SkillClassSetup]
	public class Skill_N008 : SkillBase
	{
		// コンストラクタ
		public Skill_N008()
		{
		}
		//-----------------------------------------------
		// Skillの初期設定
		public override void setInfo()
		{
			id			= "N008";
			type		= SkillBase.SkillType.Passive;
			mode		= SkillBase.SkillMode.Skill;
			name		= "海洋弱体";
			power		= 0;
			hierarchy	= Hierarchy;
			timing		= SkillBase.SkillTiming.オール;
			comment		= "種族「海」を持つ敵の能力値を弱体化させる";
			// count stays at MAXCOUNT and dominion and index at -1 until LoadSet overwrites them
			// with saved values.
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
				// Null slots are skipped; a matching unit gets the full power once per call,
				// however many times the tribe name appears.
				foreach(var U in divTo.unit)
				{
					if(U==null)continue;
					
					// 種族「海」
					if(U.tribe.NTCountStr(HDDataSetDef.STRTRIBE[7])>0)
						U.battle.CalcN1 += power;
				}
			}
			return Message;
		}
	}
}
