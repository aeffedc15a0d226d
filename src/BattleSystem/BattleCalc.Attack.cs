/*
 * Resolves one attack action and returns it as a list of encoded tag strings. For each defender in
 * unitTo, the attacker's damage runs through a chain of modifier calls, and only the first
 * defender can counter. HP loss, deaths, revivals, rankings and the attack, damage and score
 * totals are then applied. An AttackCode, one DefendCode per defender and optionally UpdateCodes
 * for every unit are encoded into the class-level tags list in that order, followed by refresh and
 * H001 tags. SetH101 compares the two divisions' H001 values and locks the weaker side, and
 * SetTagH001 turns the resulting targetH101 and powerH101 into two FieldCode tags.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using TMPro;
using DataSet;
using SkillConfig;
namespace BattleSystem
{
	/// <summary>
	/// 戦闘に関するクラス
	/// </summary>
	public partial class BattleCalc : MonoBehaviour
	{
		/// <summary>
		/// 攻撃計算
		/// </summary>
		/// <param name="divFrom">攻撃側師団情報</param>
		/// <param name="divTo">防御側師団情報</param>
		/// <param name="unitFrom">攻撃ユニット</param>
		/// <param name="unitTo">防御ユニットリスト</param>
		public List<String> SkillExecAttack(DivisionData divFrom, DivisionData divTo, UnitData unitFrom, List<UnitData> unitTo)
		{
			// tags is a class-level list that the method returns as is, so clearing it first
			// leaves only this action's tags, and the next call clears that same list again.
			tags.Clear();
			int killCount = 0;
			// Indexed by defender location (0 to 5); marks units whose status is already in a
			// DefendCode, so the full refresh at the end skips them on the defending side.
			bool[] Collect = new bool[6];
			// The location that the P010 exclusive-defense check applies to, picked by the
			// attacker's side: side 0 uses Player2EnemyTarget, any other side uses
			// Enemy2PlayerTarget.
			int interlocking = (divFrom.dominions == 0) ? Player2EnemyTarget : Enemy2PlayerTarget;

			AttackCode AttackCode = new AttackCode();
			List<DefendCode> DefendCode = new List<DefendCode>();
			// Self-destruct damage dealt back to the attacker, one slot per defender location; the
			// sum is added to the attacker's total after the loop.
			List<double> counter = new List<double>() { 0, 0, 0, 0, 0, 0 };
			// dmgD is damage to the current defender; dmgC is the counter damage, set only for the
			// first defender and carried past the loop.
			double dmgD = 0;
			double dmgC = 0;
			// dmgA adds up the attacker's drain heal across all defenders and is later subtracted
			// from the counter damage the attacker takes.
			double dmgA = 0;
			// dmgCD is the first defender's drain heal from its counter, subtracted from that
			// defender's damage; dmgSelf is the attacker's self-destruct damage added to the first
			// defender.
			double dmgCD = 0;
			double dmgSelf = 0;
			int DmgBarrierA = 0;
			int DmgBarrierD = 0;
			// Filled once by BTL_ForceUp for the first defender: index 0 is added to
			// divFrom.force, 1 is added to divTo.force and 2 is subtracted from it.
			List<int> force = new List<int>(){ 0, 0, 0 };
			// nuMiss marks the counter as parried (V008) and miss marks the attack as parried
			// (J009); each one blocks the opposite BTL_RyurinProtect adjustment.
			bool nuMiss = false;
			bool miss = false;

			Debug.Log("#### 攻撃行動計算 ####");
			Debug.Log("攻撃側師団：" + divFrom.unique + " 攻撃者:" + unitFrom.unique);
			Debug.Log("防御側師団：" + divTo.unique + "　防御側人数：" + unitTo.Count);

			// Index 0 is the primary target; only it can counter and only it gets protection,
			// force, drain-counter and script handling.
			for (int i = 0; i < unitTo.Count; i++) {

				Debug.Log("　　防御者：" + unitTo[i].unique);
				DefendCode.Add(new DefendCode());

				// The loop runs once per defender, so the lookup keeps a single "I007;n" entry;
				// with attackCount 3 the panel holds "I007;3" once.
				if (attackCount > 1) {	// 攻撃回数が2以上なら
					if (AttackCode.panelAtt.FindIndex(a => a == "I007;"+attackCount) == -1) {	// 重複禁止
						AttackCode.panelAtt.Add("I007;"+attackCount);
					}
				}

				// Must run before the parry check, because parrying needs criticalDamageUP to be 0
				// and this call sets that value for this target.
				unitFrom.BTL_CriticalDamageUp(unitTo[i]);

				// A parry needs all three: the attacker has no active 次元斬撃, the defender's
				// BTL_CheckParrying passes with the attacker's CalcI017, and no critical hit.
				if (unitFrom.skills.skills.GetSkillNameActiveCount("次元斬撃") == 0 && unitTo[i].BTL_CheckParrying(unitFrom.battle.CalcI017) && unitFrom.battle.criticalDamageUP == 0) {
					DefendCode[i].panelDef.Add("J009");		// (防御)会心完封
					miss = true;
				}
				// Evasion replaces a parry: J009 is removed so only J010 is shown, but miss stays
				// true, so the defender's Ryurin adjustment is still skipped.
				if (unitTo[i].BTL_CheckEvade(divTo, unitFrom, 0)) {
					DefendCode[i].panelDef.Add("J010");		// (防御)攻撃回避
					DefendCode[i].panelDef.Remove("J009");
				}

				unitTo[i].BTL_CheckI010I012(unitFrom, ref AttackCode.panelAtt);

				// Pre-hit ailments are not applied to a defender that evaded.
				if (DefendCode[i].panelDef.FindIndex(a => a == "J010") == -1) {
					DefendCode[i].ailment = SetAilmentBefore(DefendCode[i].ailment, 0, unitFrom, unitTo[i], divTo, i, ref AttackCode.panelAtt, ref DefendCode[i].panelDef);
				}

				dmgD = unitFrom.BTL_GetAttackDamage(divTo, unitTo[i]);

				Debug.Log("攻撃ダメージ：" + dmgD);

				dmgD = unitFrom.BTL_GetCriticalDamage(dmgD);

				if (unitFrom.battle.criticalDamageUP > 0) {
					DefendCode[i].panelDef.Add("V001");	// (攻撃)会心発動
					if (unitFrom.battle.CalcI011 > 0) {
						DefendCode[i].panelEnv.Add("I011");
					}
				}

				// The special-effectiveness multiplier is applied only when the hit was neither
				// parried nor evaded.
				if (DefendCode[i].panelDef.FindIndex(a => a == "J009" || a == "J010") == -1) {
					dmgD = unitFrom.BTL_GetTokkouDamage(divFrom, unitTo[i], dmgD, ref DefendCode[i].panelEnv, ref DefendCode[i].panelDef);
				}

				dmgD = unitFrom.BTL_GetZenryokuDamage(dmgD, ref AttackCode.panelAtt);
				dmgD = unitFrom.BTL_GetMultiAttack(dmgD, ref AttackCode.dmgCount, ref AttackCode.panelAtt);

				// Skipped when the attacker has I018 or its own J025. Example: dmgD 200 with
				// CalcJ025 30 gives 200 - 60 = 140.
				if (unitTo[i].battle.CalcJ025 > 0 && unitFrom.battle.CalcI018 == 0 && unitFrom.battle.CalcJ025 == 0) {
					// (守9)生存本能 愛・友情ダメージ軽減スキル
					dmgD -= dmgD * unitTo[i].battle.CalcJ025 / 100;
					DefendCode[i].panelDef.Add("J025");
				}

				// Example: dmgD 200 with CalcI018 50 gives 300; because of the check above, an
				// I018 attacker never meets the J025 reduction in the same hit.
				if (unitFrom.battle.CalcI018 > 0) {	// (攻18)魔滅
					dmgD += dmgD * unitFrom.battle.CalcI018 / 100;
					if (AttackCode.panelAtt.FindIndex(a => a == "I018") == -1) {
						AttackCode.panelAtt.Add("I018");
					}
				}
					
				dmgD = unitTo[i].BTL_GetDiffBody(dmgD, ref DefendCode[i].panelDef);
				// The last argument is true only when the defender has no active J026, the
				// attacking division's TotalP010 is above 0 and the defender stands at the
				// interlocking location.
				dmgD = unitTo[i].BTL_ExclusiveDefense(dmgD, ref DefendCode[i].panelDef, ref AttackCode.panelAtt, (unitTo[i].skills.skills.GetSkillIdActiveCount("J026") == 0 && divFrom.TotalP010 > 0 && unitTo[i].location == interlocking) ? true : false);

				Debug.Log("<b>職相性補正（防御側）</b>");
				dmgD = unitFrom.BTL_JobCorrect(unitTo[i], dmgD, ref DefendCode[i].panelEnv);

				// A counter is computed only for the first defender, when CalcH104 is below 2 and
				// CalcH106 is 0; every branch that refuses one clears target, effectA and soundA
				// so no counter is shown.
				if (i == 0 && unitTo[i].battle.CalcH104 < 2 && unitTo[i].battle.CalcH106 == 0) {
					// 単体攻撃を受けていない場合または防御側無効スキルを持っている場合の反撃計算処理
					if (unitFrom.skills.skills.GetSkillNameActiveCount("遠隔攻撃") == 0 || divTo.GetActiveSkills("遠隔無効") > 0) {
						// An attacker with 次元斬撃 is never countered.
						if (unitFrom.skills.skills.GetSkillNameActiveCount("次元斬撃") == 0) {
							Debug.Log("#### 反撃計算[" + unitTo[i].unique + "] ####");
							dmgC = 0;
							// Position code is side times 10 plus location; side 1, location 3
							// gives 13, the same code AttackCode.target uses.
							DefendCode[i].target = divFrom.dominions * 10 + unitFrom.location;
							DefendCode[i].effectA = unitTo[i].unitDatas.effects[0];
							DefendCode[i].soundA = unitTo[i].unitDatas.sounds[0];

							// The counter's critical roll; the attacker's parry check below passes
							// 0 where the main attack passes CalcI017.
							unitTo[i].BTL_CriticalDamageUp(unitFrom);

							if (unitFrom.BTL_CheckParrying(0) && unitTo[i].battle.criticalDamageUP == 0) {
								AttackCode.panelDef.Add("V008");	// (攻撃)会心完封 攻撃側
								nuMiss = true;
							}
							AttackCode.ailment = SetAilmentBefore(AttackCode.ailment, 1, unitTo[i], unitFrom, divFrom, i, ref DefendCode[i].panelAtt, ref DefendCode[i].panelDef);
							dmgC = unitFrom.BTL_GetAttackDamageCounter(divFrom, unitTo[i]);

							Debug.Log("反撃ダメージ：" + dmgC);

							dmgC = unitTo[i].BTL_GetCriticalDamage(dmgC);

							if (unitTo[i].battle.criticalDamageUP > 0) {
								AttackCode.panelDef.Add("V007");	// (防御)会心発動
								if (unitTo[i].battle.CalcI011 > 0) {
									DefendCode[i].panelAtt.Add("I011");
								}
							}

							// As for the main hit, special effectiveness is skipped when the
							// counter was parried.
							if (AttackCode.panelDef.FindIndex(a => a == "V008") == -1) {
								dmgC = unitTo[i].BTL_GetTokkouDamageCounter(divTo, unitFrom, dmgC, ref AttackCode.panelEnv, ref AttackCode.panelDef);
							}

							dmgC = unitFrom.BTL_GetResistDamageCounter(dmgC, ref AttackCode.panelDef);

							if (unitFrom.battle.CalcJ025 > 0 && unitTo[i].battle.CalcI018 == 0 && unitTo[i].battle.CalcJ025 == 0) {
								// (守9)生存本能 愛・友情ダメージ軽減スキル
								dmgC -= dmgC * unitFrom.battle.CalcJ025 / 100;
								AttackCode.panelDef.Add("J025");
							}

							if (unitTo[i].battle.CalcI018 > 0) {	// (攻18)魔滅
								dmgC += dmgC * unitTo[i].battle.CalcI018 / 100;

								if (DefendCode[i].panelAtt.FindIndex(a => a == "I018") == -1) {
									DefendCode[i].panelAtt.Add("I018");
								}
							}

							dmgC = unitFrom.BTL_GetDiffBody(dmgC, ref AttackCode.panelDef);

							Debug.Log("<b>職相性補正（攻撃側）</b>");
							dmgC = unitTo[i].BTL_JobCorrect(unitFrom, dmgC, ref AttackCode.panelEnv);
							
							// The two adjustments run in this order, so the counter adjustment
							// below already sees the adjusted dmgD.
							if (!nuMiss) {	// 攻撃側が防御の場合は無効
								// 攻撃者と反撃者のダメージによってダメージ値の補正をかける
								dmgD = unitTo[i].BTL_RyurinProtect(unitFrom, dmgD, dmgC, ref DefendCode[i].panelDef);
							}
							if (!miss) {	// 攻撃側が防御の場合は無効
								// 攻撃者と反撃者のダメージによってダメージ値の補正をかける
								dmgC = unitFrom.BTL_RyurinProtect(unitTo[i], dmgC, dmgD, ref AttackCode.panelDef);
							}
						} else {
							DefendCode[i].target = -1;
							DefendCode[i].effectA = -1;
							DefendCode[i].soundA = HDDataSetDef.STRTAGNONE;
						}
					} else {
						DefendCode[i].target = -1;
						DefendCode[i].effectA = -1;
						DefendCode[i].soundA = HDDataSetDef.STRTAGNONE;
					}
				} else {
					DefendCode[i].target = -1;
					DefendCode[i].effectA = -1;
					DefendCode[i].soundA = HDDataSetDef.STRTAGNONE;
				}

				// Cover data belongs to the first defender only: changeTargetSkill 1 adds J012, 0
				// adds J013, 2 adds L032, and any other value adds nothing.
				if (i == 0) {
					Debug.Log("庇う対象値：" + divTo.battle.targetBackUp);
					Debug.Log("庇うスキル：" + divTo.battle.changeTargetSkill);
					DefendCode[i].protection = divTo.battle.targetBackUp;

					switch (divTo.battle.changeTargetSkill) {
						case 1:
							DefendCode[i].panelDef.Add("J012");
							break;
						case 0:
							DefendCode[i].panelDef.Add("J013");
							break;
						case 2:
							DefendCode[i].panelDef.Add("L032");
							break;
					}

					force = unitFrom.BTL_ForceUp(unitTo[i], divTo);
				}

				// Parried or evaded hits deal no damage to this defender.
				if (DefendCode[i].panelDef.FindIndex(a => a == "J009" || a == "J010") != -1) {
					dmgD = 0;
					DefendCode[i].panelDef.Remove("V007");
				}
				// A parried counter deals no damage to the attacker.
				if (AttackCode.panelDef.FindIndex(a => a == "V008") != -1) {
					dmgC = 0;
					AttackCode.panelDef.Remove("V007");
				}

				// Drain heal needs no active H105, CalcH106 of 0 and a hit that landed; it applies
				// to the first defender only unless the attacker has 複数異常. The amount accumulates
				// in dmgA.
				if (unitFrom.skills.skills.GetSkillIdActiveCount("H105") == 0 && unitFrom.battle.CalcH106 == 0 && dmgD > 0) {

					if (unitFrom.skills.skills.GetSkillNameActiveCount("複数異常") > 0 || i == 0) {
						dmgA += unitFrom.BTL_DamageHeal(unitTo[i], ref AttackCode.panelAtt);
					}
				}
				if (dmgA > 0) {
					Debug.Log(unitFrom.unique + ".吸血攻撃[回復値]（攻撃側）=" + dmgA);
				}

				// Reset for each defender so that only the first defender's drain, which needs
				// 反撃異常 and a counter that landed, is subtracted.
				dmgCD = 0;	// 攻撃効果「吸血攻撃」代入用変数
				if (i == 0) {	// 先頭キャラの場合
					if (unitTo[0].skills.skills.GetSkillIdActiveCount("H105") == 0 && unitTo[0].battle.CalcH106 == 0 && dmgC > 0) {
						if (unitTo[0].skills.skills.GetSkillNameActiveCount("反撃異常") > 0) {
							dmgCD = unitTo[0].BTL_DamageHeal(unitFrom, ref DefendCode[0].panelAtt);
						}
					}
					if (dmgCD > 0) {
						Debug.Log(unitTo[i].unique + ".吸血攻撃[回復値]（反撃側） =" + dmgCD);
					}
				}

				// Post-hit ailments need damage above 0, so parried, evaded or fully reduced hits
				// apply none.
				if (dmgD > 0) {
					DefendCode[i].ailment = SetAilmentAfter(DefendCode[i].ailment, 0, unitFrom, unitTo[i], divTo, i, ref AttackCode.panelAtt, ref DefendCode[i].panelDef);
				}
				if (dmgC > 0) {
					AttackCode.ailment = SetAilmentAfter(AttackCode.ailment, 1, unitTo[i], unitFrom, divFrom, i, ref DefendCode[i].panelAtt, ref DefendCode[i].panelDef);
				}

				Debug.Log(dmgD + " - cdh=" + dmgCD + " = " + (dmgD - dmgCD) );
				Debug.Log(unitTo[i].unique + ".battle.CalcH013=" + unitTo[i].battle.CalcH013);

				// Example: dmgD 80 and dmgCD 15 leave 65 for SpriteAttack and the area rules
				// below.
				dmgD -= dmgCD;

				unitFrom.SpriteAttack(dmgD, i, unitTo[i], divFrom, divTo, ref AttackCode.panelAtt);

				// With 軍団攻撃, every target including the first is halved unless 全域攻撃 is active and
				// neither 全域無効 nor 範囲無効 is present, and 範囲無効 halves again (400 → 200 → 100). Under
				// unblocked 全域攻撃, or without 軍団攻撃, only targets after the first are halved.
				if (unitFrom.skills.skills.GetSkillNameActiveCount("軍団攻撃") > 0) {

					if (unitFrom.skills.skills.GetSkillNameActiveCount("全域攻撃") <= 0 || divTo.GetActiveSkills("全域無効") != 0 || divTo.GetActiveSkills("範囲無効") != 0) {
						dmgD = dmgD / 2;
						if (divTo.GetActiveSkills("範囲無効") > 0) {
							dmgD = dmgD / 2;// 範囲無効もある場合は更に半分減
						}
					} else {
						if (i > 0) {// 全域攻撃
							dmgD = dmgD / 2;// 全域攻撃が発動したらダメージ半減
						}
					}
				} else {
					if (i > 0) {// 範囲攻撃
						dmgD = dmgD / 2;// 範囲攻撃はダメージ半減
					}
				}								

				// 庇い護衛スキル
				CalcJ023024();// 庇い護衛スキル用計算処理
				           
				Debug.Log("自決自爆(防)："+ unitTo[i].battle.CalcI013 + "  divTo.barrier:" + divTo.barrier + " + unitTo[" + i + "].HP:" + unitTo[i].HP + " - atk:" + dmgD + " = " + (divTo.barrier + unitTo[i].HP - dmgD) );
				// Triggers when this hit would exhaust barrier plus HP. Example: barrier 10, HP 50
				// and dmgD 60 give 0, so it triggers. The result is stored in counter at the
				// defender's location.
				if (unitTo[i].battle.CalcI013 > 0 && ((divTo.barrier + unitTo[i].HP) - dmgD) <= 0) {	// (攻13)自決
					Debug.Log("自爆スキルダメージ計算（防御側死亡時）");
					counter[unitTo[i].location] = unitTo[i].BTL_DestructDamage(unitFrom, false);
					// 攻撃側が以下を持っていたらダメージ半減
					if (unitFrom.battle.CheckAttackSkill[1] || 
						unitFrom.battle.CheckAttackSkill[2] || 
						unitFrom.skills.skills.GetSkillNameActiveCount("神魔体躯") > 0 ||
						MyStringExtensions.NTCompareStr(unitFrom.tribe, "炎", "超"))
					{
						counter[unitTo[i].location] = counter[unitTo[i].location] / 2;
					}

					Debug.Log(unitTo[i].unique + ".自爆ダメージ[" + i + "]=" + counter[unitTo[i].location]);
					DefendCode[i].panelAtt.Add("I013");	// (攻撃)自決
				}

				dmgSelf = 0;
				// The attacker can self-destruct only against the first defender, judged against
				// the counter damage; the result is added to that defender's damage through
				// dmgSelf.
				if (i == 0) {	// 先頭キャラの場合
					Debug.Log("自決自爆(攻)："+ unitFrom.battle.CalcI013 + "  divFrom.barrier:" + divFrom.barrier + " + unitFrom.HP:" + unitFrom.HP + " - cnt:" + dmgC + " = " + (divFrom.barrier + unitFrom.HP - dmgC));
					if (unitFrom.battle.CalcI013 > 0 && ((divFrom.barrier + unitFrom.HP) - dmgC) <= 0) {	// (攻13)自決
						Debug.Log("自爆スキルダメージ計算（攻撃側死亡時）");
						double tottenC = unitFrom.BTL_DestructDamage(unitTo[i], true);
						// Halved when the first defender has ranged attack not blocked by
						// divFrom's 遠隔無効, or has 次元斬撃, 神魔体躯 or the tribe check.
						if ((unitTo[i].skills.skills.GetSkillNameActiveCount("遠隔攻撃") > 0 && divFrom.GetActiveSkills("遠隔無効") == 0) 
							|| (unitTo[i].skills.skills.GetSkillNameActiveCount("次元斬撃") > 0 
								|| unitTo[i].skills.skills.GetSkillNameActiveCount("神魔体躯") > 0 
								|| MyStringExtensions.NTCompareStr(unitTo[i].tribe, "炎", "超"))
							) 
						{
							dmgSelf += tottenC / 2;
						} else {
							dmgSelf += tottenC;
						}
						AttackCode.panelAtt.Add("I013");	// (攻撃)自決
					}
				}

				// Truncated to int; dmgSelf is 0 for every defender after the first.
				unitTo[i].battle.BattleDamages = (int)(dmgD + dmgSelf);

				Debug.Log("【" + unitTo[i].unique + "(HP:" + unitTo[i].hp.now + ")】 最終ダメージ値(atk:" + dmgD + ")：" + unitTo[i].battle.BattleDamages );

				// SubHP's return value becomes the defender's barrier field in its DefendCode.
				DmgBarrierD = divTo.SubHP(unitTo[i].location, unitTo[i].battle.BattleDamages);
				// ranking.attack keeps the largest single hit this attacker has dealt.
				unitFrom.ranking.attack	= ( unitFrom.ranking.attack < unitTo[i].battle.BattleDamages ) ? unitTo[i].battle.BattleDamages : unitFrom.ranking.attack;

				// Side 0 attacking adds to attack and raises score by damage times cost, for
				// example 120 times 3 gives 360; the other side adds to damage and lowers score by
				// the same product.
				if (divFrom.dominions == 0) {
					attack += unitTo[i].battle.BattleDamages;
					score += unitTo[i].battle.BattleDamages * unitTo[i].cost;
				} else {
					damage += unitTo[i].battle.BattleDamages;
					score -= unitTo[i].battle.BattleDamages * unitTo[i].cost;
				}

				HDDataSetDef.ENUMTAGLIFE life = HDDataSetDef.ENUMTAGLIFE.演出無し;

				// On death, J018 recovery is evaluated and kill and death rankings update. If
				// Recoverys ends above 0, HP is restored and the revival effect plays instead of
				// counting a kill.
				if (unitTo[i].DEATH) {
					// ユニット死亡判定
					Debug.Log(unitTo[i].unique + "死亡判定(HP:" + unitTo[i].hp.now + ")");
					life = HDDataSetDef.ENUMTAGLIFE.死亡演出;
					unitTo[i].skills.skills.BattleJ018ExecCalc(divTo, divTo, unitTo[i], unitTo);
					RecoveryExec(divTo, unitTo[i], unitTo[i].battle.CalcJ018, "リカバリ", "J018");
					DefendCode[i].scream = SetScream(unitTo[i]);

					unitFrom.ranking.kill++;// 撃破
					unitTo[i].ranking.death++;// 死亡

					if (unitTo[i].battle.Recoverys > 0) {
						unitTo[i].hp.now += unitTo[i].battle.Recoverys;
						DefendCode[i].recovery = unitTo[i].battle.Recoverys;
						life = HDDataSetDef.ENUMTAGLIFE.再生演出;
					} else {
						killCount++;// 死亡カウント加算
					}
				}

				// The enum value is cast to an int and used as an index into STRTAGLIFE.
				DefendCode[i].life = HDDataSetDef.STRTAGLIFE[(int)life];
				DefendCode[i].unit.Add(divTo.dominions);
				DefendCode[i].unit.Add(unitTo[i].location);
				DefendCode[i].damage.Add(unitTo[i].battle.BattleDamages);
				DefendCode[i].viewDamage = true;
				DefendCode[i].barrier = DmgBarrierD;

				// No critical marker is shown when the final damage is 0.
				if (dmgD == 0) {
					DefendCode[i].panelDef.Remove("V001");	// 会心判定削除
				}

				DefendCode[i].effectD = unitFrom.unitDatas.effects[1];
				DefendCode[i].soundD = unitFrom.unitDatas.sounds[1];

				// Only the first defender gets a script entry, and only when its counter did
				// damage or it died; the second entry comes from SetAttackScript.
				if (i == 0) {
					if (dmgC > 0 || unitTo[i].DEATH) {	// ハズレ時は無効

						DefendCode[i].script.Add(unitTo[i].id);
						DefendCode[i].script.Add(SetAttackScript(unitTo[i]));
						Debug.Log(DefendCode[i].script[0] + ":" + DefendCode[i].script[1]);
					}
				}

				// Status is recomputed after damage and revival. The six values are HP, max HP,
				// POW, DEF, SPD and WIS, the same order AttackCode and UpdateCode use.
				InitAllTimingSkillExecCalc();
				unitTo[i].SetBattleStatusAll(divTo, divFrom);
				DefendCode[i].status.Add(unitTo[i].battle.HP);
				DefendCode[i].status.Add(unitTo[i].hp.max);
				DefendCode[i].status.Add(unitTo[i].POW);
				DefendCode[i].status.Add(unitTo[i].DEF);
				DefendCode[i].status.Add(unitTo[i].SPD);
				DefendCode[i].status.Add(unitTo[i].WIS);
				Collect[unitTo[i].location] = true;
			}

			Debug.Log(dmgC + " - adh=" + dmgA + " = " + (dmgC - dmgA));

			// Example: counter 50 and drain 20 leave 30, before self-destruct damage is added.
			dmgC -= dmgA;

			// force[0] is skipped only when the first defender's panel holds both J010 and J016.
			if (DefendCode[0].panelDef.FindIndex(a => a == "J010") == -1 || DefendCode[0].panelDef.FindIndex(a => a == "J016") == -1) {
				divFrom.force += force[0];
			}
			// The same rule on the attacker's panel gates force[1], and the nested rule on the
			// defender's panel gates force[2].
			if (AttackCode.panelDef.FindIndex(a => a == "J010") == -1 || AttackCode.panelDef.FindIndex(a => a == "J016") == -1) {
				divTo.force += force[1];
				if (DefendCode[0].panelDef.FindIndex(a => a == "J010") == -1 || DefendCode[0].panelDef.FindIndex(a => a == "J016") == -1) {
					divTo.force -= force[2];
				}
			}

			// The attacker's total is the counter damage plus every defender's self-destruct
			// damage.
			unitFrom.battle.BattleDamages = (int)(dmgC + counter.Sum());

			Debug.Log("【" + unitFrom.unique + "(HP:" + unitFrom.hp.now + ")】 ダメージ値(cnt:" + dmgC + ")：" + unitFrom.battle.BattleDamages );

			// ダメージ減算処理
			DmgBarrierA = divFrom.SubHP(unitFrom.location, unitFrom.battle.BattleDamages);

			// ランキング用(計算)
			unitTo[0].ranking.strike = (unitTo[0].ranking.strike < unitFrom.battle.BattleDamages) ? unitFrom.battle.BattleDamages : unitTo[0].ranking.strike;

			// Each defender's strike ranking keeps its largest self-destruct damage.
			for (int j = 0; j < unitTo.Count; j++) {
				unitTo[j].ranking.strike = (unitTo[j].ranking.strike < (int)counter[unitTo[j].location]) ? (int)counter[unitTo[j].location] : unitTo[j].ranking.strike;
			}

			// Mirrors the defender loop: damage the attacker takes counts as attack when the
			// defending division is side 0.
			if (divTo.dominions == 0) {
				attack += unitFrom.battle.BattleDamages;
				score += unitFrom.battle.BattleDamages * unitFrom.cost;
			} else {
				damage += unitFrom.battle.BattleDamages;
				score -= unitFrom.battle.BattleDamages * unitFrom.cost;
			}

			HDDataSetDef.ENUMTAGLIFE life_ = HDDataSetDef.ENUMTAGLIFE.演出無し;

			// Attacker death follows the defender path and also adds to resultNow: index 2 when
			// the attacker is side 0, index 3 otherwise.
			if (unitFrom.DEATH) {
				// ユニット死亡判定
				Debug.Log(unitFrom.unique + "死亡判定[" + unitFrom.unique + "](HP:" + unitFrom.hp.now + ")");
				life_ = HDDataSetDef.ENUMTAGLIFE.死亡演出;
				unitFrom.skills.skills.BattleJ018ExecCalc(divFrom, divFrom, unitFrom, new List<UnitData>() { unitFrom });
				RecoveryExec(divFrom, unitFrom, unitFrom.battle.CalcJ018, "リカバリ", "J018");
				AttackCode.scream = SetScream(unitFrom);

				unitTo[0].ranking.kill++;// 撃破
				unitFrom.ranking.death++;// 死亡

				// 倒された回数をリザルトに残す
				if (divFrom.dominions == 0) {
					GameDatas.Instance.userData.forceData.resultNow[2] = GameDatas.Instance.userData.forceData.resultNow[2] + 1;
				} else {
					GameDatas.Instance.userData.forceData.resultNow[3] = GameDatas.Instance.userData.forceData.resultNow[3] + 1;
				}

				if (unitFrom.battle.Recoverys > 0) {
					unitFrom.hp.now += unitFrom.battle.Recoverys;
					AttackCode.recovery = unitFrom.battle.Recoverys;
					life_ = HDDataSetDef.ENUMTAGLIFE.再生演出;
				} else {
					killCount++;// 死亡カウント加算
				}
			}

			AttackCode.life = HDDataSetDef.STRTAGLIFE[(int)life_];
			unitFrom.battle.Death = unitFrom.DEATH;

			Debug.Log("師団勢力：" + divFrom.dominions + " 師団内位置：" + unitFrom.location);
			AttackCode.unit.Add(divFrom.dominions);
			AttackCode.unit.Add(unitFrom.location);

			if (dmgC == 0) {
				AttackCode.panelDef.Remove("V007");
			}

			// When no counter can happen (CalcH104 above 1, CalcH106 above 0, unblocked ranged
			// attack, or 次元斬撃), and both counter and self-destruct damage are 0, no damage number
			// is shown; otherwise the total is added.
			if (unitTo[0].battle.CalcH104 > 1 || unitTo[0].battle.CalcH106 > 0 ||
				(unitFrom.skills.skills.GetSkillNameActiveCount("遠隔攻撃") > 0 && divTo.GetActiveSkills("遠隔無効") == 0 && counter.Sum() == 0) ||
				(unitFrom.skills.skills.GetSkillNameActiveCount("次元斬撃") > 0 && counter.Sum() == 0)
			) {

				// 反撃しない時は何もしない
				if (dmgC == 0 && counter.Sum() == 0) {
					AttackCode.viewDamage = false;
				} else {
					AttackCode.damage.Add(unitFrom.battle.BattleDamages);
					AttackCode.viewDamage = true;
				}
			} else {
				AttackCode.damage.Add(unitFrom.battle.BattleDamages);
				AttackCode.viewDamage = true;
			}

			AttackCode.barrier = DmgBarrierA;

			// Maps CheckAttackSkill flags to panel codes. Flag 5 adds both I001 and I002, and flag
			// 2 adds I010 and removes the I006 that flag 1 adds.
			if (unitFrom.battle.CheckAttackSkill[3]) {
				AttackCode.panelAtt.Add("I001");	// 崩壊連鎖判定を追加
			}
			if (unitFrom.battle.CheckAttackSkill[4]) {
				AttackCode.panelAtt.Add("I002");	// 永久追加判定を追加
			}
			if (unitFrom.battle.CheckAttackSkill[5]) {
				AttackCode.panelAtt.Add("I001");	// 崩壊連鎖判定を追加
				AttackCode.panelAtt.Add("I002");	// 永久追加判定を追加
			}
			if (unitFrom.battle.CheckAttackSkill[6]) {
				AttackCode.panelAtt.Add("I004");	// 状態変化暴発
			}
			if (unitFrom.battle.CheckAttackSkill[7]) {
				AttackCode.panelAtt.Add("I019");	// 状態変化逃れ
			}
			if (unitFrom.battle.CheckAttackSkill[0]) {
				AttackCode.panelAtt.Add("I005");	// 古式ゆかしい戦い方
			}
			if (unitFrom.battle.CheckAttackSkill[1]) {
				AttackCode.panelAtt.Add("I006");	// 時代遅れの戦い方
			}
			if (unitFrom.battle.CheckAttackSkill[2]) {
				AttackCode.panelAtt.Add("I010");	// 時代遅れ破り
				AttackCode.panelAtt.Remove("I006");	// 倍撃と同時には発動しないので外す
			}

			InitAllTimingSkillExecCalc();
			unitFrom.SetBattleStatusAll(divFrom, divTo);
			AttackCode.status.Add(unitFrom.battle.HP);
			AttackCode.status.Add(unitFrom.hp.max);
			AttackCode.status.Add(unitFrom.POW);
			AttackCode.status.Add(unitFrom.DEF);
			AttackCode.status.Add(unitFrom.SPD);
			AttackCode.status.Add(unitFrom.WIS);

			Debug.Log("攻撃ターゲットタグ指定-目標数：" + unitTo.Count);
			// 移動目標を行動者別々に指定する
			for (int i = 0; i < unitTo.Count; i++) {
				// One target position per defender, side times 10 plus location.
				AttackCode.target.Add(divTo.dominions * 10 + unitTo[i].location);
			}

			AttackCode.effectA = unitFrom.unitDatas.effects[0];
			AttackCode.soundA = unitFrom.unitDatas.sounds[0];
			AttackCode.ailment = unitFrom.skills.skills.GetAilment();

			AttackCode.effectD = unitTo[0].unitDatas.effects[1];
			AttackCode.soundD = unitTo[0].unitDatas.sounds[1];

			AttackCode.script.Add(unitFrom.id);
			AttackCode.script.Add(SetAttackScript(unitFrom));

			AttackCode.friendly = unitFrom.battle.friendly;
			unitFrom.battle.friendly = false;

			// Tag order is the attack first, then each defender in unitTo order.
			tags.Add(AttackCode.Encode());

			for (int i = 0; i < unitTo.Count; i++) {
				tags.Add(DefendCode[i].Encode());
			}

			// 死亡者が出たか、H104フラグが立っている場合は全ユニットの状態を送る
			if ((killCount > 0) || H104) {
				H104 = false;
				SetH101();// 虚によるステータス操作判定

				// 生死に関わらず全てのユニットの現在情報を送る
				for (int j = 0; j < 6; j++) {

					if (Collect[j] == false && divTo.unit[j] != null) {

						UpdateCode UpdateCode = new UpdateCode();
						UpdateCode.powered = (int)divTo.dominions;
						UpdateCode.unit = divTo.unit[j].location;
						InitAllTimingSkillExecCalc();
						divTo.unit[j].SetBattleStatusAll(divTo, divFrom);
						UpdateCode.status.Add(divTo.unit[j].HP);
						UpdateCode.status.Add(divTo.unit[j].hp.max);
						UpdateCode.status.Add(divTo.unit[j].POW);
						UpdateCode.status.Add(divTo.unit[j].DEF);
						UpdateCode.status.Add(divTo.unit[j].SPD);
						UpdateCode.status.Add(divTo.unit[j].WIS);
						UpdateCode.ailment = divTo.unit[j].skills.skills.GetAilment();
						tags.Add(UpdateCode.Encode());
					} 
					if (divFrom.unit[j] != null) {
						UpdateCode UpdateCode = new UpdateCode();
						UpdateCode.powered = (int)divFrom.dominions;
						UpdateCode.unit = divFrom.unit[j].location;
						InitAllTimingSkillExecCalc();
						divFrom.unit[j].SetBattleStatusAll(divFrom, divTo);
						UpdateCode.status.Add(divFrom.unit[j].HP);
						UpdateCode.status.Add(divFrom.unit[j].hp.max);
						UpdateCode.status.Add(divFrom.unit[j].POW);
						UpdateCode.status.Add(divFrom.unit[j].DEF);
						UpdateCode.status.Add(divFrom.unit[j].SPD);
						UpdateCode.status.Add(divFrom.unit[j].WIS);
						UpdateCode.ailment = divFrom.unit[j].skills.skills.GetAilment();
						tags.Add(UpdateCode.Encode());
					}
				}
			}

			// Refresh tags and the two H001 tags always come last, after the attack and unit tags.
			SetRefreshTag();// ＨＰ再判定群
			SetTagH001();
			return tags;
		}

		/// <summary>
		/// 怯みや再行動などのフラグ立て処理
		/// </summary>
		/// <param name="unit">Unit.</param>
		string SetAttackScript(UnitData unit) {

			// Returns "1" for a critical hit and "2" when the unit died or has Recoverys above 0.
			// "2" overrides "1", so a critical attacker that died returns "2".
			string result = "0";// 何も無しの場合のフラグ

			if (unit.battle.criticalDamageUP > 0) {// 攻撃者の強化スキル・攻撃効果「会心」　対象：攻撃側
				result = "1";
			}
			if (unit.DEATH  || (!unit.DEATH && unit.battle.Recoverys > 0)) {
				result = "2";
			}

			return result;
		}

		public int GetPowerH101()
		{
			return powerH101;
		}

		public int GetTargetH101()
		{
			return targetH101;
		}

		/// <summary>
		/// Always appends exactly two FieldCode tags, one per side. The side equal to targetH101
		/// carries powerH101 as fool and the other carries 0. For targetH101 of -1, 0 or 1, each
		/// tag's powered equals its index; with target 1 and power 5, side 0 gets fool 0 and side 1
		/// gets fool 5.
		/// </summary>
		private void SetTagH001() {
			List<FieldCode> TagH001 = new List<FieldCode>() { new FieldCode(), new FieldCode() };		

			for (int i = 0; i < 2; i++) {

				Debug.Log("++++ 嘘システム[" + i + "]H101:" + targetH101 + " ++++");

				if (i == targetH101) {
					Debug.Log("　　　嘘表示[" + targetH101 + "]");
					TagH001[i].powered = targetH101;
					TagH001[i].fool = powerH101;
					tags.Add(TagH001[i].Encode());
				} else {
					Debug.Log("　　　嘘消去");
					TagH001[i].powered = ( targetH101 == -1 ) ? i : ( targetH101 == 0 ) ? 1 : 0;
					TagH001[i].fool = 0;
					tags.Add(TagH001[i].Encode());
				}
			}
		}

		/// <summary>
		/// 師団間のH001値の差による虚状態の設定処理
		/// </summary>
		public void SetH101() {

			// Every division is first activated and checked for J020. If any has J020, the
			// comparison is skipped and targetH101 and powerH101 keep their previous values.
			List<int> initiativeValue = HDDataSetDef.SetInitialize<int>(battleDivision.Count, 0);
			DivisionData lockD = null;
			flgJ020 = false;

			for (int i = 0; i < battleDivision.Count; i++) {
				// 各師団の、虚パワーを返させるための起動判定集
				battleDivision[i].SetExecActiveAll();

				if (battleDivision[i].CheckJ020()) {
					flgJ020 = true;
				}
			}

			if (!flgJ020) {
				for (int i = 0; i < battleDivision.Count; i++) {
					initiativeValue[i] = battleDivision[i].GetH001();// 師団に所属する味方の(H001)スキルを参照し、値を返す
				}

				// The side with the lower H001 is locked by the difference. Example: defender 7
				// and attacker 4 lock the attacker with power 3; equal values set target -1 and
				// power 0.
				if (initiativeValue[(int)ENUMDOMINIONS.防御側] > initiativeValue[(int)ENUMDOMINIONS.攻撃側]) {
					lockD = battleDivision[(int)ENUMDOMINIONS.攻撃側];
					targetH101 = (int)ENUMDOMINIONS.攻撃側;
					powerH101 = initiativeValue[(int)ENUMDOMINIONS.防御側] - initiativeValue[(int)ENUMDOMINIONS.攻撃側];	// 防御側から攻撃側の差を取る
				} else if (initiativeValue[(int)ENUMDOMINIONS.防御側] < initiativeValue[(int)ENUMDOMINIONS.攻撃側]) {
					lockD = battleDivision[(int)ENUMDOMINIONS.防御側];
					targetH101 = (int)ENUMDOMINIONS.防御側;
					powerH101 = initiativeValue[(int)ENUMDOMINIONS.攻撃側] - initiativeValue[(int)ENUMDOMINIONS.防御側];	// 攻撃側から防御側の差を取る
				}
									
				if (lockD != null) {
					lockD.LockExecActiveBase(powerH101);// H001の差よりも小さいステータスを全て虚状態にする
				} else {
					targetH101 = -1;// 投影先の対象をセットしてやらないと
					powerH101 = 0;// 加算させる値
				}

			}
		}

		/// <summary>
		/// Holds passive counts packed into ints. The constructor leaves count unassigned, so it
		/// must be set before GetCount is called.
		/// </summary>
		public class BattleCountPassiveList
		{
			public List<int> count;

			public BattleCountPassiveList()
			{}

			/// <summary>
			/// Returns -1 when the COUNTPASSIVE bit is clear; otherwise returns the value masked
			/// with COUNTPASSIVEAREA.
			/// </summary>
			public int GetCount(int idx)
			{
				int result = -1;//存在しない場合は-1
				if (( this.count[idx] & HDDataSetDef.COUNTPASSIVE) > 0) {
					result = this.count[idx]	& HDDataSetDef.COUNTPASSIVEAREA;
				}

				return result;
			}
		}

		public class UnitBackUp
		{
			public List<UnitData> unit;

			public UnitBackUp()
			{
				// The list is created by SetInitialize with six slots, one per division position.
				this.unit = HDDataSetDef.SetInitialize<UnitData>(6);
			}
		}

		/// <summary>
		/// Pairs a unit with its side, slot index and initiative value; the second constructor
		/// copies these four fields from another instance.
		/// </summary>
		private class InitiativeData
		{
			public int side;
			public int index;
			public UnitData unit;
			public int value;

			public InitiativeData(int divIndex, int unitIndex, UnitData ud, int initiativeValue)
			{
				this.side = divIndex;
				this.index = unitIndex;
				this.unit = ud;
				this.value = initiativeValue;
			}

			public InitiativeData(InitiativeData dat)
			{
				this.side 	= dat.side;
				this.index 	= dat.index;
				this.unit	= dat.unit;
				this.value	= dat.value;
			}
		}

		/// <summary>
		/// Later matches overwrite earlier ones, so the priority is 女, 男, 器, 獣, 竜, then 蟲; a tribe
		/// containing both 獣 and 男 gets scream02, and a tribe with no match returns an empty
		/// string.
		/// </summary>
		private string SetScream(UnitData ud)
		{
			string result = string.Empty;

			if (ud.tribe.IndexOf("蟲") != -1) {
				result = "se/SE1001_scream06";
			}
			if (ud.tribe.IndexOf("竜") != -1) {
				result = "se/SE1001_scream05";
			}
			if (ud.tribe.IndexOf("獣") != -1) {
				result = "se/SE1001_scream04";
			}
			if (ud.tribe.IndexOf("器") != -1) {
				result = "se/SE1001_scream03";
			}
			if (ud.tribe.IndexOf("男") != -1) {
				result = "se/SE1001_scream02";
			}
			if (ud.tribe.IndexOf("女") != -1) {
				result = "se/SE1001_scream01";
			}
			Debug.Log("SetScream.悲鳴ファイル＝" + result);

			return result;
		}
	}
}
