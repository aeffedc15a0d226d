/*
 * Runs the battle steps that the battle flow calls in turn. SkillBattleUnit moves a cursor through
 * initiativeList and lets one unit act per call. SkillBattleTacticsExec checks each side's tactic
 * for a given timing, pays its cost, applies damage and recovery, and builds tag lists for each
 * side. SkillBattleContinuation runs continuous skills in staged passes, then applies poison,
 * damage and recovery. The remaining methods handle reward events, pre-battle and post-battle
 * script events, the result code and medallion drop lists. All of them share battleDivision[0] and
 * [1], the tags list and the gamedata counters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SkillConfig;
using DataSet;
using System;
using System.Linq;
using DG.Tweening;
namespace BattleSystem {
public partial class BattleCalc : MonoBehaviour
{
    /// <summary>
    /// Handles at most one acting unit per call, because the loop breaks after the first unit that
    /// acts. The caller calls it again until unitBattleEndFlg is set. The returned strings are the
    /// acting unit's event tags, plus any TagUpdate tag queued for a unit that lost its action.
    /// </summary>
    public List<string> SkillBattleUnit()
    {
        List<string> bevt = new List<string>();

        AllBattleCalcTimingSkillExecCalc();

        while (initiativeListNo <  initiativeList.Count)
        {
            BV.HitEffectClear();
            // The cursor is post-incremented before any check, so a skipped unit uses up its slot
            // and is never revisited. ViewInitiativeList later refers back to this entry as
            // initiativeListNo - 1.
            InitiativeData initiativedata = initiativeList[initiativeListNo++];
            if(initiativedata.unit.DEATH)
            {
                continue;
            }
			else if(initiativedata.unit.battle.CalcH104 > 1)
            {
				// When CalcH104 exceeds 1, the unit loses its action. The counter is cleared, Del
				// is called with "H104" on its skills, and the class flag H104 is set. A TagUpdate
				// tag with the unit's current HP and stats and 1.5f is queued, and the loop moves
				// to the next unit.
				initiativedata.unit.battle.ClearH104();

			    bool h104 = initiativedata.unit.skills.skills.Del("H104");
                H104 = true;

				bevt.AddRange(TagUpdate(initiativedata.side, initiativedata.unit.location, initiativedata.unit.HP, initiativedata.unit.MAXHP, initiativedata.unit.POW, initiativedata.unit.DEF, initiativedata.unit.SPD, initiativedata.unit.WIS, initiativedata.unit.skills.skills.GetAilment(), false, 1.5f));

                Debug.Log("<color=cyan><b>" + initiativedata.unit.unique + "麻痺による攻撃行動中止</b></color>");

                continue;
			}			
				// With a positive CalcJ011, the unit acts only if one of two conditions holds. The
				// first is an active I006 while the opposing division counts zero or fewer "遠隔無効"
				// skills. The second is that it stands at the opposing side's current target
				// (Enemy2PlayerTarget for side 0, Player2EnemyTarget for side 1), the opposing
				// TotalP010 is nonzero, and it has no active J026.
				if(initiativedata.unit.battle.CalcJ011 > 0)
				{
					if(!((initiativedata.unit.skills.skills.GetSkillIdActiveCount(@"I006") != 0 && (initiativedata.side == 0 ? battleDivision[1] : battleDivision[0]).GetActiveSkills(new string[] { "遠隔無効" }) <= 0)
					|| (initiativedata.unit.location == (initiativedata.side == 0 ? Enemy2PlayerTarget : Player2EnemyTarget)
					&& (initiativedata.side == 0 ? battleDivision[1] : battleDivision[0]).TotalP010 != 0 && initiativedata.unit.skills.skills.GetSkillIdActiveCount("J026") <= 0)))
					{
						continue;
					}
				}

				// Only a CalcH106 of exactly 1 skips the turn here.
				if(initiativedata.unit.battle.CalcH106 == 1)
				{
					continue;
				}

			// attackCount counts consecutive actions by the same side and index, and preAttackSide
			// and preAttackIndex persist across calls. For example, if side 0 unit 2 acts twice in
			// a row, the count is 2; any other unit acting resets it to 1.
			if(preAttackSide == initiativedata.side && preAttackIndex == initiativedata.index)
			{
				attackCount++;
			}
			else
			{
				preAttackIndex = initiativedata.index;
				preAttackSide = initiativedata.side;
				attackCount = 1;
			}

			BackUpHPNowAll();
			
			// ラウンドの特技は側の生存ユニット全員に足すので、側の集計値を消してから
			foreach (UnitData u in battleDivision[initiativedata.side].unit) if (u != null) u.battle.ClearRoundTiming();
			// The acting side's round-timing trick skills run against the opposing side. The
			// ternary flips the side index, so 0 maps to 1 and 1 maps to 0.
			battleDivision[initiativedata.side].BTL_TrickSkillExecCalc(battleDivision[initiativedata.side == 0 ? 1 : 0], SkillBase.SkillTiming.ラウンド);

			// The acting unit's own skills run with its division, the opposing division and the
			// unit itself, and the tags they return become this call's result.
			bevt.AddRange(initiativedata.unit.skills.skills.BattleUnitSkillExecCalc(battleDivision[initiativedata.side], battleDivision[initiativedata.side == 0 ? 1 : 0], initiativedata.unit));
			
			ViewInitiativeList(initiativeListNo - 1);
			
			// Leaving here keeps the one-action-per-call rule; the cursor already points at the
			// next entry.
			break;
		}

		// Also becomes true when the loop ran out by skipping. For example, with three entries,
		// the cursor at 1 and entries 1 and 2 dead, the call returns an empty list and sets the
		// flag.
		unitBattleEndFlg = (initiativeListNo >= initiativeList.Count) ? true : false;
        
        return bevt;
    }

	/// <summary>
	/// True as soon as either division reports that all of its units are dead.
	/// </summary>
	public bool CheckAllDeath() 
	{
		if(battleDivision[0].CheckAllDeath() || battleDivision[1].CheckAllDeath())
		{
			return true;	
		}
		return false;
	}

    /// <summary>
    /// Pays the tactic cost and runs the firing side's tactic skills. The cost is tacticsCost[att]
    /// + CalcO001 - CalcO002 and is deducted from force only when positive. For example, 30 + 5 -
    /// 10 deducts 25, while 30 + 5 - 40 = -5 leaves force unchanged.
    /// </summary>
    public List<string> SkillBattleTacticsExec(int att, int def, HDDataSetDef.ENUMTACTICSDATASETTIMING tdst) 
    {
		//戦術発動前の発動もと耐力減算
		int cost = tacticsCost[att] + battleDivision[att].battle.CalcO001 - battleDivision[att].battle.CalcO002;

		if(cost > 0)
		{
			battleDivision[att].force -= cost;
		}

        List<string> skillbevt = new List<string>();

        Debug.Log(">>>tdst=" + tdst);
        // Any timing other than the two round timings falls through to the charged routine, which
        // includes チャージ後即発動.
        switch(tdst) {
            case HDDataSetDef.ENUMTACTICSDATASETTIMING.ラウンド開始時のみ : skillbevt.AddRange(tacticsUD[att].skills.skills.BattleRoundStartSkillExecCalc(battleDivision[att], battleDivision[def])); break;
            case HDDataSetDef.ENUMTACTICSDATASETTIMING.ラウンド終了時のみ : skillbevt.AddRange(tacticsUD[att].skills.skills.BattleRoundEndSkillExecCalc(battleDivision[att], battleDivision[def])); break;
            default                                   : skillbevt.AddRange(tacticsUD[att].skills.skills.BattleRoundChargedSkillExecCalc(battleDivision[att], battleDivision[def])); break;
        }

        // The caller checks this flag, so a side whose flag stays set cannot fire its tactic
        // again.
        battleDivision[att].battle.tacticsFlg = true;

        return skillbevt;
    }

	/// <summary>
	/// Uses two separate passes over both divisions. The first resets every division's O values and
	/// every living unit's. The second lets each living unit run its O001/O004 skills with both
	/// divisions. Because of this split, results that a unit of division 0 adds to division 1 are
	/// not wiped by division 1's reset later in the same loop.
	/// </summary>
	private void TacticsO001O004ExecCalc()
	{
        //戦術のO001 O004スキルはここで独立して発動させる。

		for(int i = 0; i < battleDivision.Count; i++)
		{
			battleDivision[i].battle.InitO();
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
					battleDivision[i].unit[j].battle.ClearO();
				}
			}
		}

		for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
					battleDivision[i].unit[j].skills.skills.BattleO001004SkillExecCalc(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
				}
			}
		}       
	}

	/// <summary>
	/// Returns false for a unit slot that fails CheckAlive. It also returns false if any one of
	/// these holds: CalcH104 &gt; 1, CalcH107 &gt; 0 or CalcH106 &gt; 1. For example, an alive user
	/// with H106 = 1 and the other counters at zero is still enabled.
	/// </summary>
	private bool CheckAilmentTactics(DivisionData d, int u)
	{
		bool enable = true;

		if(d.CheckAlive(u))
		{
			UnitData user = d.unit[u];

			if(user.battle.CalcH104 > 1)
			{
				enable = false;
			}
			if(user.battle.CalcH107 > 0)
			{
				enable = false;
			}
			if(user.battle.CalcH106 > 1)
			{
				enable = false;
			}
		}
		else
		{
			enable = false;
		}

		return enable;
	}

    /// <summary>
    /// Fires tactics whose timing matches tm, checking side 0 first and then side 1. Units are
    /// re-initialised and O001/O004 values recalculated before the checks. Each side that fires
    /// gets damage applied to both divisions, recovery for dead units, and its own tag list in
    /// evt[s].
    /// </summary>
    public List<string> SkillBattleTacticsExec(HDDataSetDef.ENUMTACTICSDATASETTIMING tm)
    {
        //戦術スキル発動
        List<string> v = new List<string>();

        List<bool> tacticsFlg = HDDataSetDef.SetInitialize(2, false);

        // Records the side and user index of the last tactic that fired; both stay -1 while none
        // has.
        int tmp_side0   = -1;
        int tmp_unit0   = -1;

        string tmp_type = "unit";
        string tmp_image = string.Empty;
        string tmp_voice = string.Empty;
        string tmp_text  = string.Empty;

        List<int> tmp_display = HDDataSetDef.SetInitialize(2, -1);

        // tags is cleared at the start and returned at the end, after evt[0] and then evt[1] are
        // appended to it.
        tags.Clear();
        List<LocalTag> evt = HDDataSetDef.SetInitialize<LocalTag>(2);

		battleDivision[0].UnitBattleInitAll();
		battleDivision[1].UnitBattleInitAll();

		TacticsO001O004ExecCalc();

		// s is the side being checked and oth is its opponent; they move together as (0, 1) and
		// then (1, 0).
		for(int s = 0, oth = 1; s < 2; s++, oth--) 
		{
			// These resets run on every pass, even for a side that does not fire. Damages left
			// from side 0's tactic are therefore cleared before side 1 is checked.
			BackUpDivision();

			battleDivision[0].BattleDamagesInit();
			battleDivision[1].BattleDamagesInit();

			battleDivision[0].battle.InitTacticsField();
			battleDivision[1].battle.InitTacticsField();

Debug.Log("***********************************************************");
Debug.Log("<color=red><b> ＋戦術発動チェック[" + tm + "]＋　"
		+ "Cost[" + s + "]:" + tacticsCost[s] 
		+ " + [" + s + "].O001:" + battleDivision[s].battle.CalcO001
		+ " - [" + s + "]O002:" + battleDivision[s].battle.CalcO002
		+ " ) <= [" + s + "].force:" + battleDivision[s].force
		+ " / 戦術.index = " + battleDivision[s].tactics.index
		+ " 使用者.user = " + battleDivision[s].tactics.user + "</b></color>");
			// Five conditions must all hold: the side has not fired yet, a tactic is set (index
			// above NONINDEX), its timing matches tm, the user passes CheckAilmentTactics, and the
			// adjusted cost fits in force. The cost uses the same formula as the deduction, so 30
			// + 5 - 0 needs a force of at least 35.
			if(!battleDivision[s].battle.tacticsFlg
			 && battleDivision[s].tactics.index > HDDataSetDef.NONINDEX
			 && battleDivision[s].tactics.timing == (int)tm
			 && CheckAilmentTactics(battleDivision[s], battleDivision[s].tactics.user)
			 && (tacticsCost[s] + battleDivision[s].battle.CalcO001 - battleDivision[s].battle.CalcO002) <= battleDivision[s].force) 
			{
Debug.Log("戦術発動可能");	
				AllBattleCalcTimingSkillExecCalc();

                v.AddRange(SkillBattleTacticsExec(s, oth, tm));

				if(s == 0) tacticsFlg[0] = true;
				else       tacticsFlg[1] = true;

				tmp_side0 = s;
                tmp_unit0 = battleDivision[s].tactics.user;

                TacticsDataSet t = GameDatas.Instance.userData.tacticsDatas.Find(x => x.id == battleDivision[s].tactics.id);
                // A true type selects the "cg" presentation; otherwise the user unit is shown.
                tmp_type  = t.type ? "cg" : "unit";
                tmp_image = t.image;
                tmp_voice = t.voice;
                tmp_text  = t.text;

				// Copies the first two display values, which are later passed to SetRefreshDefens
				// and SetField.
				for(int i = 0; i < 2; i++)
				{
					tmp_display[i] = t.display[i];
				}

                Debug.Log("戦術スキル名[" + tmp_unit0 + "：" + battleDivision[s].unit[tmp_unit0].unique + "]：" + t.name);
                foreach(Effect effect in t.effect) {
                    Debug.Log("　⇨効果ID：" + effect.id + " 名称：" + effect.type + " 範囲：" + effect.target + " 威力：" + effect.power);
                }
                Debug.Log("　⇨画面効果：" + tmp_display[0] + " / " + tmp_display[1]);

				if(tacticsFlg[s]) {

					// Damage pass over every slot of both divisions. It covers units that are
					// alive, and also units present with hp.max > 0 and a positive Resuscitation.
					for(int i = 0; i < battleDivision.Count; i++) {
						for (int d = 0; d < battleDivision[i].divs.Length; d++)	{
							if(battleDivision[i].CheckUnit(d)) {
								Debug.Log("[" + i + "." + d + "]" + battleDivision[i].unit[d].unique + ".BattleDamages=" + battleDivision[i].unit[d].battle.BattleDamages);
							}

							if(battleDivision[i].CheckAlive(d)
							  || (battleDivision[i].CheckUnit(d) && battleDivision[i].unit[d].hp.max > 0
							  && battleDivision[i].unit[d].battle.Resuscitation > 0)) {

							   	// BattleDamages first goes through HugeStature. SubHP is then
							   	// called with the unit's location, and its return value is
							   	// subtracted, so the logged HP減算値 is what remains afterwards.
							   	battleDivision[i].unit[d].battle.BattleDamages = HugeStature(battleDivision[i].unit[d].battle.BattleDamages, battleDivision[i].unit[d]);

								Debug.Log("[" + i + "." + d + "]【" + battleDivision[i].unit[d].unique + "】巨大体躯＆巨神体躯：" + battleDivision[i].unit[d].battle.BattleDamages);

								int bbef = battleDivision[i].barrier;

								battleDivision[i].unit[d].battle.BattleDamages -= battleDivision[i].SubHP(battleDivision[i].unit[d].location, battleDivision[i].unit[d].battle.BattleDamages);

								Debug.Log("バリア減少値：" + (bbef - battleDivision[i].unit[d].battle.BattleDamages));

                                // Copies DEATH into battle.Death right after SubHP, so later steps
                                // read the post-damage state.
                                battleDivision[i].unit[d].battle.Death = battleDivision[i].unit[d].DEATH;

                                if(battleDivision[i].unit[d].DEATH) {
                                    Debug.Log("【" + battleDivision[i].unit[d].unique + "】死亡フラグ：" + battleDivision[i].unit[d].DEATH);
                                }

								Debug.Log("[" + i + "." + d + "]【" + battleDivision[i].unit[d].unique + "】HP減算値：" + battleDivision[i].unit[d].battle.BattleDamages);

								// Deaths on side 0 are counted in resultNow[3], and deaths on side
								// 1 in resultNow[2].
								if(battleDivision[i].unit[d].DEATH && i == 0){
									GameDatas.Instance.userData.forceData.resultNow[3]++;
								}

                                if(battleDivision[i].unit[d].DEATH && i == 1) {
									GameDatas.Instance.userData.forceData.resultNow[2]++;
								}
							}
						}

						//force
						battleDivision[0].force += battleDivision[0].battle.tacticsForce;
						battleDivision[1].force += battleDivision[1].battle.tacticsForce;

						// Each side's tacticsForce has just been added to its force, and
						// InitTacticsForce runs immediately afterwards in the same pass.
						battleDivision[0].battle.InitTacticsForce();
						battleDivision[1].battle.InitTacticsForce();

					    Debug.Log("自軍フォース値：" + battleDivision[0].force);
					    Debug.Log("敵軍フォース値：" + battleDivision[1].force);	
					}	

                    //リカバリ
                    for (int i = 0; i < battleDivision.Count; i++) {
						for (int d = 0; d < battleDivision[i].divs.Length; d++)	{
							// Recovery runs for every unit for which CheckDeath is true. It runs
							// J018, then RecoveryExec with CalcJ018, and a positive Recoverys
							// value is added straight to hp.now.
							if(battleDivision[i].CheckDeath(d)) {
                                Debug.Log(battleDivision[i].unit[d].unique + ".リカバリ=" + battleDivision[i].unit[d].skills.skills.GetSkillIdActiveCount("J018"));
								battleDivision[i].unit[d].skills.skills.BattleJ018ExecCalc(battleDivision[i], battleDivision[i], battleDivision[i].unit[d], battleDivision[i].unit.ToList());
								RecoveryExec(battleDivision[i], battleDivision[i].unit[d], battleDivision[i].unit[d].battle.CalcJ018, "リカバリ", "J018");
							    if(battleDivision[i].unit[d].battle.Recoverys > 0)
                                    battleDivision[i].unit[d].hp.now += battleDivision[i].unit[d].battle.Recoverys;
                            }
						}	
					}

Debug.Log("*** タグセット ***");
                    for(int i = 0; i < v.Count; i++) {Debug.Log("  [" + i + "]" + v[i]);}

					// StatusDivisionAll runs only after damage and recovery, so it sees the final
					// HP for this tactic.
					StatusDivisionAll();

                    Debug.Log("//// stlst.Count=" + v.Count + " ////");
					for(int i = 0; i < v.Count; i++)
					{
						Debug.Log("  stlst[" + i + "]=" + v[i]);
					}
                    Debug.Log("//// ////");

					SetH101();

                    // v is declared outside the side loop, so side 1's checks also see tags
                    // produced by side 0's tactic. "Status" satisfies both this block and the next
                    // one.
                    if(v.FindIndex(n => n == "Damages") != -1 
                       || v.FindIndex(n => n == "Ailment") != -1
                       || v.FindIndex(n => n == "Status") != -1
                       || v.FindIndex(n => n == "Ailment") != -1) {
                        SetRefreshDefens(true, tmp_display);
                       evt[s].Add(tags);
                    }

                    if(v.FindIndex(n => n == "Special") != -1
                       || v.FindIndex(n => n == "Status") != -1
                       || v.FindIndex(n => n == "Cure")   != -1) {
                        // "Special", "Status" or "Cure" adds update and field tags for the firing
                        // side.
                        evt[s].Add(SetUpDate(true));
                        SetField(true, tmp_display, tmp_side0);
                        evt[s].Add(tags);
                    }
                    // The tactic's presentation tags go to the front of this side's list, ahead of
                    // its effect tags.
                    evt[s].tags.InsertRange(0, SetTacticsAttack(tmp_side0, tmp_unit0, tmp_type, tmp_image, tmp_voice, tmp_text, new List<int>(){-1, -1}, false));

                    //永続
                    if(!battleDivision[s].tactics.permanency)
                    {
                        // A non-permanent tactic is cleared after firing, and a TacticsCode with
                        // powered = s and delete = true is encoded into this side's tags.
                        battleDivision[s].ClearTacticsData(); //戦術発動後クリア

                        TacticsCode tc = new TacticsCode();
                        tc.powered = s;
                        tc.delete = true;
                        evt[s].tags.Add(tc.Encode());
                    }

                    Debug.Log("バリア[0]＝" + battleDivision[0].battle.tacticsBarrier);
                    Debug.Log("城　壁[0]＝" + battleDivision[0].battle.tacticsWall);

                    Debug.Log("バリア[1]＝" + battleDivision[1].battle.tacticsBarrier);
                    Debug.Log("城　壁[1]＝" + battleDivision[1].battle.tacticsWall);

                    SetTagH001();
                    SetRefreshTag();

					// Appended after SetTagH001 and SetRefreshTag have run, so this last addition
					// carries their output.
					evt[s].Add(tags);
				}
			}
		}

        tags.AddRange(evt[0].tags);
        tags.AddRange(evt[1].tags);

        return tags;
    }

    public List<string> SkillBattleTactics2()
    {
        // Entry point for tactics with the チャージ後即発動 timing.
        return SkillBattleTacticsExec(HDDataSetDef.ENUMTACTICSDATASETTIMING.チャージ後即発動);
    }

    public List<string> SkillBattleTactics3()
    {
        // Entry point for tactics with the ラウンド開始時のみ timing.
        return SkillBattleTacticsExec(HDDataSetDef.ENUMTACTICSDATASETTIMING.ラウンド開始時のみ);
    }

    public List<string> SkillBattleTactics4()
    {
        // Entry point for tactics with the ラウンド終了時のみ timing.
        return SkillBattleTacticsExec(HDDataSetDef.ENUMTACTICSDATASETTIMING.ラウンド終了時のみ);
    }

    /// <summary>
    /// Runs continuous effects in stages. Each stage finishes for every living unit of both
    /// divisions before the next stage starts, so a later stage sees all earlier results. The
    /// stages are Calc0, then Calc1, then the division-level C001/E003/E004/E001002 and 継続 trick
    /// skills, then ClearContinue with Calc2, then poison, then damage, then recovery. The elapsed
    /// real time is logged.
    /// </summary>
    public List<string> SkillBattleContinuation()
    {
		float startTime = Time.realtimeSinceStartup;
		BackUpDivision();

		//初期化
		InitClear();

        BackUpHPNowAll();

		//常時発動スキル発動用init
		AllBattleCalcTimingSkillExecCalc();

		//常時発動スキル発動
		for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
                    battleDivision[i].unit[j].skills.skills.BattleRoundContinueSkillExecCalc0(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
                }
            }        
        }

		for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
                    battleDivision[i].unit[j].skills.skills.BattleRoundContinueSkillExecCalc1(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
				}
			}
		}
        
        CalcC001();
        CalcE003();
        CalcE004();
        CalcE001002();

        battleDivision[0].BTL_TrickSkillExecCalc(battleDivision[1], SkillBase.SkillTiming.継続);
        battleDivision[1].BTL_TrickSkillExecCalc(battleDivision[0], SkillBase.SkillTiming.継続);

        for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
					battleDivision[i].unit[j].battle.ClearContinue();
					battleDivision[i].unit[j].skills.skills.BattleRoundContinueSkillExecCalc2(battleDivision[i], battleDivision[i == 0 ? 1 : 0], battleDivision[i].unit[j]);
				}
			}        
        }

		for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
					if(battleDivision[i].unit[j].battle.CalcH103 > 0)
					{
						// With a positive CalcH103, the unit's poison damage (H105, with the
						// division's CalcG001) is added to BattleDamages before the damage pass.
						battleDivision[i].unit[j].battle.BattleDamages += (int)SkillPoison(battleDivision[i].unit[j], "H105", "毒化攻撃", battleDivision[i].unit[j].battle.CalcH103, battleDivision[i].battle.CalcG001);
					}
				}
			}
		}

		for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				if(battleDivision[i].CheckAlive(j))
				{
					// The division's CalcE004 is divided by CheckUnit() and subtracted from each
					// living unit's damages before HugeStature and SubHP are applied.
					battleDivision[i].unit[j].battle.BattleDamages -= (battleDivision[i].battle.CalcE004 / battleDivision[i].CheckUnit());
					//巨大体躯判定
					battleDivision[i].unit[j].battle.BattleDamages = HugeStature(battleDivision[i].unit[j].battle.BattleDamages, battleDivision[i].unit[j]);

					battleDivision[i].unit[j].battle.BattleDamages -= battleDivision[i].SubHP(battleDivision[i].unit[j].location, battleDivision[i].unit[j].battle.BattleDamages);
					battleDivision[i].unit[j].battle.Death = battleDivision[i].unit[j].DEATH;

					// Uses the same death counters as the tactic path: resultNow[3] for side 0 and
					// resultNow[2] for side 1.
					if(battleDivision[i].unit[j].DEATH && i == 0)
					{
						GameDatas.Instance.userData.forceData.resultNow[3]++;
					}

					if(battleDivision[i].unit[j].DEATH && i == 1)
					{
						GameDatas.Instance.userData.forceData.resultNow[2]++;
					}
				}
			}
		}

        for(int i = 0; i < battleDivision.Count; i++)
		{
			for(int j = 0; j < battleDivision[i].divs.Length; j++)
			{
				// Only units for which CheckDeath is true get the Calc3 recovery skills. A
				// positive Recoverys value is added to hp.now.
				if(battleDivision[i].CheckDeath(j))
				{
					Debug.Log("継続リカバリ処理");
					battleDivision[i].unit[j].skills.skills.BattleRoundContinueSkillExecCalc3(battleDivision[i], battleDivision[i == 0 ? 1 : 0], battleDivision[i].unit[j]);
				    RecoveryExec(battleDivision[i], battleDivision[i].unit[j], battleDivision[i].unit[j].battle.CalcJ018, "リカバリ", "J018");
				    if(battleDivision[i].unit[j].battle.Recoverys > 0)
				    {
                        battleDivision[i].unit[j].hp.now += battleDivision[i].unit[j].battle.Recoverys;
                        Debug.Log("HP再生[DEATH]：" + battleDivision[i].unit[j].DEATH);
                        Debug.Log("HP再生[Death]：" + battleDivision[i].unit[j].battle.Death);
				    }
				}
			}
		}

        SetH101();
        StatusDivisionAll();

		// Two zero entries, one for each side, are passed to SetRefreshDefens.
		List<int> tmpPressCount = new List<int>();
		tmpPressCount.Add(0);
		tmpPressCount.Add(0);

		SetRefreshDefens(tmpPressCount);

		SetTagH001();

		SetTagBarrier(2, false);

		// When gamedata.result[1] is 0, the plain force tag is used; otherwise the encounter force
		// tag is used.
		if(gamedata.result[1] == 0)
		{
			SetTagForce(2, false);
		}
		else
		{
			SetTagForceEncount(2, false);
		}

		startTime = Time.realtimeSinceStartup - startTime;
		Debug.Log("<b>継続スキル効果発動処理時間 : " + startTime.ToString("0.00000") + "</b>");

        // Returns the shared tags list filled by the Set* calls above.
        return tags;

    }
    
    /// <summary>
    /// Only division 0 produces reward events: its own pay events plus its 報酬 trick skills against
    /// division 1.
    /// </summary>
    public List<string> SkillBattlePay() 
    {
        List<string> evt = battleDivision[0].SkillBattlePay();

        evt.AddRange(battleDivision[0].BTL_TrickSkillExecCalc(battleDivision[1], SkillBase.SkillTiming.報酬));

        return evt;
    }

    /// <summary>
    /// Loads ScriptEventDataSet on each call and keeps the entries with id n and type 0. Each kept
    /// entry adds a TagScriptEvent (with the last entry flagged true), a "waitunlock pause" tag and
    /// a "scriptEnd" tag. Unlike PostScriptEvent, this method does not mark the script as seen.
    /// </summary>
    public List<string> PreScriptEvent(int n)
	{
        Debug.Log("戦闘前会話");

        List<ScriptEventData> events = new List<ScriptEventData>();
        List<ScriptEventData> matching = new List<ScriptEventData>();

        List<string> bevt = new List<string>();

        events = BinaryLoad.ReadDataSet<ScriptEventData>("ScriptEventDataSet");

        matching.AddRange(events.FindAll(w => w.id == n && w.type == 0));

        // The count is checked first, so matching[0] is only read when the list is not empty. Mode
        // 2 always skips, and mode 1 skips scripts already marked in gamedata.scriptEvents.
        if(matching.Count == 0
            || BV.scriptEvent == 2 
            || (BV.scriptEvent == 1 && gamedata.scriptEvents[matching[0].id]))
        {
            return bevt;
        }

        for(int i = 0; i < matching.Count; i++)
        {
            bevt.AddRange(TagScriptEvent(matching[i].side, matching[i].name, matching[i].image, matching[i].voice, matching[i].text, (i == matching.Count - 1) ? true : false));

            if(BV.waitType) bevt.Add("waitunlock pause");
            else            bevt.Add("waitunlock pause");
        
            bevt.Add("scriptEnd");
        }

        return bevt;
    }

    public List<string> PostScriptEvent(int n, bool result)
    {
        Debug.Log("戦闘後会話");

        List<ScriptEventData> events = BinaryLoad.ReadDataSet<ScriptEventData>("ScriptEventDataSet");
        List<ScriptEventData> matching = new List<ScriptEventData>();

        List<string> bevt = new List<string>();

        // A win selects type 1 entries and a loss selects type 2 entries.
        matching.AddRange(events.FindAll(w => w.id == n && w.type == (result ? 1 : 2)));

        Debug.Log("BV.scriptEvent=" + BV.scriptEvent);
        Debug.Log("result=" + result);
        if(matching.Count > 0) {
            Debug.Log("gamedata.scriptEvents[" + matching[0].id + "]=" + gamedata.scriptEvents[matching[0].id]);
        }

        // Skipped when scriptEvent is 2, when scriptEvent is 1 and this script was already seen,
        // or after a loss whose script was already seen.
        if(matching.Count == 0 
            || BV.scriptEvent == 2
            || (BV.scriptEvent == 1 && gamedata.scriptEvents[matching[0].id])
            || (!result && gamedata.scriptEvents[matching[0].id])) {
            return bevt;
        }

        for(int i = 0; i < matching.Count; i++)
        {
            bevt.AddRange(TagScriptEvent(matching[i].side, matching[i].name, matching[i].image, matching[i].voice, matching[i].text, (i == matching.Count - 1) ? true : false));

            if(BV.waitType) bevt.Add("waitunlock pause");
            else            bevt.Add("waitunlock pause");
        
            bevt.Add("scriptEnd");
        }

        // Marks the script as seen only after its tags are built. Later calls in mode 1, or after
        // a loss, then skip it.
        gamedata.scriptEvents[matching[0].id] = true;

        return bevt;
    }

    /// <summary>
    /// Writes the result code to battleSettingData[0].result[0], appends battling[1] and the code
    /// to resultBattle, and returns true only for codes -1 and -3. The same boolean goes to
    /// EventBattleRes, so a -2 win counts as false there.
    /// </summary>
    public bool CheckResult(HDDataSetDef.ENUMRESULT0 res) 
    {
        switch(res) {
            case HDDataSetDef.ENUMRESULT0.skip勝利 : gamedata.battleSettingData[0].result[0] = -3;
                 Debug.Log("skip勝利：" + gamedata.battleSettingData[0].result[0]);

                battleDivision[1].HP1All();
                break;

            case HDDataSetDef.ENUMRESULT0.撤退 : gamedata.battleSettingData[0].result[0] = 3;
                Debug.Log("撤退：" + gamedata.battleSettingData[0].result[0]);
                break;

            default:
                float diff = divisionData.GetDifference(battleDivision[0], battleDivision[1]);
                Debug.Log("diff=" + diff);

                // Checks run in order: 100 gives -1, 50 or more gives -2, 0 gives 1, and anything
                // else gives 2. For example, a diff of 75 gives -2, and a diff of 30 gives 2.
                if(diff == 100) {
                   gamedata.battleSettingData[0].result[0] = -1;
                   Debug.Log("完勝：" + gamedata.battleSettingData[0].result[0]);
                }
                else if(diff >= 50) {
                   gamedata.battleSettingData[0].result[0] = -2;
                   Debug.Log("勝利：" + gamedata.battleSettingData[0].result[0]);      
                }
                else if(diff == 0) {
                   gamedata.battleSettingData[0].result[0] = 1;
                   Debug.Log("完敗：" + gamedata.battleSettingData[0].result[0]);
                }
                else {
                   gamedata.battleSettingData[0].result[0] = 2;

                   // For code 2, only a negative diff calls HP1All on division 1.
                   if(diff < 0) battleDivision[1].HP1All();

                   Debug.Log("惜敗：" + gamedata.battleSettingData[0].result[0]);
                }
		   
                break;
        }

        defaultNodeEventClass.EventBattleRes = gamedata.battleSettingData[0].result[0] == -1 || gamedata.battleSettingData[0].result[0] == -3 ? true : false;//-2はなし

        gamedata.resultBattle.Add(gamedata.battleSettingData[0].battling[1]);
        gamedata.resultBattle.Add(gamedata.battleSettingData[0].result[0]);

        Debug.Log("[" + gamedata.eventBattle + "]イベントバトル用戦果：" + defaultNodeEventClass.EventBattleRes);
        Debug.Log("戦果チェック=" + gamedata.battleSettingData[0].result[0]);

        return gamedata.battleSettingData[0].result[0] == -1 || gamedata.battleSettingData[0].result[0] == -3 ? true : false;
    }

	public List<ItemDataSet> CheckMedallionList0()
	{
		// Returns the items with equipType id 13 and rare 0.
		return itemdata.FindAll(w => w.equipType.id == 13 && w.rare == 0);
	}

	/// <summary>
	/// For each rarity i whose table rate is above -1, br = CalcR003 / 2 + rate. A br of 100 or
	/// more always adds that rarity. Otherwise it is added when br exceeds a roll from
	/// Random.Range(0, 100), which returns 0 to 99. For example, CalcR003 = 20 and a rate of 30
	/// give br = 40, so the rarity is added on rolls 0 to 39, which is 40%.
	/// </summary>
	public List<ItemDataSet> CheckMedallionList()
	{
		List<ItemDataSet> il = new List<ItemDataSet>();

		for(int i = 0; i < HDDataSetDef.ITEMRARECOUNT; i++)
		{
			//-1も入るので分岐する、つまりマイナスにはしない
			if(HDDataSetDef.REMMEDALLIONLISTRATE[i] > -1)
			{
				int br = (battleDivision[0].battle.CalcR003 / 2) + HDDataSetDef.REMMEDALLIONLISTRATE[i];

				if(br >= 100 || br > UnityEngine.Random.Range(0, 100))
				{
					// Keeps items with equipType id 13 and rarity i whose medal entry in
					// force.medals is non-negative. That entry is indexed by the number parsed
					// from the id after its first four characters, minus 1.
					il.AddRange(itemdata.FindAll(w => w.equipType.id == 13 && w.rare == i && force.medals[int.Parse(w.id.Substring(4)) - 1] >= 0));
				}
			}
		}

		return il;
	}
}
}
