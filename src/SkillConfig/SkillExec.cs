/*
 * Defines a set of passive battle skills as SkillBase subclasses. Each one fills its fixed
 * identity and description in setInfo, copies its tunable numbers from another SkillBase in
 * LoadSet, and applies its effect in execCalac by handing divFrom, unitFrom, power, name and id to
 * a btlCalc method. L018–L020 and L030 call SkillExec12A, L031–L034 call SkillExec12B, L040–L045
 * call SkillExec12C, and M001–M015 call SkillExec13A. The classes differ only in id, name,
 * description text and the final argument of that call: a STRTRIBE string, null, or an integer
 * literal. Every execCalac acts only while execActive is true, calls GetBattleCalcObj just before
 * using btlCalc, and returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace SkillConfig {
	#region Lハードスキル10種

	/// <summary>
	/// Passive skill L018. When active, it passes the holder's division and unit, the loaded power,
	/// its name and id to SkillExec12A, together with the tribe string at STRTRIBE[17]. The same
	/// shape is repeated, with small changes, by every other class in this file.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L018 : SkillBase {

		/// <summary>
		/// Leaves fields at their declared or inherited values; the skill's identity comes only
		/// from setInfo and its numbers from LoadSet.
		/// </summary>
		public Skill_L018(){
		}

		/// <summary>
		/// Fills the fixed description of the skill. id, type, mode, name, hierarchy, timing and
		/// comment are never touched by LoadSet, so they keep the values set here. power, count,
		/// dominion and index are only starting values that a later LoadSet replaces.
		/// </summary>
		public override void setInfo() {
			id = "L018";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "騎士活性";
			power = 0;
			// Copies the value of the member named Hierarchy; nothing in this class sets that
			// member.
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「騎」を持つ味方の能力値を強化する。（所持者は無効）";
			// count starts at MAXCOUNT, but no execCalac in this file reads or decrements it, so
			// here it does not limit how often the effect is applied.
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		/// <summary>
		/// Copies exactly four values from dat, which must be a SkillBase. Any other type makes the
		/// cast throw InvalidCastException, and a null dat passes the cast but throws
		/// NullReferenceException on sb.power. The other fields of this instance are left as they
		/// were.
		/// </summary>
		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		/// <summary>
		/// Returns the namespace-qualified runtime type name, for example "SkillConfig.Skill_L018";
		/// because it calls GetType(), a subclass would report its own name instead.
		/// </summary>
		public override string GetTypeName(){ return GetType().FullName; }
		/// <summary>
		/// Returns null whether or not it acts, so its only result is the side effect of the
		/// btlCalc call.
		/// </summary>
		public override List<string> execCalac() {

			// A false execActive skips both GetBattleCalcObj and the btlCalc call, leaving all
			// state unchanged.
			if( execActive == true ) { 
				// Called immediately before btlCalc is used, here and in every other execCalac of
				// this file.
				GetBattleCalcObj();
				// 騎：17
				btlCalc.SkillExec12A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[17] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L018 except for id L019, its name and text, and STRTRIBE[18] as the last
	/// argument of SkillExec12A.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L019 : SkillBase {

		public Skill_L019(){
		}

		public override void setInfo() {
			id = "L019";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "夜行活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「夜」を持つ味方の能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 
				GetBattleCalcObj();
				// 夜：18
				btlCalc.SkillExec12A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[18] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L018 with id L020, passing STRTRIBE[19]. The three tribe-specific 12A skills
	/// use the consecutive indices 17, 18 and 19 in id order.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L020 : SkillBase {

		public Skill_L020(){
		}

		public override void setInfo() {
			id = "L020";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "超越活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「超」を持つ味方の能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 
				GetBattleCalcObj();
				// 超：19
				btlCalc.SkillExec12A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[19] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Skill L030 calls the same SkillExec12A as L018–L020 but passes null where they pass a tribe
	/// string. Its description text speaks of all allies' four stats rather than one tribe, and it
	/// logs four of its inputs each time it runs while active.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L030 : SkillBase {

		public Skill_L030(){
		}

		public override void setInfo() {
			id = "L030";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "師団活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "味方の４種ステータスを性能値の数値分強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// These four Debug.Log calls write divFrom, unitFrom, power and name to the Unity
				// console on every active execCalac, before SkillExec12A runs, so they appear even
				// if that call throws.
				Debug.Log("divFrom="+this.divFrom);
				Debug.Log("unitFrom="+this.unitFrom);
				Debug.Log("power="+this.power);
				Debug.Log("name="+this.name);
				// null takes the place of a tribe string; how SkillExec12A treats it is decided
				// inside that method, not here.
				btlCalc.SkillExec12A( this.divFrom ,this.unitFrom, this.power, this.name, id, null ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Skill L031 is the first of four formation skills, L031–L034, that call SkillExec12B. Each
	/// passes an integer literal equal to the digits of its own id (31 here) rather than a STRTRIBE
	/// entry. The description text ties the boost to four or more units of the holder's own
	/// division staying alive.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L031 : SkillBase {

		public Skill_L031(){
		}

		public override void setInfo() {
			id = "L031";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "攻撃布陣";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "ユニットの攻撃値を強化する。（自師団ユニットが４体以上生存している）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// The literal 31 is hard-coded and not parsed from id, so changing the id string
				// would not change the value SkillExec12B receives.
				btlCalc.SkillExec12B( this.divFrom ,this.unitFrom, this.power, this.name, id, 31 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L031 except for id L032, its name and text, and the literal 32 passed to
	/// SkillExec12B. Its description also mentions a covering (庇う) effect; nothing in this class
	/// does anything beyond the SkillExec12B call.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L032 : SkillBase {

		public Skill_L032(){
		}

		public override void setInfo() {
			id = "L032";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "防御布陣";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "ユニットの防御値を強化する。（自師団ユニットが４体以上生存している）庇う効果あり";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12B( this.divFrom ,this.unitFrom, this.power, this.name, id, 32 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L031 with id L033, its name and text, and the literal 33 for SkillExec12B.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L033 : SkillBase {

		public Skill_L033(){
		}

		public override void setInfo() {
			id = "L033";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "速度布陣";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "ユニットの速度値を強化する。（自師団ユニットが４体以上生存している）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12B( this.divFrom ,this.unitFrom, this.power, this.name, id, 33 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L031 with id L034 and the literal 34, so L031–L034 pass 31 through 34 in id
	/// order.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L034 : SkillBase {

		public Skill_L034(){
		}

		public override void setInfo() {
			id = "L034";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "知力布陣";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "ユニットの知力値を強化する。（自師団ユニットが４体以上生存している）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12B( this.divFrom ,this.unitFrom, this.power, this.name, id, 34 ); 
			}
			return(null);
		}
	} // class


	/// <summary>
	/// Skill L040 opens a group of six skills, L040–L045, that call SkillExec12C. Each passes a
	/// different integer literal from 0 to 5, rising with the id, and each description text names
	/// one 加護. The integer is not derived from id or from the dominion field that LoadSet copies.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L040 : SkillBase {

		public Skill_L040(){
		}

		public override void setInfo() {
			id = "L040";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "火属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「火」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// 0 is the first value of the 0–5 run used by this group; dominion is not among
				// the arguments passed.
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 0 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L040 with id L041, its name and text, passing 1 to SkillExec12C.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L041 : SkillBase {

		public Skill_L041(){
		}

		public override void setInfo() {
			id = "L041";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "水属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「水」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 1 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L040 with id L042, passing 2 to SkillExec12C.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L042 : SkillBase {

		public Skill_L042(){
		}

		public override void setInfo() {
			id = "L042";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "風属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「風」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 2 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L040 with id L043, passing 3 to SkillExec12C.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L043 : SkillBase {

		public Skill_L043(){
		}

		public override void setInfo() {
			id = "L043";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "土属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「土」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 3 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L040 with id L044, passing 4 to SkillExec12C.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L044 : SkillBase {

		public Skill_L044(){
		}

		public override void setInfo() {
			id = "L044";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "光属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「光」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 4 ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_L040 with id L045, passing 5, the last value of the group's 0–5 run.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_L045 : SkillBase {

		public Skill_L045(){
		}

		public override void setInfo() {
			id = "L045";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "闇属活性";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "加護「闇」を持つ味方の各能力値を強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec12C( this.divFrom ,this.unitFrom, this.power, this.name, id, 5 ); 
			}
			return(null);
		}
	} // class

	#endregion L10種

	#region Mモードスキル
	/// <summary>
	/// Skill M001 begins the command skills M001–M015, which call SkillExec13A with a STRTRIBE
	/// string, using the same argument order as SkillExec12A. Their description texts describe
	/// percentage boosts, which none of the L-group texts do.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M001 : SkillBase {

		public Skill_M001(){
		}

		/// <summary>
		/// power starts at 0 and becomes whatever LoadSet copies in; that value goes unchanged to
		/// SkillExec13A as its third argument, and the description text calls the boost a
		/// percentage.
		/// </summary>
		public override void setInfo() {
			id = "M001";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "男性指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「男」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// 男性：0
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[0] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M002, its name and text, passing STRTRIBE[1].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M002 : SkillBase {

		public Skill_M002(){
		}

		public override void setInfo() {
			id = "M002";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "女性指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「女」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// 女性：1
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[1] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M003, passing STRTRIBE[2].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M003 : SkillBase {

		public Skill_M003(){
		}

		public override void setInfo() {
			id = "M003";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "人間指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「人」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// 人間：2
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[2] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M004, passing STRTRIBE[3].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M004 : SkillBase {

		public Skill_M004(){
		}

		public override void setInfo() {
			id = "M004";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "魔族指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「魔」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				// 魔族：3
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[3] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M005, passing STRTRIBE[4]; from here to M015 no comment names the
	/// index beside the call.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M005 : SkillBase {

		public Skill_M005(){
		}

		public override void setInfo() {
			id = "M005";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "神族指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「神」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[4] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M006, passing STRTRIBE[5].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M006 : SkillBase {

		public Skill_M006(){
		}

		public override void setInfo() {
			id = "M006";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "獣族指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「獣」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[5] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M007, passing STRTRIBE[6].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M007 : SkillBase {

		public Skill_M007(){
		}

		public override void setInfo() {
			id = "M007";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "樹霊指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「樹」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[6] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M008, passing STRTRIBE[7].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M008 : SkillBase {

		public Skill_M008(){
		}

		public override void setInfo() {
			id = "M008";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "海洋指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「海」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[7] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M009, passing STRTRIBE[9]. Together with M010, which passes
	/// STRTRIBE[8], these two take their indices in the reverse of their id order.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M009 : SkillBase {

		public Skill_M009(){
		}

		public override void setInfo() {
			id = "M009";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "竜族指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「竜」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[9] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M010, passing STRTRIBE[8].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M010 : SkillBase {

		public Skill_M010(){
		}

		public override void setInfo() {
			id = "M010";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "器兵指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「器」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[8] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M011, passing STRTRIBE[10].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M011 : SkillBase {

		public Skill_M011(){
		}

		public override void setInfo() {
			id = "M011";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "死者指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「死」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[10] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M012, passing STRTRIBE[11].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M012 : SkillBase {

		public Skill_M012(){
		}

		public override void setInfo() {
			id = "M012";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "蟲族指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「蟲」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[11] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M013, passing STRTRIBE[12].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M013 : SkillBase {

		public Skill_M013(){
		}

		public override void setInfo() {
			id = "M013";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "炎霊指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「炎」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[12] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M014, passing STRTRIBE[13].
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M014 : SkillBase {

		public Skill_M014(){
		}

		public override void setInfo() {
			id = "M014";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "雷霊指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「雷」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[13] ); 
			}
			return(null);
		}
	} // class

	/// <summary>
	/// Same as Skill_M001 with id M015, passing STRTRIBE[14], the highest index used by the M
	/// group. No class in this file uses indices 15 or 16, while L018–L020 use 17–19.
	/// </summary>
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_M015 : SkillBase {

		public Skill_M015(){
		}

		public override void setInfo() {
			id = "M015";
			type = SkillType.Passive;
			mode = SkillMode.Skill;
			name = "氷霊指揮";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.オール;
			comment = "種族「氷」を持つ味方の各能力値を％で強化する。（所持者は無効）";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void LoadSet(object dat){
			SkillBase sb = (SkillBase)dat;
			this.power = sb.power;		// スキル数値①
			this.count = sb.count;		// 使用可能回数
			this.dominion = sb.dominion;// 属性所属
			this.index = sb.index;		// 下位分類
		}
		public override string GetTypeName(){ return GetType().FullName; }
		public override List<string> execCalac() {

			if( execActive == true ) { 

				GetBattleCalcObj();
				btlCalc.SkillExec13A( this.divFrom ,this.unitFrom, this.power, this.name, id, HDDataSetDef.STRTRIBE[14] ); 
			}
			return(null);
		}
	} // class

	#endregion Mモードスキル

} // namespace
