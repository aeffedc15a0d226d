/*
 * Applies battle rules for status ailments, range damage and fixed healing inside the partial
 * BattleCalc component by changing the unit and division objects it is handed. TacticsAilment and
 * the SkillExec20 methods pick their targets through SetSelectTarget. They then either attach
 * ailment skills with AddSkillsId or add to or subtract from each unit's BattleDamages running
 * total. SetAilmentBefore and SetAilmentAfter handle one hit of an attack or a counter: they set
 * flags 0 to 11 of a caller-supplied list from ailments already active, then apply new ones and
 * record their codes in two panel lists. Their pre-damage rolls go through CheckAilment, whose
 * forced roll is scaled by GetAilmentDivine.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem
{
    public partial class BattleCalc : MonoBehaviour
    {
        #region 戦術スキル系
        /// <summary>
        /// 状態異常付与
        /// </summary>
        /// <param name="divFrom"></param>
        /// <param name="unitFrom"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="power"></param>
        /// <param name="target"></param>
        /// <param name="index"></param>
        /// <param name="tribes"></param>
        /// <returns></returns>
        public string TacticsAilment(
            DataSet.DivisionData divFrom
            , DataSet.UnitData unitFrom
            , string id
            , string name
            , int power
            , string target
            , int index
            , SkillConfig.SkillBase.SkillTiming timing
            , params string[] tribes
        )
        {
            // The method selects its targets, maps the skill name, then runs exactly one of four
            // branches chosen by the mapped name. Each unit that receives an ailment skill also
            // gets battle.Ailment set to true.
            Debug.Log("戦術スキル：状態異常付与[" + name + "]");

            DataSet.DivisionData targetDiv;
            List<DataSet.UnitData> effectUnits;
            // The opponent is battleDivision[1] when divFrom.dominions is 0 and battleDivision[0]
            // otherwise, and the target table follows the same choice. Every branch below works
            // only on the targetDiv and effectUnits produced here.
            divFrom.SetSelectTarget(divFrom.dominions == 0 ? this.battleDivision[1] : this.battleDivision[0], target, divFrom.GetDivsIndex(index), divFrom.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out targetDiv, out effectUnits, timing);

            // The parameter is overwritten, so the branch tests and every
            // HDDataSetDef.TAGAILMENTNAME lookup below use the mapped name, not the one passed in.
            name = GetTacticsAilmentName(name);
            // Only the 治療付与 branch changes this to "Cure". Every other branch returns "Ailment",
            // even when no unit actually received anything.
            string retSelect = "Ailment";
            Debug.Log("　=>付与異常：" + name);

            // A unit is blocked if its CalcG006 is nonzero, if it has an active 思考停止 or 勇猛果敢
            // skill, or if its tribe matches any entry of tribes. Unlike the default branch, this
            // branch does not skip dead units and ignores the division's guard values.
            if (name == "魅了攻撃")
            {
                foreach (DataSet.UnitData unit in effectUnits)
                {
                    if (unit.battle.CalcG006 == 0
                        && unit.skills.skills.GetSkillNameActiveCount("思考停止") == 0
                        && unit.skills.skills.GetSkillNameActiveCount("勇猛果敢") == 0
                        && !unit.tribe.NTCompareStr(tribes))
                    {
                        // The full charm skill needs one side tagged 男 and the other 女. Any other
                        // pairing, including same sex or a side with neither tag, falls through to
                        // H104.
                        if ((unitFrom.tribe.NTCompareStr("男") && unit.tribe.NTCompareStr("女"))
                        || (unitFrom.tribe.NTCompareStr("女") && unit.tribe.NTCompareStr("男")))
                        {
                            // The four parameters are power, caster location, caster dominions and
                            // SkillConfig.SkillBase.MAXCOUNT. The 封印攻撃 and default branches use
                            // the same layout.
                            unit.skills.AddSkillsId(HDDataSetDef.TAGAILMENTNAME[name], new int[] { power, unitFrom.location, divFrom.dominions, SkillConfig.SkillBase.MAXCOUNT });
                            unit.battle.Ailment = true;
                        }
                        else
                        {
                            // H104 is one of the ids that SetAilmentBefore and SetAilmentAfter
                            // read back as flag slot 2.
                            unit.skills.AddSkillsId("H104", new int[] { 1 });
                            unit.battle.Ailment = true;
                        }
                    }
                }
            }
            else if (name == "封印攻撃")
            {
                foreach (DataSet.UnitData unit in effectUnits)
                {
                    // Same gate as the charm branch except that 思考停止 does not block here.
                    if (unit.battle.CalcG006 == 0
                        && unit.skills.skills.GetSkillNameActiveCount("勇猛果敢") == 0
                        && !unit.tribe.NTCompareStr(tribes))
                    {
                        unit.skills.AddSkillsId(HDDataSetDef.TAGAILMENTNAME[name], new int[] { power, unitFrom.location, divFrom.dominions, SkillConfig.SkillBase.MAXCOUNT });
                        unit.battle.Ailment = true;
                    }
                }
            }
            else if (name == "治療付与")
            {
                // The healing branch ignores effectUnits and tribes. G005 goes onto the caster
                // itself with 0 as its last parameter instead of MAXCOUNT. DelAilment2All then
                // clears the target division and returns one bool per slot.
                unitFrom.skills.AddSkillsId("G005", new int[] { power, unitFrom.location, divFrom.dominions, 0 });
                List<bool> curr = targetDiv.DelAilment2All();
                for (int i = 0; i < curr.Count; i++)
                {
                    // CheckUnit skips empty slots. curr is read by the same index as
                    // targetDiv.unit, so each occupied slot copies its own flag into battle.cure.
                    if (targetDiv.CheckUnit(i))
                    {
                        targetDiv.unit[i].battle.cure = curr[i];
                    }
                }
                // The division-level cure is set to 1 even when no unit had an ailment to clear.
                targetDiv.battle.cure = 1;
                retSelect = "Cure";
            }
            else
            {
                foreach (DataSet.UnitData unit in effectUnits)
                {
                    // This is the fallback for every other mapped name. Dead units are skipped
                    // before any check or logging.
                    if (unit.DEATH)
                    {
                        continue;
                    }

                    Debug.Log(unit.unique + "への" + name + "：[絶対治療：" + targetDiv.battle.CalcG001 + "](種族：" + string.Join(",", tribes.ToArray()) + ") ");
                    // GetAntiAilment derives a per-ailment resistance from the target division's
                    // battle values. Any nonzero result blocks the ailment for every unit in this
                    // loop.
                    int anti = GetAntiAilment(name, targetDiv.battle);
                    Debug.Log("治癒＝" + anti);

                    // All four must pass: the unit's CalcG006, the division's CalcG005, the anti
                    // value and the tribe exemption.
                    if (unit.battle.CalcG006 == 0
                        && targetDiv.battle.CalcG005 == 0
                        && anti == 0
                        && !unit.tribe.NTCompareStr(tribes))
                    {
                        unit.skills.AddSkillsId(HDDataSetDef.TAGAILMENTNAME[name], new int[] { power, unitFrom.location, divFrom.dominions, SkillConfig.SkillBase.MAXCOUNT });
                        unit.battle.Ailment = true;
                    }
                }
            }

            return retSelect;
        }

        /// <summary>
        /// 範囲攻撃＆ダメージ増減
        /// </summary>
        /// <param name="divTo"></param>
        /// <param name="divFrom"></param>
        /// <param name="unitFrom"></param>
        /// <param name="id"></param>
        /// <param name="staA"></param>
        /// <param name="hp"></param>
        /// <param name="invalid"></param>
        /// <param name="skill"></param>
        /// <param name="str"></param>
        public void SkillExec20A(
            DataSet.DivisionData divTo
            , DataSet.DivisionData divFrom
            , DataSet.UnitData unitFrom
            , SkillConfig.SkillBase.SkillTiming timing
            , string id
            , int staA
            , int hp
            , bool invalid
            , int skill
            , params string[] str
        )
        {
            // The reverse selection uses divFrom as the pool, the first STREFFECTTARGET entry and
            // index -1. Only effectUnits[0] is used below, as the unit that receives the
            // accumulated self amount.
            List<DataSet.UnitData> effectUnits;
            DataSet.DivisionData targetDiv;
            divTo.SetSelectTarget(divFrom, HDDataSetDef.STREFFECTTARGET[0], -1, divTo.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out targetDiv, out effectUnits, timing);

            // range attack
            for (int i = 0; i < divTo.divs.Length; i++)
            {
                // exclude death
                if (!divTo.CheckAlive(i))
                {
                    continue;
                }
                // A tribe match exempts this unit entirely, so it takes no damage and adds nothing
                // to self.
                if (divTo.unit[i].tribe.NTCompareStr(str))
                {
                    continue;
                }

                // T001 and T002 are resisted by DEF. Every other id is resisted by WIS.
                int tg;
                if (id == "T001" || id == "T002")
                    tg = divTo.unit[i].DEF;
                else
                    tg = divTo.unit[i].WIS;

                // The halving happens in double before the int cast truncates toward zero. For
                // example, staA 80 and tg 60 give 110, while staA-tg of -3 gives 98.5, which
                // becomes 98; the result is then clamped. With hp 1000 and skill 50, eff is
                // 1000*50*0.01*110/100 = 550.
                int perc = Math.Min(HDDataSetDef.MAXSTARTCOEFF, Math.Max(HDDataSetDef.MINSTARTCOEFF, (int)(100 + (staA - tg) / 2d)));
                // effect attack
                double eff = hp * skill * 0.01d * perc / 100d;

                // self stays 0 unless the id is T005 and invalid is false. It is still added once
                // per target in every iteration.
                double self = 0;
                if (!invalid)
                {
                    // For T005, self and the division's CalcE004 increase are taken from eff
                    // before any reduction, using the target's E003_2 and E004_2 percentages.
                    // E003_2 therefore both feeds self and reduces the damage.
                    if (id == "T005") // 範囲攻撃＆ダメージ増減
                    {
                        self = eff * (divTo.unit[i].battle.CalcE003_2 / 100d);
                        divTo.battle.CalcE004 += (int)(eff * (divTo.unit[i].battle.CalcE004_2 / 100d));
                    }
                    // At 開幕 timing only E005_2 reduces the damage. Other timings multiply three
                    // factors, e.g. E001_2 10, E003_2 20, E004_2 0 turn 550 into 550*0.9*0.8*1 =
                    // 396.
                    if (timing == SkillConfig.SkillBase.SkillTiming.開幕)
                    {
                        eff *= (1F - divTo.unit[i].battle.CalcE005_2 / 100d);
                    }
                    else
                    {
                        eff *= (1F - divTo.unit[i].battle.CalcE001_2 / 100d) * (1F - divTo.unit[i].battle.CalcE003_2 / 100d) * (1F - divTo.unit[i].battle.CalcE004_2 / 100d);
                    }
                }
                else
                {
                    // When invalid is true no reduction applies. The only change is halving if
                    // divTo has an active 解毒治療.
                    if (divTo.GetActiveSkills("解毒治療") > 0)
                    {
                        eff /= 2;
                    }
                }

                // Damage is truncated to int and added, so repeated calls accumulate on the same
                // unit.
                divTo.unit[i].battle.BattleDamages += (int)eff;
                effectUnits[0].battle.BattleDamages += (int)self;
            }
        }

        /// <summary>
        /// 範囲全体攻撃
        /// </summary>
        /// <param name="divTo"></param>
        /// <param name="divFrom"></param>
        /// <param name="unitFrom"></param>
        /// <param name="id"></param>
        /// <param name="staA"></param>
        /// <param name="hp"></param>
        /// <param name="invalid"></param>
        /// <param name="skill"></param>
        /// <param name="str"></param>
        public void SkillExec20B(
            DataSet.DivisionData divTo
            , DataSet.DivisionData divFrom
            , DataSet.UnitData unitFrom
            , SkillConfig.SkillBase.SkillTiming timing
            , string id
            , int staA
            , int hp
            , bool invalid
            , int skill
            , params string[] str
        )
        {
            // Two selections run in opposite directions: enemyUnits is picked with divTo as the
            // pool and myUnits with divFrom as the pool. Only the first unit of each list is used,
            // so this hits one target.
            DataSet.DivisionData targetDiv, myDiv;
            List<DataSet.UnitData> myUnits, enemyUnits;

            divFrom.SetSelectTarget(divTo, HDDataSetDef.STREFFECTTARGET[0], -1, divFrom.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out targetDiv, out enemyUnits, timing);
            divTo.SetSelectTarget(divFrom, HDDataSetDef.STREFFECTTARGET[0], -1, divTo.dominions == 0 ? Player2EnemyTarget : Enemy2PlayerTarget, out myDiv, out myUnits, timing);

            // Nothing happens when the selection returns no enemy unit.
            if (enemyUnits.Count > 0)
            {
                // A tribe match on the chosen target returns before any damage or self amount is
                // applied.
                if (enemyUnits[0].tribe.NTCompareStr(str))
                {
                    return;
                }

                // This uses integer division, unlike SkillExec20A, so staA-WIS of -3 gives -3/2 =
                // -1 and a coefficient of 99 where SkillExec20A gets 98.
                int perc = Math.Min(HDDataSetDef.MAXSTARTCOEFF, Math.Max(HDDataSetDef.MINSTARTCOEFF, 100 + (staA - enemyUnits[0].WIS) / 2));
                // Every step truncates. With hp 1000, skill 50 and perc 110: 50000/100 = 500,
                // 500*110 = 55000, and 55000/100 = 550. With hp 99 instead: 4950/100 = 49, 49*110
                // = 5390, and 5390/100 = 53.
                int pow = hp * skill / 100 * perc / 100;

                int self = 0;
                // There is no id test and no timing test. When invalid is false, self and the
                // CalcE004 increase are always taken from the unreduced pow, and the three-factor
                // reduction applies even at 開幕.
                if (!invalid)
                {
                    self = (int)(pow * (enemyUnits[0].battle.CalcE003_2 / 100d));
                    divTo.battle.CalcE004 += (int)(pow * (enemyUnits[0].battle.CalcE004_2 / 100d));

                    pow = (int)((float)pow * (1F - enemyUnits[0].battle.CalcE001_2 / 100d) * (1F - enemyUnits[0].battle.CalcE003_2 / 100d) * (1F - enemyUnits[0].battle.CalcE004_2 / 100d));
                }
                else
                {
                    // Same rule as SkillExec20A: invalid skips reductions and only halves the
                    // damage when divTo has an active 解毒治療.
                    if (divTo.GetActiveSkills("解毒治療") > 0)
                    {
                        pow /= 2;
                    }
                }

                // Damage goes to the chosen enemy and the self amount to the first unit of the
                // reverse selection.
                enemyUnits[0].battle.BattleDamages += pow;
                myUnits[0].battle.BattleDamages += self;
            }
        }

        /// <summary>
        /// 選択対象固定治癒
        /// </summary>
        /// <param name="to"></param>
        /// <param name="divFrom"></param>
        /// <param name="unitFrom"></param>
        /// <param name="id"></param>
        /// <param name="staA"></param>
        /// <param name="hp"></param>
        /// <param name="invalid"></param>
        /// <param name="skill"></param>
        public void SkillExec20C(
            DataSet.UnitData to
            , DataSet.DivisionData divFrom
            , DataSet.UnitData unitFrom
            , SkillConfig.SkillBase.SkillTiming timing
            , string id
            , int staA
            , int hp
            , bool invalid
            , int skill
        )
        {
            // The recovery coefficient is 100+staA clamped to the recovery bounds. For example,
            // staA 20 gives 120, and hp 800 with skill 25 yields 800*25*0.01*120/100 = 240.
            int perc = Math.Min(HDDataSetDef.MAXRECOVERYCOEFF, Math.Max(HDDataSetDef.MINRECOVERYCOEFF, 100 + staA));
            int pow = (int)(hp * skill * 0.01d * perc / 100d);

            // When entry 3 of the target's GetAilment list equals 1, no healing is applied.
            // Otherwise the heal is applied by subtracting it from the accumulated damage.
            List<int> atm2unit = to.skills.skills.GetAilment();
            if (atm2unit[3] != 1)
            { //for skill damages zero
                to.battle.BattleDamages -= pow;
            }
        }

        /// <summary>
        /// ダメージ後異常付与
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="type">0=攻撃 / !0=反撃</param>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <param name="panelAtt"></param>
        /// <param name="panelDef"></param>
        /// <returns></returns>
        private List<int> SetAilmentAfter(
            List<int> ret
            , int type
            , DataSet.UnitData unitFrom
            , DataSet.UnitData unitTo
            , DataSet.DivisionData divTo
            , int i
            ,
            ref List<string> panelAtt
            , ref List<string> panelDef
        )
        {
            // The method mutates ret in place and returns the same list. Type 0 means the
            // attacker's hit and any other value means the counter. i is the position within a
            // range attack, with 0 for the first target.
            Debug.Log((type == 0 ? "+++ダメージ後<color=red>攻撃側</color>異常判定+++" : "+++ダメージ前<color=green>反撃側</color>異常判定+++"));
            Debug.Log("　　範囲回数:" + i + " /　" + unitTo.unique + ".異常耐性" + unitTo.battle.CalcG006);

            // Active ids map to slots: H101 to 0, then H103 to 1 through H113 to 11, with no H102.
            // ret must hold at least 12 entries. Slots are only ever set to 1, so values the
            // caller already stored stay as they were.
            if (unitTo.skills.skills.GetSkillIdActiveCount("H101") > 0)
                ret[0] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H103") > 0)
                ret[1] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H104") > 0)
                ret[2] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H105") > 0)
                ret[3] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H106") > 0)
                ret[4] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H107") > 0)
                ret[5] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H108") > 0)
                ret[6] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H109") > 0)
                ret[7] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H110") > 0)
                ret[8] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H111") > 0)
                ret[9] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H112") > 0)
                ret[10] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H113") > 0)
                ret[11] = 1;

            // The attack gate uses the numeric CalcH014, while the panel marking below uses the
            // skill name 複数異常.
            if (type == 0)
            { // とりあえず、攻撃 
                Debug.Log(unitFrom.unique + ".複数異常" + unitFrom.skills.skills.GetSkillNameActiveCount("複数異常") + " .CalcH014=" + unitFrom.battle.CalcH014);
                //ダメージ後 範囲攻撃時、最初の範囲のみ付与、複数異常時以外は１
                if (unitTo.battle.CalcG006 > 0 || ((i > 0) && (unitFrom.battle.CalcH014 == 0)))
                { //ダメージ後 範囲攻撃時、最初の範囲のみ付与、複数異常時以外は１
                    // A target with nonzero CalcG006 gets nothing, and later range targets get
                    // nothing unless the attacker's CalcH014 is nonzero.
                    return ret;
                }
                else
                {
                    if (unitFrom.skills.skills.GetSkillNameActiveCount("複数異常") > 0)
                    {
                        // The FindIndex check keeps each code at most once in the panel list
                        // across repeated calls.
                        if (panelAtt.FindIndex(a => a == "H014") == -1)
                        {
                            panelAtt.Add("H014");
                        }
                    }
                }
            }
            else
            { // とりあえず、反撃
                //反撃 ダメージ後、先頭の付与と反撃時付与以外は、そのまま終了
                if ((i > 0) || unitTo.battle.CalcG006 > 0 || unitFrom.skills.skills.GetSkillNameActiveCount("反撃異常") == 0)
                { //反撃 ダメージ後、先頭の付与と反撃時付与以外は、そのまま終了
                    // A counter applies ailments only on the first range target, only to a target
                    // with zero CalcG006, and only when unitFrom has 反撃異常.
                    return ret;
                }
                else
                {
                    if (unitFrom.skills.skills.GetSkillNameActiveCount("反撃異常") > 0)
                    {
                        if (panelDef.FindIndex(a => a == "H015") == -1)
                        {
                            panelDef.Add("H015");
                        }
                    }
                }
            }

            // 魅了物理攻撃ＡとＢを時分けた理由＝同時にかけれない
            Debug.Log(unitFrom.unique + ".魅了攻撃=" + unitFrom.battle.CalcH006);
            // CalcG006 is not checked here because the gates above already returned for it. Tribes
            // 炎 and 超 are exempt. The codes go to panelAtt even during a counter.
            if (unitFrom.battle.CalcH006 > 0
                && unitTo.skills.skills.GetSkillNameActiveCount("思考停止") == 0
                && unitTo.skills.skills.GetSkillNameActiveCount("勇猛果敢") == 0
                && !unitTo.tribe.NTCompareStr("炎", "超"))
            {
                if ((unitFrom.tribe.NTCompareStr("男") && unitTo.tribe.NTCompareStr("女"))
                || (unitFrom.tribe.NTCompareStr("女") && unitTo.tribe.NTCompareStr("男")))
                {
                    // On an opposite-sex match the charm skill takes CalcH006 as its parameter and
                    // sets slot 4. Any other pairing applies slot 2 with parameter 1 and panel
                    // code H004.
                    unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[4], new int[] { unitFrom.battle.CalcH006 });
                    if (panelAtt.FindIndex(a => a == "H006") == -1)
                    {
                        panelAtt.Add("H006");
                    }
                    ret[4] = 1;
                }
                else
                {
                    unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[2], new int[] { 1 });
                    if (panelAtt.FindIndex(a => a == "H004") == -1)
                    {
                        panelAtt.Add("H004");
                    }
                    ret[2] = 1;
                }
            }

            // This ailment has no parameters and only 勇猛果敢 or the 超 tribe block it. It is applied
            // independently of the charm result above.
            if (unitFrom.battle.CalcH007 > 0
                && unitTo.skills.skills.GetSkillNameActiveCount("勇猛果敢") == 0
                && !unitTo.tribe.NTCompareStr("超"))
            {
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[5], new int[] { });
                if (panelAtt.FindIndex(a => a == "H007") == -1)
                {
                    panelAtt.Add("H007");
                }
                ret[5] = 1;
            }

            return ret;
        }

        /// <summary>
        /// ダメージ前異常付与
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="type">0=攻撃 / !0=反撃</param>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <param name="panelAtt"></param>
        /// <param name="panelDef"></param>
        /// <returns></returns>
        private List<int> SetAilmentBefore(
            List<int> ret
            , int type
            , DataSet.UnitData unitFrom
            , DataSet.UnitData unitTo
            , DataSet.DivisionData divTo
            , int i
            , ref List<string> panelAtt
            , ref List<string> panelDef
        )
        {
            // The id scan matches SetAilmentAfter, but no CalcG006 gate comes first. CalcG006 is
            // checked only inside CheckAilment's normal path, and the forced path does not check
            // it.
            Debug.Log((type == 0 ? "+++ダメージ前<color=red>攻撃側</color>異常判定+++" : "+++ダメージ前<color=green>反撃側</color>異常判定+++"));
            Debug.Log("　　範囲回数:" + i + " /　" + unitTo.unique + ".異常耐性" + unitTo.battle.CalcG006 + " 絶対治療：" + divTo.GetActiveSkills("絶対治療"));
            Debug.Log("　　強制異常(攻撃側)：" + unitFrom.battle.CalcH016 + "　強制異常(反撃側)：" + unitTo.battle.CalcH016);

            if (unitTo.skills.skills.GetSkillIdActiveCount("H101") > 0)
                ret[0] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H103") > 0)
                ret[1] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H104") > 0)
                ret[2] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H105") > 0)
                ret[3] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H106") > 0)
                ret[4] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H107") > 0)
                ret[5] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H108") > 0)
                ret[6] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H109") > 0)
                ret[7] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H110") > 0)
                ret[8] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H111") > 0)
                ret[9] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H112") > 0)
                ret[10] = 1;
            if (unitTo.skills.skills.GetSkillIdActiveCount("H113") > 0)
                ret[11] = 1;

            if (type == 0)
            { // とりあえず、攻撃 
                // Later range targets still roll when the attacker has an active 複数異常 skill. This
                // tests the skill name, unlike SetAilmentAfter, which tests CalcH014.
                if (((i > 0) && (unitFrom.skills.skills.GetSkillNameActiveCount("複数異常") == 0)))
                {
                    //ダメージ前 先頭以外の範囲は、複数異常時以外は、そのまま終了
                    return ret;
                }
                else
                {
                    if (unitFrom.skills.skills.GetSkillNameActiveCount("複数異常") > 0)
                    {
                        if (panelAtt.FindIndex(a => a == "H014") == -1)
                        {
                            panelAtt.Add("H014");
                        }
                    }
                }
            }
            else
            { // とりあえず、反撃
                //反撃 ダメージ前
                if (((i > 0) || (unitFrom.skills.skills.GetSkillNameActiveCount("反撃異常") == 0)))
                {
                    //反撃 ダメージ前 先頭の反撃無効以外は、そのまま終了
                    return ret; //反撃異常＝範囲攻撃の最初を反撃、反撃異常なしはすべての反撃無効
                }
                else
                {
                    // Only the first range target of a counter, and only with 反撃異常, continues to
                    // the rolls below.
                    if (unitFrom.skills.skills.GetSkillNameActiveCount("反撃異常") > 0)
                    {
                        if (panelDef.FindIndex(a => a == "H015") == -1)
                        {
                            panelDef.Add("H015");
                        }
                    }
                }
            }


            // Eight independent checks follow, so several ailments can land in one call and each
            // forced roll draws its own random number. The power comes from unitFrom's CalcH
            // value, the guard from divTo's CalcG value, and the tribe list exempts only the
            // normal path.
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH003, divTo.battle.CalcG001, new string[] { "死", "毒", "超" }))
            { // 魔毒
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[1], new int[] { unitFrom.battle.CalcH003 });
                if (panelAtt.FindIndex(a => a == "H003") == -1)
                {
                    panelAtt.Add("H003");
                }
                ret[1] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH004, divTo.battle.CalcG003, new string[] { "雷", "超" }))
            { // 猛毒
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[2], new int[] { unitFrom.battle.CalcH004 });
                if (panelAtt.FindIndex(a => a == "H004") == -1)
                {
                    panelAtt.Add("H004");
                }
                ret[2] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH005, divTo.battle.CalcG002, new string[] { "神", "超" }))
            { // 封印
                // 封印 and the 移動 check below add their skills with no parameters. The others pass
                // their power.
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[3], new int[] { });
                if (panelAtt.FindIndex(a => a == "H005") == -1)
                {
                    panelAtt.Add("H005");
                }
                ret[3] = 1;
            }
            // The last five checks all share CalcG004 as their guard, so a nonzero CalcG004 blocks
            // the normal path for all of them together.
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH008, divTo.battle.CalcG004, new string[] { "超" }))
            { // 移動
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[6], new int[] { });
                if (panelAtt.FindIndex(a => a == "H008") == -1)
                {
                    panelAtt.Add("H008");
                }
                ret[6] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH009, divTo.battle.CalcG004, new string[] { "超" }))
            { // 魔力
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[7], new int[] { unitFrom.battle.CalcH009 });
                if (panelAtt.FindIndex(a => a == "H009") == -1)
                {
                    panelAtt.Add("H009");
                }
                ret[7] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH010, divTo.battle.CalcG004, new string[] { "超" }))
            { // 防御
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[8], new int[] { unitFrom.battle.CalcH010 });
                if (panelAtt.FindIndex(a => a == "H010") == -1)
                {
                    panelAtt.Add("H010");
                }
                ret[8] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH011, divTo.battle.CalcG004, new string[] { "超" }))
            { // 攻撃
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[9], new int[] { unitFrom.battle.CalcH011 });
                if (panelAtt.FindIndex(a => a == "H011") == -1)
                {
                    panelAtt.Add("H011");
                }
                ret[9] = 1;
            }
            if (CheckAilment(unitFrom, unitTo, divTo, unitFrom.battle.CalcH012, divTo.battle.CalcG004, new string[] { "超" }))
            { // 命中回避
                unitTo.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[10], new int[] { unitFrom.battle.CalcH012 });
                if (panelAtt.FindIndex(a => a == "H012") == -1)
                {
                    panelAtt.Add("H012");
                }
                ret[10] = 1;
            }
            return ret;
        }

        /// <summary>
        /// 神状態異常矛盾チェック
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        private float GetAilmentDivine(List<int> from, List<int> to)
        {
            // Returns the multiplier for the forced roll, and returns 1.0 when either list is
            // empty or nothing matches.
            float ret = 1.0F;
            foreach (int fromDivine in from)
            {
                // NONDIVINE entries are skipped. Values outside 0 to 5 are also ignored because
                // the switch has no default.
                if (fromDivine == HDDataSetDef.NONDIVINE)
                {
                    continue;
                }
                // The values pair as 0/1, 2/3 and 4/5: a matching value in to gives 0.5 and the
                // partner value gives 2.0. Later matches overwrite earlier ones. For example, from
                // {2,0} against to {3,0} sets 2.0, then 0.5, and returns 0.5.
                switch (fromDivine)
                {
                    case 0:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 0)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 1)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;

                    case 1:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 1)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 0)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;

                    case 2:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 2)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 3)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;

                    case 3:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 3)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 2)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;

                    case 4:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 4)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 5)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;

                    case 5:
                        foreach (int toDivine in to)
                        {
                            if (toDivine == 5)
                            {
                                ret = 0.5f;
                            }
                            if (toDivine == 4)
                            {
                                ret = 2.0f;
                            }
                        }
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 状態異常チェック(通常判定＋強制判定)
        /// </summary>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <param name="divTo"></param>
        /// <param name="ailmentPower"></param>
        /// <param name="ailmentGuard"></param>
        /// <param name="tribe"></param>
        /// <returns></returns>
        private bool CheckAilment(DataSet.UnitData unitFrom, DataSet.UnitData unitTo, DataSet.DivisionData divTo, int ailmentPower, int ailmentGuard, params string[] tribe)
        {
            // The normal path is tried first. The forced path runs only when the normal path
            // fails, so a true result means either path succeeded.
            bool ret = false;

            int fromHarr = unitFrom.battle.CalcH016;

            if (ailmentPower > 0)
            {
                Debug.Log("　異常値：" + ailmentPower + " 治療：" + ailmentGuard + " 異常耐性：" + unitTo.battle.CalcG006 +
                    " 種族耐性(" + string.Join(string.Empty, tribe) + "==" + unitTo.tribe + "　)：" + unitTo.tribe.NTCompareStr(tribe));
            }
            // 毒判定
            if (ailmentPower > 0
                && ailmentGuard == 0
                && unitTo.battle.CalcG006 == 0
                && !unitTo.tribe.NTCompareStr(tribe))
            {
                // The normal path needs positive power, a zero division guard, zero target
                // CalcG006 and no tribe match, and involves no randomness.
                ret = true;
                Debug.Log("　　⇨通常判定：<color=red>異常付与</color>");
            }
            else
            {
                Debug.Log(unitFrom.unique + ".強制異常：" + fromHarr + "　異常値：" + ailmentPower);
                // The forced path needs the attacker's CalcH016 and the power to be positive. It
                // ignores ailmentGuard, CalcG006 and the tribe list directly; target resistances
                // re-enter only through col.
                if (fromHarr > 0 && ailmentPower > 0)
                { // 毒 H16
                    // The speed advantage counts only when the attacker is faster, and its square
                    // root is used below.
                    double spd = (float)(unitFrom.SPD - unitTo.SPD < 0 ? 0 : unitFrom.SPD - unitTo.SPD);
                    float div = GetAilmentDivine(unitFrom.divine, unitTo.divine);
                    // Each active 異常耐性 on the target costs 10, each 超 tribe tag 15, and each
                    // active 絶対治療 in the division 10.
                    int col =
                        (unitTo.skills.skills.GetSkillNameActiveCount("異常耐性") * 10)
                        + (unitTo.tribe.NTCountStr("超") * 15)
                        + (divTo.GetActiveSkills("絶対治療") * 10);
                    // A higher target level lowers the chance and a lower one raises it, within
                    // the MINH016 and MAXH016 clamp.
                    int lvupex = Math.Min(HDDataSetDef.MAXH016, Math.Max(HDDataSetDef.MINH016, unitTo.level - unitFrom.level));
                    // For example, fromHarr 40 with a speed gap of 25 adds 5; col 10 and lvupex 3
                    // then give 32. Multiplied by 2.0 this becomes 64.
                    int final = (int)((fromHarr + Math.Sqrt(spd) - col - lvupex) * div);
                    // Unity's int Random.Range excludes the maximum, so rnd lies in 0 to 99. A
                    // final of 32 succeeds on 32 of the 100 values; 0 or less never succeeds, and
                    // 100 or more always does.
                    int rnd = UnityEngine.Random.Range(0, 100);

                    if (final > rnd)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                    Debug.Log("　　⇨抵抗判定：" + (ret ? "<color=red>異常付与</color>" : "異常抵抗"));
                }
            }
            return ret;
        }
        #endregion

    }
}
