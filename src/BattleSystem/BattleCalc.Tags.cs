/*
 * Builds the encoded string tags that drive the battle presentation, and applies tactic and skill
 * effects to unit and division battle counters. Each Tag method fills one code object from its
 * arguments and from the shared battleDivision and unitPre state. It then returns a one-element
 * list holding that object's Encode() result, so callers can join lists in play order, as
 * TagDivisionInfo does with fixed control tags. The SkillExec, heal and recovery methods do not
 * build tags. They add damage, healing and counters into the battle fields of units and divisions.
 * The defend tags read these values back later, and TagDefend resets some of them as it encodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BattleSystem;

namespace BattleSystem
{
	public partial class BattleCalc : MonoBehaviour
	{
		/// 戦術の表示
		public List<string> TagDivisionInfo()
		{
			// The sequence opens with a clear tag and closes with view, pause-until-unlock, end
			// and wait tags, so the info panel is reset, filled and then held on screen.
			List<string> tag = new List<string> ();
			tag.Add ("clearDiviInfo");
			tag.AddRange (TagMakeDiviInfo ());

			// TagGeographic returns null rather than an empty list when no terrain effect is
			// nonzero, so this check is what keeps a plain field from adding anything.
			List<string> tagVal = TagGeographic ();
			if(tagVal != null)
				tag.AddRange (tagVal);
			tag.Add ("viewDiviInfo");
			tag.Add ("waitunlock pause");
			tag.Add ("diviInfoEnd");
			tag.Add ("wait");
			return tag;
		}
		/// 防衛効果の表示
		public List<string> TagDefend(bool cin,int side, int uidx, List<int> dmg,List<int> display)
		{
			// Later checks override earlier ones. A dead unit (DEATH true) keeps 死亡演出. A living
			// unit with battle.Death set gets 再生演出, unless Resuscitation is also above 0, in which
			// case it gets 蘇生演出.
			string scream = string.Empty;
			HDDataSetDef.ENUMTAGLIFE life = HDDataSetDef.ENUMTAGLIFE.演出無し;
			if (battleDivision [side].unit [uidx].DEATH == true) {	// 死亡演出
				life = HDDataSetDef.ENUMTAGLIFE.死亡演出;
			}
			if (battleDivision [side].unit [uidx].DEATH == false && battleDivision [side].unit [uidx].battle.Death == true) {	// 再生演出
				life = HDDataSetDef.ENUMTAGLIFE.再生演出;
			}
			if (battleDivision [side].unit [uidx].DEATH == false && battleDivision [side].unit [uidx].battle.Resuscitation > 0) {	// 蘇生演出
				life = HDDataSetDef.ENUMTAGLIFE.蘇生演出;
			}
			// Only death and regeneration fetch a scream; revival and the no-effect case leave it
			// empty.
			if (life == HDDataSetDef.ENUMTAGLIFE.死亡演出 || life == HDDataSetDef.ENUMTAGLIFE.再生演出) {
				scream = SetScream (battleDivision [side].unit [uidx]);
			}
			// 防御側のエフェクト表示
			int effD;
			// With no display list the effect is 0. Otherwise display[0] is used when the damage
			// sum is zero or negative, and display[1] when it is positive. For example, dmg {30,
			// -10} sums to 20 and picks display[1].
			if(display == null)
				effD = 0;
			else
				effD = dmg.Sum() <= 0 ? display [0] : display [1];

			Debug.Log("画面効果：" + effD + "  効果音：" + EffectSound.SetEffectSound(effD));
			// Attacker fields are passed as -1 or null, protection as -1 and wait as 0. The unit's
			// pending Recoverys becomes the recovery value shown.
			return TagDefend (side, uidx, dmg, -1, -1, -1, effD, null,
				EffectSound.SetEffectSound(effD), null, null, null, -1, HDDataSetDef.STRTAGLIFE[(int)life], battleDivision [side].unit [uidx].battle.Recoverys, cin, 0f,scream);
		}
		/// <summary>
		/// 異常防衛演出
		/// </summary>
		/// <returns>The defend ailment.</returns>
		/// <param name="cin">If set to <c>true</c> cin.</param>
		/// <param name="side">Side.</param>
		/// <param name="uidx">Uidx.</param>
		/// <param name="dmg">Dmg.</param>
		/// <param name="display">Display.</param>
		public List<string> TagDefendAilment(bool cin,int side, int uidx, List<int> dmg,List<int> display)
		{
			// The life presentation and scream are chosen by the same override order as the other
			// TagDefend overload.
			string scream = string.Empty;
			HDDataSetDef.ENUMTAGLIFE life = HDDataSetDef.ENUMTAGLIFE.演出無し;
			if (battleDivision [side].unit [uidx].DEATH == true) {	// 死亡演出
				life = HDDataSetDef.ENUMTAGLIFE.死亡演出;
			}
			if (battleDivision [side].unit [uidx].DEATH == false && battleDivision [side].unit [uidx].battle.Death == true) {	// 再生演出
				life = HDDataSetDef.ENUMTAGLIFE.再生演出;
			}
			if (battleDivision [side].unit [uidx].DEATH == false && battleDivision [side].unit [uidx].battle.Resuscitation > 0) {	// 蘇生演出
				life = HDDataSetDef.ENUMTAGLIFE.蘇生演出;
			}
			if (life == HDDataSetDef.ENUMTAGLIFE.死亡演出 || life == HDDataSetDef.ENUMTAGLIFE.再生演出) {
				scream = SetScream (battleDivision [side].unit [uidx]);
			}
			// 防御側のエフェクト表示
			int effD;
			// Unlike TagDefend, the choice ignores damage: display[0] is used unless it is -1, in
			// which case display[1] is used. For example, {-1, 7} gives 7 and {3, 7} gives 3.
			if(display == null)
				effD = 0;
			else
				effD = display [0] == -1 ? display [1] : display [0];
			return TagDefend (side, uidx, dmg, -1, -1, -1, effD, null,
				EffectSound.SetEffectSound(effD), null, null, null, -1, HDDataSetDef.STRTAGLIFE[(int)life], battleDivision [side].unit [uidx].battle.Recoverys, cin, 0f,scream);
		}
		/// <summary>
		/// Packs the unit's side and index, six stats, ailments, damage and the presentation fields
		/// into one DefendCode. HP is read from unitPre, while MAXHP, POW, DEF, SPD and WIS are
		/// read from battleDivision.
		/// </summary>
		public List<string> TagDefend(int side, int uidx, List<int> dmg,int tside,int tuidx,int effA,int effD,
			string sndA,string sndD,List<string> pAtt,List<string> pDef,List<string> pEnv,int pro,
			string lif,int rec,bool cut,float wait,string scream)
		{
			DefendCode defend = new DefendCode ();
			defend.unit.Add (side);
			defend.unit.Add (uidx);
			defend.status.Add (unitPre [side].unit [uidx].HP);
			defend.status.Add (battleDivision [side].unit [uidx].MAXHP);
			defend.status.Add (battleDivision [side].unit [uidx].POW);
			defend.status.Add (battleDivision [side].unit [uidx].DEF);
			defend.status.Add (battleDivision [side].unit [uidx].SPD);
			defend.status.Add (battleDivision [side].unit [uidx].WIS);
			defend.ailment = battleDivision [side].unit [uidx].skills.skills.GetAilment ();
			// viewDamage is set true only when damage values exist; an empty list leaves
			// DefendCode's default value.
			if (dmg.Count > 0) {
				defend.viewDamage = true;
				defend.damage.AddRange (dmg);
			}
			// Side and index are packed into one number as side*10+index, so side 1, unit 3 gives
			// 13, and the -1, -1 used by the short overloads gives -11. Indexes must stay below 10
			// for the packing to stay unambiguous.
			defend.target = tside * 10 + tuidx;
			defend.effectA = effA;
			defend.effectD = effD;
			// A null sound or life string becomes STRTAGNONE, and a null panel list becomes an
			// empty list, so none of these fields is handed to the encoder as null.
			defend.soundA = sndA == null ? HDDataSetDef.STRTAGNONE : sndA;
			defend.soundD = sndD == null ? HDDataSetDef.STRTAGNONE : sndD;
			defend.panelAtt = pAtt == null ? new List<string>() : pAtt;
			defend.panelDef = pDef == null ? new List<string>() : pDef;
			defend.panelEnv = pEnv == null ? new List<string>() : pEnv;
			defend.protection = pro;
			defend.life = lif == null ? HDDataSetDef.STRTAGNONE : lif;
			defend.recovery = rec;
			defend.cutin = cut;
			defend.wait = wait;
			defend.scream = scream;
			// Encoding also clears the unit's Ailment flag and copies DEATH into battle.Death. A
			// later defend tag therefore picks 再生演出 only if DEATH has turned false since this
			// call.
			battleDivision [side].unit [uidx].battle.Ailment = false;
			battleDivision [side].unit [uidx].battle.Death = battleDivision [side].unit [uidx].DEATH;
			List<string> tag = new List<string> ();
			tag.Add (defend.Encode ());
			return tag;
		}
		/// 攻撃側の効果表示
		public List<string> SetTacticsAttack(int side, int loc, string type, string file, string voice, string script,List<int> display,bool all)
		{
			// display[1] feeds the attacker effect and display[0] the defender effect, so display
			// needs at least two entries. The type, file, voice and script arguments fill the four
			// cut-in slots, and no damage or targets are passed.
			return TagAttack(side, loc, null, null, null, display[1],display[0],string.Empty,string.Empty,
				null, null, null, null, null, type,file,voice,script,all);
		}
		public List<string> TagAttack(int side, int uidx,List<int> dmg,List<int> tside,List<int> tuidx,int effA,int effD,
			string sndA,string sndD,List<string> pAtt,List<string> pDef,List<string> pEnv,
			string scnam,string scser,
			string ctunitcg,string ctfile,string ctvoice,string ctserif,bool all)
		{
			AttackCode attack = new AttackCode ();
			attack.unit.Add (side);
			attack.unit.Add (uidx);
			// The stat layout matches TagDefend: HP comes from unitPre and the other five stats
			// come from battleDivision.
			attack.status.Add (unitPre [side].unit [uidx].HP);
			attack.status.Add (battleDivision [side].unit [uidx].MAXHP);
			attack.status.Add (battleDivision [side].unit [uidx].POW);
			attack.status.Add (battleDivision [side].unit [uidx].DEF);
			attack.status.Add (battleDivision [side].unit [uidx].SPD);
			attack.status.Add (battleDivision [side].unit [uidx].WIS);
			attack.ailment = battleDivision [side].unit [uidx].skills.skills.GetAilment ();
			// With damage, each target is packed as side*10+index, reading tside and tuidx by
			// position, so tuidx must be at least as long as tside. Without damage, viewDamage is
			// set false and no targets are added.
			if (dmg != null) {
				attack.damage.AddRange (dmg);
				for (int index = 0; index < tside.Count; index++) {
					attack.target.Add (tside [index] * 10 + tuidx [index]);
				}
			} else {
				attack.viewDamage = false;
			}
			attack.effectA = effA;
			attack.effectD = effD;
			// A null or empty sound falls back to the sound EffectSound derives from the effect
			// number. TagDefend, by contrast, only replaces null, and replaces it with STRTAGNONE.
			attack.soundA = string.IsNullOrEmpty (sndA) ? EffectSound.SetEffectSound (effA) : sndA;
			attack.soundD = string.IsNullOrEmpty (sndD) ? EffectSound.SetEffectSound (effD) : sndD;
			attack.panelAtt = pAtt == null ? new List<string>() : pAtt;
			attack.panelDef = pDef == null ? new List<string>() : pDef;
			attack.panelEnv = pEnv == null ? new List<string>() : pEnv;

			// The script pair is left empty only when both the name and the line are null.
			if (scnam != null || scser != null) {
				attack.script.Add (scnam);
				attack.script.Add (scser);
			}
			// All four cut-in slots are always added, in the order unit image, file, voice, line,
			// even when every one is null.
			attack.cutin.Add (ctunitcg);
			attack.cutin.Add (ctfile);
			attack.cutin.Add (ctvoice);
			attack.cutin.Add (ctserif);
			attack.displayAll = all;

			List<string> tag = new List<string> ();
			tag.Add (attack.Encode ());
			return tag;
		}
		/// 能力強化の表示
		public List<string> TagBarrier(int pwd, int vfrom, int vto, int eff, string panel)
		{
			// The value pair stores the from amount then the to amount; TagWalls and TagForce use
			// the same layout in their own code types.
			BarrierValueCode limit = new BarrierValueCode ();
			limit.powered = pwd;
			limit.value.Add (vfrom);
			limit.value.Add (vto);
			limit.effect = eff;
			limit.panel = panel;
			List<string> tag = new List<string> ();
			tag.Add (limit.Encode ());
			return tag;
		}
		public List<string> TagWalls(int pwd, int vfrom, int vto, int eff, string panel)
		{
			Debug.Log ("panel=" + panel);
			WallsValueCode walls = new WallsValueCode ();
			walls.powered = pwd;
			walls.value.Add (vfrom);
			walls.value.Add (vto);
			walls.effect = eff;
			walls.panel = panel;
			List<string> tag = new List<string> ();
			tag.Add (walls.Encode ());
			return tag;
		}
		/// 戦闘力チャージの表示
		public List<string> TagForce(int pwd, int vfrom, int vto, int eff,int skill)
		{
			ForceValueCode charge = new ForceValueCode ();
			charge.powered = pwd;
			charge.value.Add (vfrom);
			charge.value.Add (vto);
			charge.skill = skill;
			charge.effect = eff;
			List<string> tag = new List<string> ();
			tag.Add (charge.Encode ());
			return tag;
		}
		public List<string> TagDifference(double vfrom, double vto, int eff)
		{
			DifferenceCode difference = new DifferenceCode ();
			// Both doubles are narrowed to float, so precision beyond float is lost in the tag.
			difference.value.Add ((float)vfrom);
			difference.value.Add ((float)vto);
			difference.effect = eff;
			List<string> tag = new List<string> ();
			tag.Add (difference.Encode ());
			return tag;
		}
		/// 戦術力SPチャージの表示
		public List<int> SetTagSP(List<int> bef,List<int> aft)
		{
			// Every entry of the initialized list is overwritten in the loop, and an index missing
			// from either input list counts as 0. Both branches yield the after value, except that
			// a pair of zeros yields 100. For example, before 40 and after 25 gives 25, and before
			// 0 and after 0 gives 100.
			List<int> set = HDDataSetDef.SetInitialize<int>(HDDataSetDef.STRTRIBE.Count,100);
			for (int x = 0; x < set.Count; x++) {
				int b = x < bef.Count ? bef [x] : 0;
				int a = x < aft.Count ? aft [x] : 0;
				if (b > a)
					set [x] = a;
				else
					set [x] = b == 0 && a == 0 ? 100 : a;
			}
			return set;
		}
		/// 戦闘力フィールドの表示
		public List<string> TagField(int pwd, int pow, int def, int spd, int wis, int fool, int cure, bool cin, List<int> sp,List<int> display,int side)
		{
			// A stat modifier equal to 100 is left unset on the FieldCode, so only changed values
			// are carried. For example, pow 120 with def 100 sets only pow.
			FieldCode field = new FieldCode ();
			field.powered = pwd;
			if(pow != 100)
				field.pow = pow;
			if(def != 100)
				field.def = def;
			if(spd != 100)
				field.spd = spd;
			if(wis != 100)
				field.wis = wis;
			if(fool != 100)
				field.fool = fool;
			if(cure != 100)
				field.cure = cure;
			field.sp = sp;
			field.cutin = cin;
			// The side and the effect list are filled only when the powered side equals the side
			// argument; otherwise display is dropped.
			if (pwd == side) {
				field.side = side;
				field.effect = display;
			}
			List<string> tag = new List<string> ();
			tag.Add (field.Encode ());
			return tag;
		}
		/// 状態プラグインの表示
		public List<string> TagUpdate(int pwd,int unit,int hp,int mhp,int pow,int def,int spd,int wis,List<int> ail,bool cutin = false,float wait = 1.5f)
		{
			// Unlike the attack and defend builders, every stat here comes from the arguments.
			// Only the ailments are read from battleDivision, at the pwd side and unit index.
			UpdateCode update = new UpdateCode ();
			update.powered = pwd;
			update.unit = unit;
			update.status.Add (hp);
			update.status.Add (mhp);
			update.status.Add (pow);
			update.status.Add (def);
			update.status.Add (spd);
			update.status.Add (wis);
			update.ailment = battleDivision [pwd].unit [unit].skills.skills.GetAilment ();
			update.cutin = cutin;
			update.wait = wait;
			List<string> tag = new List<string> ();
			tag.Add (update.Encode ());
			return tag;
		}
		/// ラウンドの書き換え
		public List<string> TagRound(int val,string plate)
		{
			// Week and time are filled from the current gamedata.weekTime.
			return TagRound (val, gamedata.weekTime.week, gamedata.weekTime.time, plate);
		}
		public List<string> TagRound(int val,int wk,int tm,string pl)
		{
			RoundCode round = new RoundCode ();
			round.value = val;
			round.week = wk;
			round.time = tm;
			round.plate = pl;
			List<string> tag = new List<string> ();
			tag.Add (round.Encode ());
			return tag;
		}
		/// 戦術力の表示
		public List<string> TagTactics(int pwd, int lvl, string id, string sknm, bool del)
		{
			TacticsCode tactics = new TacticsCode ();
			tactics.powered = pwd;
			tactics.level = lvl;
			tactics.id = id;
			tactics.skill = sknm;
			tactics.delete = del;
			List<string> tag = new List<string> ();
			tag.Add (tactics.Encode ());
			return tag;
		}
		/// <summary>
		/// 戦闘結果表示
		/// </summary>
		/// <returns>The encount.</returns>
		/// <param name="pdmg">Pdmg.</param>
		/// <param name="edmg">Edmg.</param>
		/// <param name="pkill">Pkill.</param>
		/// <param name="ekill">Ekill.</param>
		/// <param name="res">Res.</param>
		public List<string> TagEncount(int pdmg, int edmg, int pkill, int ekill,int res)
		{
			// killed holds the player count unchanged and the enemy count plus 10, and a count of
			// zero is omitted. For example, pkill 2 with ekill 3 gives {2, 13}, and pkill 0 with
			// ekill 3 gives {13}.
			EncountCode encount = new EncountCode ();
			encount.damages.Add (pdmg);
			encount.damages.Add (edmg);
			if (pkill > 0)
				encount.killed.Add (pkill);
			if (ekill > 0)
				encount.killed.Add (ekill + 10);
			encount.result = res;
			List<string> tag = new List<string> ();
			tag.Add (encount.Encode ());
			return tag;
		}
		/// <summary>
		/// スクリプトイベント表示
		/// </summary>
		/// <returns>The script event.</returns>
		/// <param name="side">Side.</param>
		/// <param name="name">Name.</param>
		/// <param name="image">Image.</param>
		/// <param name="voice">Voice.</param>
		/// <param name="line">Line.</param>
		/// <param name="end">If set to <c>true</c> end.</param>
		public List<string> TagScriptEvent(int side, string name ,string image, string voice,string line,bool end = false)
		{
			ScriptCode script = new ScriptCode ();
			script.side = side;
			// Only the exact empty string is replaced with STRTAGNONE; null passes through
			// unchanged, and line is never replaced. end is set only when true, otherwise
			// ScriptCode keeps its default.
			script.name = name == string.Empty ? HDDataSetDef.STRTAGNONE : name;
			script.image = image == string.Empty ? HDDataSetDef.STRTAGNONE : image;
			script.voice = voice == string.Empty ? HDDataSetDef.STRTAGNONE : voice;
			script.lines = line;
			if (end)
				script.end = true;
			List<string> tag = new List<string> ();
			tag.Add (script.Encode ());
			return tag;
		}
		/// 地形効果の表示
		public List<string> TagGeographic()
		{
			GeographicCode geogra = new GeographicCode ();
			// Walks the current battlefield's effect array. Each nonzero entry contributes the
			// STRTRIBE name at the same index plus its value, so the array must not be longer than
			// STRTRIBE.
			int[] eff = fieldMap.geographData [gamedata.battleField].effect;
			for (int x = 0; x < eff.Length; x++) {
				if (eff [x] != 0) {
					geogra.name.Add (HDDataSetDef.STRTRIBE [x]);
					geogra.value.Add (eff [x]);
				}
			}
			if (geogra.value.Count == 0)
				return null;
			List<string> tag = new List<string> ();
			tag.Add (geogra.Encode ());
			return tag;
		}
		// 取得した戦術力を加減算する
		private int HugeStature(int sttdmg,DataSet.UnitData unit)
		{
			// Cuts the amount by whichever of CalcJ015 or CalcJ014 is larger, taken as a percent.
			// For example, 200 with J015 30 and J014 10 gives 200 * 0.7 = 140. When both are zero
			// the value is returned unchanged.
			if (unit.battle.CalcJ015 > 0 || unit.battle.CalcJ014 > 0) {
				double standpoint = 1.0f;
				if (unit.battle.CalcJ015 > unit.battle.CalcJ014)
					standpoint = (1.0d - unit.battle.CalcJ015 / 100d);
				else
					standpoint = (1.0d - unit.battle.CalcJ014 / 100d);
				sttdmg = (int)((float)sttdmg * standpoint);
			}
			return sttdmg;
		}
		// 戦術実行
		public void SkillExec01(DataSet.DivisionData divTo, DataSet.DivisionData divFrom, int index, SkillConfig.SkillBase.SkillTiming timing,
			DataSet.UnitData unitFrom, string id, string name, int power , bool invalid,params string[] str)
		{
			if (unitFrom.battle.CalcH107 > 0) {		// 戦闘不能
				return;
			}
			if (unitFrom.battle.CalcH106 > 1) {		// 行動不能
				return;
			}
			List<DataSet.UnitData> unitd;
			DataSet.DivisionData divd;
			// Only unitd[0] from this selection is used below, as the unit that takes the counter
			// damage, so the selection must yield at least one unit.
			divTo.SetSelectTarget (divFrom, HDDataSetDef.STREFFECTTARGET [0], divTo.GetDivsIndex (index), divTo.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out divd, out unitd, timing);
			// Every living unit of divTo whose tribe is not in str is hit, whatever target was
			// selected.
			for (int x = 0; x < divTo.divs.Length; x++) {
				if (divTo.CheckAlive (x) == false)
					continue;	// ユニットが生存していない
				if (divTo.unit [x].tribe.NTCompareStr (str))
					continue;	// ユニットは除外種族

				int plus;
				// At the opening timing the attacker's POW is compared with the target's DEF; at
				// any other timing WIS is compared with WIS.
				if (timing == SkillConfig.SkillBase.SkillTiming.開幕)
					plus = unitFrom.POW - divTo.unit [x].DEF;
				else
					plus = unitFrom.WIS - divTo.unit [x].WIS;
			
				// Half the stat gap is added to 100 and then clamped to the start-coefficient
				// range. For example, POW 80 against DEF 40 gives 100 + 20 = 120 before clamping.
				// Integer division truncates toward zero, so a gap of -5 adds -2.
				int coef = 100 + plus / 2;
				coef = Math.Min (HDDataSetDef.MAXSTARTCOEFF, Math.Max (HDDataSetDef.MINSTARTCOEFF, coef));
				// Integer steps truncate at each division. For example, HP 1000, power 30 and coef
				// 120 give 1000 * 30 / 100 = 300, then 300 * 120 / 100 = 360, and CalcC001_2 of 10
				// raises that to 396.
				int sttdmg = unitFrom.battle.HP * power / 100 * coef / 100;
				sttdmg = (int)(sttdmg * (1.0d + unitFrom.battle.CalcC001_2 / 100d));

				var resdmg = 0;
				// When the tactic is not invalid, the target's E003_2 percent of the raw damage
				// becomes counter damage, and its E004_2 percent is added to divTo's E004 total.
				// The damage is then cut by E005_2 at the opening, or by E001_2, E003_2 and E004_2
				// multiplied together at other timings.
				if (invalid == false) {
					resdmg = (int)((float)(sttdmg) * (divTo.unit [x].battle.CalcE003_2 / 100d));		// 反撃ダメージ
					divTo.battle.CalcE004 += (int)((float)(sttdmg) * (divTo.unit [x].battle.CalcE004_2 / 100d));  // 与ダメージ
					if (timing == SkillConfig.SkillBase.SkillTiming.開幕)
						sttdmg = (int)((float)(sttdmg) * (1.0d - divTo.unit [x].battle.CalcE005_2 / 100d));
					else
						sttdmg = (int)((float)(sttdmg) * (1.0d - divTo.unit [x].battle.CalcE001_2 / 100d) * (1.0d - divTo.unit [x].battle.CalcE003_2 / 100d) * (1.0d - divTo.unit [x].battle.CalcE004_2 / 100d));
				} else {		// 破棄系の戦術
					// For invalid tactics, these ids have their damage halved while divTo has the
					// matching active skill; any other id keeps full damage.
					if (id == "A005" || id == "B012") {
						if (divTo.GetActiveSkills ("解毒治療") > 0) {
							sttdmg = sttdmg / 2;
						}
					}
					if (id == "A008" || id == "B016") {
						if (divTo.GetActiveSkills ("削減治療") > 0) {
							sttdmg = sttdmg / 2;
						}
					}
				}
				// Damage accumulates into BattleDamages and is not applied to HP here.
				divTo.unit [x].battle.BattleDamages += sttdmg;
				unitd [0].battle.BattleDamages += resdmg;
			}
		}
		// 毒化ダメージ
		private double SkillPoison(DataSet.UnitData unitFrom, string id, string name, int power ,int G001)
		{
			// Power is capped at 50. The damage is battle HP times power over 100, halved when
			// G001 is positive. For example, HP 800 with power 70 is capped to 50, giving 400, or
			// 200 when G001 is set.
			power = power > 50 ? 50 : power;
			double ailmgt = (float)(unitFrom.battle.HP * power) / 100;
			if (G001 > 0)
				ailmgt /= 2;
			Debug.Log ("毒化ダメージ:" + ailmgt + " = unitFrom.battle.HP:" + unitFrom.battle.HP
				+ " * power:" + power + " / 100 (" + G001 + ")");
			return ailmgt;
		}
		//　毒以外
		public void SkillExec02(DataSet.DivisionData divTo, DataSet.DivisionData divFrom, int index, SkillConfig.SkillBase.SkillTiming timing,
			DataSet.UnitData unitFrom, string id, string name, int power,  bool invalid,params string[] str)
		{
			if (unitFrom.battle.CalcH107 > 0) {	// 戦闘不能
				return;
			}
			if (unitFrom.battle.CalcH106 > 1) {	// 行動不能
				return;
			}
			DataSet.DivisionData divd;
			List<DataSet.UnitData> unitd;
			DataSet.DivisionData divF;
			List<DataSet.UnitData> unitF;
			// Two selections are made. The first unit of unitd takes the damage, and the first
			// unit of unitF takes the counter damage.
			divFrom.SetSelectTarget (divTo, HDDataSetDef.STREFFECTTARGET [0], divFrom.GetDivsIndex (index), divFrom.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out divd, out unitd, timing);
			divTo.SetSelectTarget (divFrom, HDDataSetDef.STREFFECTTARGET [0], divTo.GetDivsIndex (index), divTo.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out divF, out unitF, timing);
			// Only the first selected unit is considered. The tactic ends with nothing applied if
			// no unit was selected or that unit's tribe is excluded.
			if (unitd.Count <= 0)		// ユニットが生存していない
				return;
			if (unitd [0].tribe.NTCompareStr (str))		// ユニットは除外種族
				return;

			// The coefficient always compares WIS with WIS regardless of timing, with the same
			// halving and clamp as SkillExec01.
			int plus = unitFrom.WIS - unitd [0].WIS;
			int coef = 100 + plus / 2;

			coef = Math.Min(HDDataSetDef.MAXSTARTCOEFF ,Math.Max(HDDataSetDef.MINSTARTCOEFF , coef));

			// Converting power to double avoids truncating each intermediate step. For example, HP
			// 999, power 33 and coef 110 give 362 here, whereas SkillExec01's integer steps give
			// 361.
			var sttdmg = (int)(unitFrom.battle.HP * (double)power / 100 * coef / 100);
			sttdmg = (int)(sttdmg * (1.0d + unitFrom.battle.CalcC001_2 / 100d));    // 増幅効果

			var resdmg = 0;
			// There is no opening-timing branch here: when the tactic is not invalid, the E001_2,
			// E003_2 and E004_2 reductions always apply.
			if (invalid == false) {
				resdmg = (int)((float)sttdmg * (unitd [0].battle.CalcE003_2 / 100d));		// 反撃ダメージ
				divTo.battle.CalcE004 += (int)((float)sttdmg * (unitd [0].battle.CalcE004_2 / 100d));// 与ダメージ
				sttdmg = (int)((float)sttdmg * (1.0d - unitd [0].battle.CalcE001_2 / 100d) * (1.0d - unitd [0].battle.CalcE003_2 / 100d) * (1.0d - unitd [0].battle.CalcE004_2 / 100d));
			} else {		// 破棄系の戦術
				// For invalid tactics, each listed id is halved only while divTo has the matching
				// active skill.
				if (id == "B005") {
					if (divTo.GetActiveSkills("解毒治療") > 0) {
						sttdmg = sttdmg / 2;
					}
				}
				if (id == "B015") {
					if (divTo.GetActiveSkills("削減治療") > 0) {
						sttdmg = sttdmg / 2;
					}
				}
			}
			unitd [0].battle.BattleDamages += sttdmg;
			unitF [0].battle.BattleDamages += resdmg;
		}
		// 回復
		public void SkillHeeling(DataSet.UnitData unitFrom,DataSet.UnitData unitTo,int power,string name)
		{
			// The healer's ailment entries 4 and 5 are read by position from GetAilment, and
			// either one being 1 stops the heal.
			var ailment = unitFrom.skills.skills.GetAilment ();
			if (ailment [5] == 1 || ailment [4] == 1)		// 戦闘不能
				return;
			int sttdmg = 0;		// 回復される値
			// The coefficient is 100 plus the healer's full WIS, clamped to the recovery range.
			// For example, WIS 30 gives 130, and HP 500 with power 20 then heals 500 * 0.2 * 1.3 =
			// 130 before CalcC001_2 is applied.
			var coef = 100 + unitFrom.WIS;
			Debug.Log ("rcvcoef " + coef + "  unitFrom.WIS " + unitFrom.WIS);
			coef = Math.Min (HDDataSetDef.MAXRECOVERYCOEFF, Math.Max (HDDataSetDef.MINRECOVERYCOEFF, coef));
			Debug.Log ("rcvcoef " + coef);

			sttdmg = (int)(unitFrom.battle.HP * (double)power / 100 * (double)coef / 100);
			Debug.Log (name + "値：" + sttdmg + " = unitFrom.battle.HP:" + unitFrom.battle.HP + " * power:" + power + " / 100 * rcvcoef:" + coef + " / 100");
			// 増幅効果
			sttdmg = (int)(sttdmg * (1.0d + unitFrom.battle.CalcC001_2 / 100d)); 
			Debug.Log ("増幅効果　" + name + "：" + sttdmg + " unitFrom.battle.CalcC001_2:" + unitFrom.battle.CalcC001_2);
			// Healing is stored as negative BattleDamages on the target, and it is skipped when
			// the target's ailment entry 3 is 1.
			ailment = unitTo.skills.skills.GetAilment ();
			if (ailment [3] != 1)
				unitTo.battle.BattleDamages -= sttdmg;
			Debug.Log ("中間変数ダメージ値(" + unitTo.unique + ")：" + unitTo.battle.BattleDamages);
		}
		public void SkillExec11(DataSet.DivisionData divFrom, DataSet.UnitData unitFrom, DataSet.UnitData[] unitTo, int power, string name, string id, string str, int n)
		{
			// An n of -1 adds power to every CalcK1 entry; any other n adds power to that single
			// entry and must be a valid index.
			if (n == -1) {
				for (int i = 0; i < unitFrom.battle.CalcK1.Count; i++) {
					unitFrom.battle.CalcK1 [i] += power;
				}
			} else {
				unitFrom.battle.CalcK1 [n] += power;
				Debug.Log (id + " " + name + "[" + power + "] 所持：" + unitFrom.unique + "　特攻数：" + unitFrom.battle.CalcK1 [n]);
			}
		}
		/// 戦術発動「特殊演出」のみ
		public string TacticsSpecials(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom,string id,string name,int power,string target,int index,
			SkillConfig.SkillBase.SkillTiming timing)
		{
			DataSet.DivisionData divTo;
			List<DataSet.UnitData> unitTo;
			divFrom.SetSelectTarget (divFrom.dominions == 0 ? battleDivision [0] : battleDivision [1], target,
				divFrom.GetDivsIndex (index), divFrom.dominions == 0 ? Enemy2PlayerTarget : Player2EnemyTarget, 
				out divTo, out unitTo, timing);
			// The two characters at positions 4 and 5 of id are parsed as a number and offset by
			// 20 to index CalcK, so id must be at least six characters long with digits in those
			// positions.
			int idx = int.Parse (id.Substring (4, 2)) - 20;
			// A stored 100 counts as unset and is always replaced. Otherwise the tactic fires only
			// when power exceeds the stored value, and returns null when it does not. For example,
			// stored 40 with power 30 gives null, while power 50 stores 50 and returns "Special".
			if (divFrom.battle.CalcK [idx] != 100) {
				if (divFrom.battle.CalcK [idx] >= power) {
					return null;
				}
			}
			foreach (var u in divFrom.unit) {
			}
			divFrom.battle.CalcK [idx] = power;
			return "Special";
		}
		public void SkillExec12A(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, string str)
		{
			Debug.Log (id + " " + name + "[" + power + "] 所持：" + unitFrom.unique);
			// Adds power to CalcL1 of every other present unit in divFrom that lacks CalcH108.
			// Units are limited to tribes matching str, or all units when str is null.
			foreach (var div_unit in divFrom.unit) {
				if (div_unit == null)						// ユニットなし
					continue;
				if(div_unit.index == unitFrom.index) 		// スキル保持ユニットは反映しない
					continue;
				if(div_unit.battle.CalcH108 > 0) 		// 即死
					continue;
				if (div_unit.tribe.NTCountStr (str) > 0 || str == null) {		// 指定種族の場合
					div_unit.battle.CalcL1 += power;
				}
			}
		}
		public void SkillExec12B(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, int type)
		{
			if (divFrom.CheckAlive () > 3) {     // 生存しているユニットが４人以上の場合にのみ適用
				foreach (var div_unit in divFrom.unit) {
					if (div_unit == null)						// ユニットなし
						continue;
					if (div_unit.battle.CalcH108 > 0) 		// 即死
						continue;
					// type selects one of the four counters 31 to 34, and any other value changes
					// nothing. Unlike SkillExec12A, the skill holder itself is included.
					switch (type) {
					case 31:
						div_unit.battle.CalcL031 += power;
						break;
					case 32:
						div_unit.battle.CalcL032 += power;
						break;
					case 33:
						div_unit.battle.CalcL033 += power;
						break;
					case 34:
						div_unit.battle.CalcL034 += power;
						break;
					}
				}
			}
		}
		/// 信仰付与
		public void SkillExec12C(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, int type)
		{
			foreach (var div_unit in divFrom.unit) {
				if (div_unit == null)						// ユニットなし
					continue;
				if (div_unit.index == unitFrom.index) 		// スキル保持ユニットは反映しない
					continue;
				if (div_unit.battle.CalcH108 > 0) 		// 即死
					continue;
				// Each matching entry in a unit's divine list adds power once, so a unit that
				// lists the type twice gains it twice.
				foreach (var div in div_unit.divine) {
					if (div == type) {
						div_unit.battle.CalcL1 += power;
					}
				}
			}
		}

		//HP回復
		public void RecoveryExec(DataSet.DivisionData divFrom, DataSet.UnitData unitFrom, int power, string name, string id)
		{
			// Applies only when the holder is dead, and not while H105 or H107 is active. It sets
			// rather than adds Recoverys, as a percent of max HP: max 500 with power 20 gives 100.
			// TagDefend later passes this value as the recovery.
			if (unitFrom.DEATH) {
				Debug.Log (id + " " + name + "[" + power + "] 所持：" + unitFrom.unique + " 目標：" + unitFrom.unique);
				if (unitFrom.skills.skills.GetSkillIdActiveCount ("H105") + unitFrom.skills.skills.GetSkillIdActiveCount ("H107") > 0) {
					//	行動不能 or 戦闘不能
					return;
				}
				unitFrom.battle.Recoverys = unitFrom.hp.max * power / 100;
				Debug.Log (name + "値：" + (unitFrom.hp.max * power / 100) + " = unitFrom.battle.HP:" + unitFrom.hp.max + " * power:" + power + " / 100");
			}
		}

		/// ターンチャージ
		public void SkillExec13A(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, string str)
		{
			// Same unit filtering as SkillExec12A, but power goes into CalcM1.
			foreach (var div_unit in divFrom.unit) {
				if (div_unit == null)						// ユニットなし
					continue;
				if(div_unit.index == unitFrom.index) 		// スキル保持ユニットは反映しない
					continue;
				if(div_unit.battle.CalcH108 > 0) 		// 即死
					continue;
				if (div_unit.tribe.NTCountStr (str) > 0 || str == null) {	// 指定種族の場合
					div_unit.battle.CalcM1 += power;
				}
			}
		}

		// ターン配布
		public void SkillExec13B(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, int type)
		{
			// Same four-or-more rule and type mapping as SkillExec12B, but power goes into the M
			// counters.
			if (divFrom.CheckAlive () > 3) {    // 生存しているユニットが４人以上の場合にのみ適用
				foreach (var div_unit in divFrom.unit) {
					if (div_unit == null)						// ユニットなし
						continue;
					if (div_unit.battle.CalcH108 > 0) 		// 即死
						continue;
					switch (type) {
					case 31:
						div_unit.battle.CalcM031 += power;
						break;
					case 32:
						div_unit.battle.CalcM032 += power;
						break;
					case 33:
						div_unit.battle.CalcM033 += power;
						break;
					case 34:
						div_unit.battle.CalcM034 += power;
						break;
					}
				}
			}
		}

		public void SkillExec13C(DataSet.DivisionData divFrom,DataSet.UnitData unitFrom, int power, string name, string id, int type)
		{
			// Same divine matching as SkillExec12C, but power goes into CalcM1, once per matching
			// entry.
			foreach (var div_unit in divFrom.unit) {
				if (div_unit == null)						// ユニットなし
					continue;
				if (div_unit.index == unitFrom.index) 		// スキル保持ユニットは反映しない
					continue;
				if (div_unit.battle.CalcH108 > 0) 		// 即死
					continue;
				foreach (var div in div_unit.divine) {
					if (div == type) {
						div_unit.battle.CalcM1 += power;
					}
				}
			}
		}

		#region tactics skills
		private string GetTacticsAilmentName(string name)
		{
			// The six 付与 names are mapped to their attack names; any other name is returned
			// unchanged.
			string ret = name;
			switch (name) {
			case "毒化付与":
				ret = "毒化攻撃";
				break;
			case "麻痺付与":
				ret = "麻痺攻撃";
				break;
			case "呪い付与":
				ret = "呪の一撃";
				break;
			case "魅了付与":
				ret = "魅了攻撃";
				break;
			case "封印付与":
				ret = "封印攻撃";
				break;
			case "解除付与":
				ret = "解除攻撃";
				break;
			}
			return ret;
		}
		private int GetAntiAilment(string name,DataSet.DivisionDataBattle anti)
		{
			// Four attack names each map to one G counter of the division battle data; any other
			// name, including 魅了攻撃 and 封印攻撃, returns 0.
			int ret = 0;
			switch (name) {
			case "毒化攻撃":
				ret = anti.CalcG001;
				break;
			case "呪の一撃":
				ret = anti.CalcG002;
				break;
			case "麻痺攻撃":
				ret = anti.CalcG003;
				break;
			case "解除攻撃":
				ret = anti.CalcG004;
				break;
			}
			return ret;
		}
		#endregion
	}
}
