/*
 * Defines passive battle skills as SkillBase subclasses that share one life cycle. setInfo fills
 * fixed identity fields and sets power to 0, LoadSet then copies the tuned power, count, dominion
 * and index from a stored SkillBase, and execCalac applies the effect only while execActive is
 * true. The command skills M016 to M045 hand their work to a battle calculator fetched by
 * GetBattleCalcObj just before the call, choosing SkillExec13A, 13B or 13C and passing a tribe
 * string, a numeric code or an attribute index. The remaining skills write directly into per-unit
 * battle fields, namely CalcM050, CalcM051, CalcM052, CalcM060, CalcM061 and CalcN1, or the flags
 * CalcM062 and CalcM063, on the holder, its own division or the opposing division. Because setInfo
 * leaves power at 0, an instance that never goes through LoadSet adds only zero through the
 * additive paths.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSet;
using SkillConfig;// スキル定数定義
//----------
using System;
using System.Xml.Serialization;

namespace SkillConfig
{
	/// <summary>
	/// 指揮１："{種族名}指揮"
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M016 : SkillBase
	{
		/// <summary>
		/// The constructor does no setup, so every field keeps its default until setInfo runs; each
		/// skill class below follows the same pattern.
		/// </summary>
		public Skill_M016()
		{
		}
		/// <summary>
		/// Sets the skill's fixed identity and neutral tuning. LoadSet later overwrites power,
		/// count, dominion and index, while id, name, type, mode, timing, comment and hierarchy
		/// keep the values assigned here.
		/// </summary>
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M016";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "毒性指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「毒」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			// The direct cast throws InvalidCastException when dat is not a SkillBase. A null dat
			// passes the cast but fails with NullReferenceException on the first field read.
			SkillBase dat2	= (SkillBase)dat;
			// Copying power is what gives the skill a nonzero strength. For example, a stored
			// power of 15 replaces the 0 from setInfo, and execCalac then forwards 15.
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			// Uses the runtime type, so the result is the full name of the concrete class, here
			// SkillConfig.Skill_M016, and it always matches the actual subclass of the instance.
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			// When execActive is false nothing runs, and the method returns null, the same value
			// it returns after the calculator call, so the result does not show whether the effect
			// was applied.
			if(execActive)
			{
				// Called before btlCalc is touched on the next line, so the calculator reference
				// used by SkillExec13A is obtained first.
				GetBattleCalcObj();
				// Sends the holder's division and unit, the loaded power, the display name, the id
				// and the tribe string at STRTRIBE index 15. The four sibling tribe commands
				// differ only in this index, using 16 to 19.
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[15]);
			}
			// Returns null rather than an empty list, as the other calculator-driven skills and
			// M051 to M063 do, so a caller that iterates the result must test for null first.
			return null;
		}	
	}
	
	/// <summary>
	/// Same shape as M016, but forwards STRTRIBE index 16. Only id, name, description and that
	/// index differ.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M017 : SkillBase
	{
		public Skill_M017()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M017";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "飛行指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「飛」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[16]);
			}
			return null;
		}	
	}

	/// <summary>
	/// Tribe command that forwards STRTRIBE index 17 and is otherwise identical to M016.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M018 : SkillBase
	{
		public Skill_M018()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M018";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "騎士指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「騎」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[17]);
			}
			return null;
		}	
	}

	/// <summary>
	/// Tribe command that forwards STRTRIBE index 18 and is otherwise identical to M016.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M019 : SkillBase
	{
		public Skill_M019()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M019";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "夜行指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「夜」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[18]);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Tribe command that forwards STRTRIBE index 19, the last of the five consecutive tribe
	/// indices used by M016 to M020.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M020 : SkillBase
	{
		public Skill_M020()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M020";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "超越指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「超」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, HDDataSetDef.STRTRIBE[19]);
			}
			return null;
		}	
	}
	//========================================================
	/// <summary>
	/// 指揮２：
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M030 : SkillBase
	{
		/// <summary>
		/// M030 opens the second command group. Its setup and loading match the tribe commands
		/// exactly; only the final calculator argument changes.
		/// </summary>
		public Skill_M030()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M030";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "師団指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "味方の４種ステータスを性能値の数値％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				// Passes null in the slot where the tribe commands pass a tribe string, which fits
				// its description of boosting allies with no tribe condition.
				btlCalc.SkillExec13A(divFrom, unitFrom, power, name, id, null);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Attack command that calls SkillExec13B instead of 13A. Its description adds a condition that
	/// four or more units of the holder's division are alive.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M031 : SkillBase
	{
		public Skill_M031()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M031";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "攻撃指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "ユニットの攻撃値を％で強化する。（自師団ユニットが４体以上生存している）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				// The last argument, 31, equals the numeric part of the id; M032 to M034 pass 32
				// to 34 in the same way.
				btlCalc.SkillExec13B(divFrom, unitFrom, power, name, id, 31);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Defence variant of M031 that passes 32 to SkillExec13B and is otherwise identical.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M032 : SkillBase
	{
		public Skill_M032()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M032";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "防御指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "ユニットの防御値を％で強化する。（自師団ユニットが４体以上生存している）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13B(divFrom, unitFrom, power, name, id, 32);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Speed variant of M031 that passes 33 to SkillExec13B.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M033 : SkillBase
	{
		public Skill_M033()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M033";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "速度指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "ユニットの速度値を％で強化する。（自師団ユニットが４体以上生存している）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13B(divFrom, unitFrom, power, name, id, 33);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Intellect variant of M031 that passes 34 to SkillExec13B.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M034 : SkillBase
	{
		public Skill_M034()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M034";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "知力指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "ユニットの知力値を％で強化する。（自師団ユニットが４体以上生存している）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13B(divFrom, unitFrom, power, name, id, 34);
			}
			return null;
		}	
	}
	//========================================================
	/// <summary>
	/// 特殊指揮：属性指揮加護
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M040 : SkillBase
	{
		/// <summary>
		/// M040 starts the attribute command group, which calls SkillExec13C with an index counting
		/// up 0 to 5 through fire, water, wind, earth, light and dark, in the order of the class
		/// names.
		/// </summary>
		public Skill_M040()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M040";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "火属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「火」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				// Index 0 here; M041 to M045 pass 1 to 5.
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 0);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Water attribute command with index 1.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M041 : SkillBase
	{
		public Skill_M041()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M041";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "水属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「水」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 1);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Wind attribute command with index 2.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M042 : SkillBase
	{
		public Skill_M042()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M042";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "風属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「風」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 2);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Earth attribute command with index 3.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M043 : SkillBase
	{
		public Skill_M043()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M043";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "土属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「土」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 3);
			}
			return null;
		}	
	}
	
	/// <summary>
	/// Light attribute command with index 4.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M044 : SkillBase
	{
		public Skill_M044()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M044";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "光属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「光」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 4);
			}
			return null;
		}	
	}

	/// <summary>
	/// Dark attribute command with index 5, the last of the group.
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M045 : SkillBase
	{
		public Skill_M045()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M045";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "闇属指揮";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "加護「闇」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				GetBattleCalcObj();
				btlCalc.SkillExec13C(divFrom, unitFrom, power, name, id, 5);
			}
			return null;
		}	
	}
	//========================================================
	/// <summary>
	/// 特殊指揮：
	/// </summary>
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M050 : SkillBase
	{
		/// <summary>
		/// M050 and every skill after it skip the battle calculator and write their effect directly
		/// into fields on each unit's battle data.
		/// </summary>
		public Skill_M050()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M050";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "背水の陣";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "自軍計３体以下で、自軍の全能力がスキル値分増加。蘇生で４体以上後、解除";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			// Returns an empty list instead of null, so this skill's result can be iterated
			// without a null check.
			List<string> events = new List<string>();
			// Acts only while the division's living count is below four, i.e. three or fewer in
			// the skill's own wording; once revived units bring the count to four or more, no
			// further power is added here.
			if(execActive && divFrom.CheckAlive() < 4)
			{
				// Walks every slot of the holder's own division rather than only the holder. Slots
				// can be empty, hence the null test.
				foreach(UnitData target in divFrom.unit)
				{
					if(target == null)continue;
					// A unit whose CalcH108 is above zero gets nothing from this skill. M051 and
					// M052 apply the same gate to the holder, written as CalcH108 == 0.
					if(target.battle.CalcH108 > 0)continue;
					// Adds rather than assigns, so the bonus grows with each call while the
					// condition holds. For example, power 10 applied on two passes leaves 20 on a
					// unit that started at 0.
					target.battle.CalcM050 += power;
					// Writes one log line per boosted unit, showing its unique value and new
					// total.
					Debug.Log(target.unique+".CalcM050="+target.battle.CalcM050);
				}
			}
			return events;
		}
	}

	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M051 : SkillBase
	{
		public Skill_M051()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M051";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "報復の牙";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "自軍ユニットが倒される度、スキル保有者の全能力値がスキル性能値％分増加";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			// Only the holder gains, and only when its own CalcH108 is 0.
			if(execActive && unitFrom.battle.CalcH108 == 0)
			{
				// Scales power by the count CheckDeath returns for the holder's division. For
				// example, power 5 with 3 fallen allies adds 15, and with none adds 0. Because the
				// result is added to a running total, a second call with the same 3 fallen adds
				// another 15.
				unitFrom.battle.CalcM051 += power * divFrom.CheckDeath();
			}
			return null;
		}
	}

	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M052 : SkillBase
	{
		public Skill_M052()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M052";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "狂奔の牙";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "敵軍ユニットが倒される度、スキル保有者の全能力値がスキル性能値％分増加";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive && unitFrom.battle.CalcH108 == 0)
			{
				// Same as M051, but counts the opposing division divTo, so enemy losses drive the
				// gain. For example, power 4 with 2 fallen enemies adds 8.
				unitFrom.battle.CalcM052 += power * divTo.CheckDeath();
			}
			return null;
		}
	}

	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M060 : SkillBase
	{
		public Skill_M060()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M060";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "太陽信仰";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "昼戦中、各能力値を％で増加。夜戦中、各能力値を％で減少";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				// No day or night test happens here; only the accumulated amount is recorded on
				// the holder, growing by power on each active call.
				unitFrom.battle.CalcM060 += power;
			}
			return null;
		}
	}
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M061 : SkillBase
	{
		public Skill_M061()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M061";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "夜行生物";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "夜戦中、各能力値を％で増加。昼戦中、各能力値を％で減少";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				// Mirror of M060, accumulating into CalcM061 on the holder with no phase test in
				// this method.
				unitFrom.battle.CalcM061 += power;
			}
			return null;
		}
	}
	
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M062 : SkillBase
	{
		public Skill_M062()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M062";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "夜戦適応";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "｢夜｣未所持、地形効果含む夜戦減少効果を無効。太陽信仰の能力減少効果無効";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				// Assigns 1 instead of adding, so several copies or repeated calls leave the flag
				// at 1, and the loaded power has no effect on it.
				unitFrom.battle.CalcM062 = 1;
			}
			return null;
		}
	}
	
	
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_M063 : SkillBase
	{
		public Skill_M063()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "M063";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "日中適応";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "｢夜｣所持、地形効果含む昼戦減少効果無効。夜行生物の能力減少効果を無効";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			if(execActive)
			{
				// Sets CalcM063, the counterpart of the M062 flag. Power is again unused, and
				// repeated calls keep the value at 1.
				unitFrom.battle.CalcM063 = 1;
			}
			return null;
		}
	}
	
	
	//==============================================================
	// 敵用スキル
	//==============================================================
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_N001 : SkillBase
	{
		/// <summary>
		/// The N skills act on units of the opposing division divTo, and all five add into the same
		/// CalcN1 field.
		/// </summary>
		public Skill_N001()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "N001";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "男性弱体";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「男」を持つ敵の能力値を弱体化させる";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			// The list stays empty on every path, including when execActive is false, so callers
			// always receive a non-null result.
			List<string> events = new List<string>();
			if(execActive)
			{
				// Iterates the enemy division, not the holder's own.
				foreach(UnitData enemy in divTo.unit)
				{
					// Empty slots are skipped before the tribe field is read.
					if(enemy == null)continue;
					// The NTCountStr result for the enemy's tribe and the string at STRTRIBE index
					// 0 must be above zero. The addition is a single power however large that
					// result is.
					if(MyStringExtensions.NTCountStr(enemy.tribe, HDDataSetDef.STRTRIBE[0]) > 0)
					{
						// CalcN1 is shared by N001 to N005, so effects stack. For example, an
						// enemy matched by both N001 and N003, each with power 10, gains 20 on one
						// pass.
						enemy.battle.CalcN1 += power;
					}
				}
			}
			return events;
		}
	}
	
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_N002 : SkillBase
	{
		public Skill_N002()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "N002";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "女性弱体";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「女」を持つ敵の能力値を弱体化させる";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			List<string> events = new List<string>();
			if(execActive)
			{
				foreach(UnitData enemy in divTo.unit)
				{
					if(enemy == null)continue;
					// Same test as N001, using STRTRIBE index 1.
					if(MyStringExtensions.NTCountStr(enemy.tribe, HDDataSetDef.STRTRIBE[1]) > 0)
					{
						enemy.battle.CalcN1 += power;
					}
				}
			}
			return events;
		}
	}
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_N003 : SkillBase
	{
		public Skill_N003()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "N003";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "人間弱体";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「人」を持つ敵の能力値を弱体化させる";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			List<string> events = new List<string>();
			if(execActive)
			{
				foreach(UnitData enemy in divTo.unit)
				{
					if(enemy == null)continue;
					// Same test as N001, using STRTRIBE index 2.
					if(MyStringExtensions.NTCountStr(enemy.tribe, HDDataSetDef.STRTRIBE[2]) > 0)
					{
						enemy.battle.CalcN1 += power;
					}
				}
			}
			return events;
		}
	}
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_N004 : SkillBase
	{
		public Skill_N004()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "N004";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "魔族弱体";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「魔」を持つ敵の能力値を弱体化させる";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			List<string> events = new List<string>();
			if(execActive)
			{
				foreach(UnitData enemy in divTo.unit)
				{
					if(enemy == null)continue;
					// Same test as N001, using STRTRIBE index 3.
					if(MyStringExtensions.NTCountStr(enemy.tribe, HDDataSetDef.STRTRIBE[3]) > 0)
					{
						enemy.battle.CalcN1 += power;
					}
				}
			}
			return events;
		}
	}
	
	[Serializable]
	[SkillClassSetup()]	// スキル為の前処理
	public class Skill_N005 : SkillBase
	{
		public Skill_N005()
		{
		}
		public override void setInfo()//--------------------------初期データ設定
		{
			id					= "N005";
			type				= SkillType.Passive;
			mode				= SkillMode.Skill;
			name				= "神族弱体";
			power				= 0;
			hierarchy			= Hierarchy;
			timing				= SkillTiming.オール;
			comment				= "種族「神」を持つ敵の能力値を弱体化させる";
			count				= MAXCOUNT;
			dominion			= -1;
			index				= -1;
		}
		public override void LoadSet(object dat)
		{
			SkillBase dat2	= (SkillBase)dat;
			power			= dat2.power;
			count			= dat2.count;
			dominion 		= dat2.dominion;
			index 			= dat2.index;
		}
		public override string GetTypeName()
		{
			return this.GetType().FullName;
		}
		
		public override List<string> execCalac()
		{
			List<string> events = new List<string>();
			if(execActive)
			{
				foreach(UnitData enemy in divTo.unit)
				{
					if(enemy == null)continue;
					// Same test as N001, using STRTRIBE index 4, the last of the five consecutive
					// indices used by N001 to N005.
					if(MyStringExtensions.NTCountStr(enemy.tribe, HDDataSetDef.STRTRIBE[4]) > 0)
					{
						enemy.battle.CalcN1 += power;
					}
				}
			}
			return events;
		}
	}
	

}
