/*
 * Prepares and evaluates the two battling divisions held in battleDivision, where index 0 is
 * loaded from the player side and later indices from the enemy side. SetBattleData loads the
 * divisions, walls, skills and leaders. InitBattleCalc then runs initialization skills, builds
 * unit statuses and fills the shared tags list with the opening display tags. SkillBattleStart
 * applies the opening skills and the damage they deal. The Calc methods combine many per-unit
 * percentages into one division-wide rate by multiplying the remaining fractions (100 - value),
 * which keeps that rate between 0 and 100, and write the result into each unit's *_2 field. The
 * Get methods turn skill power, stats, element pairing, walls and those rates into damage, healing
 * and wall destruction, and most steps address divisions 0 and 1 directly.
 */
using DataSet;
using SkillConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleSystem
{
    /// <summary>
    /// バトルに向けた初期化準備クラス
    /// </summary>
    public partial class BattleCalc : MonoBehaviour
    {
        #region E系列の計算クラス
        /// <summary>
        /// 師団全体かつ個別の属性無効数算出
        /// </summary>
        public void CalcE004()
        {
            // For each division, calc holds the product of (100 - rate) over every occupied unit
            // with a positive CalcE004. count holds 100 raised to one less than the number of
            // those units, so calc / count is the percentage left once all rates are stacked.
            // Example: rates 20 and 50 give calc 80, then 80 * 50 = 4000, while count goes from 1
            // to 100.
            for (int i = 0; i < battleDivision.Count; i++)
            {
                // Only the division-level total is cleared here; the loop below reads the unit
                // values as they stand.
                battleDivision[i].battle.CalcE004 = 0;

                ulong calc = 0;
                ulong count = 0;

                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        if (battleDivision[i].unit[j].battle.CalcE004 > 0)
                        {
                            // A unit at 100 or more sets calc to 0, and every later multiplication
                            // keeps it at 0, so the division rate becomes 100. The first
                            // contributing unit (count still 0) starts the product with its own
                            // remainder instead of multiplying.
                            calc = battleDivision[i].unit[j].battle.CalcE004 >= 100
                                ? 0 : count == 0 ? (ulong)(100 - battleDivision[i].unit[j].battle.CalcE004) :
                                (ulong)(calc * ((ulong)(100 - battleDivision[i].unit[j].battle.CalcE004)));
                            count = count == 0 ? 1 : (ulong)(count * ((ulong)(100)));
                        }
                    }
                }
                // val = 100 - calc / count. With rates 20 and 50 this is (100 * 100 - 4000) / 100
                // = 60, the same as 100 minus 80% of 50%. If no unit contributed, count stays 0
                // and val is 0.
                double val = count == 0 ? 0f :
                    (((double)count * 100) - calc) / count;

                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (!battleDivision[i].CheckUnit(j)) continue;

                    // Every occupied unit receives the same division-wide value; E004 has no
                    // per-unit stacking step.
                    battleDivision[i].unit[j].battle.CalcE004_2 = val;
                }
            }
        }
        /// <summary>
        /// 師団全体かつ個別の攻撃被ダメージ減少
        /// 師団全体かつ個別の対術被ダメージ減少
        /// </summary>
        public void CalcE001002()
        {
            // Uses the same stacking as CalcE004, applied to CalcE002 across occupied units,
            // followed by a second per-unit step that stacks each unit's own CalcE001 onto the
            // result.
            for (int i = 0; i < battleDivision.Count; i++)
            {
                ulong calc = 0;
                ulong count = 0;

                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        if (battleDivision[i].unit[j].battle.CalcE002 > 0)
                        {
                            calc = battleDivision[i].unit[j].battle.CalcE002 >= 100
                                ? 0 : count == 0 ? (ulong)(100 - battleDivision[i].unit[j].battle.CalcE002) :
                                (ulong)(calc * ((ulong)(100 - battleDivision[i].unit[j].battle.CalcE002)));
                            count = count == 0 ? 1 : (ulong)(count * ((ulong)(100)));
                        }
                    }
                }
                double val = count == 0 ? 0f :
                    (((double)count * 100) - calc) / count;

                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (!battleDivision[i].CheckUnit(j)) continue;
                    // A unit with its own CalcE001 stacks it onto the division rate by the same
                    // remainder rule. Example: val 60 and CalcE001 50 give (10000 - 40 * 50) / 100
                    // = 80. With val 0 the unit's own rate is used unchanged, and a unit without
                    // CalcE001 simply gets the division rate.
                    if (battleDivision[i].unit[j].battle.CalcE001 > 0)
                    {
                        if (val > 0)
                        {
                            battleDivision[i].unit[j].battle.CalcE001_2 =
                                (10000 - (100 - val) * (100 - battleDivision[i].unit[j].battle.CalcE001)) / 100;
                        }
                        else
                        {
                            battleDivision[i].unit[j].battle.CalcE001_2 =
                                (float)battleDivision[i].unit[j].battle.CalcE001;
                        }
                    }
                    else
                    {
                        battleDivision[i].unit[j].battle.CalcE001_2 = val;
                    }
                }
            }
            // The flag marks the E001/E002 rates as computed; InitClear lowers it again before the
            // opening skills run.
            flgCalcE001002 = true;
        }
        /// <summary>
        /// 師団全体かつ個別の攻撃与ダメージ増加
        /// 師団全体かつ個別の対術与ダメージ増加
        /// </summary>
        public void CalcE005006()
        {
            // Uses the same two-stage stacking, on CalcE006 for the division and CalcE005 per
            // unit. Only units passing CheckAlive take part or receive a value, so units that fail
            // it keep whatever CalcE005_2 they already held.
            for (int i = 0; i < battleDivision.Count; i++)
            {
                ulong calc = 0;
                ulong count = 0;

                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckAlive(j))
                    {
                        if (battleDivision[i].unit[j].battle.CalcE006 > 0)
                        {
                            calc = battleDivision[i].unit[j].battle.CalcE006 >= 100
                                ? 0 : count == 0 ? (ulong)(100 - battleDivision[i].unit[j].battle.CalcE006) :
                                (ulong)(calc * ((ulong)(100 - battleDivision[i].unit[j].battle.CalcE006)));
                            count = count == 0 ? 1 : (ulong)(count * ((ulong)(100)));
                        }
                    }
                }
                double val = count == 0 ? 0f :
                    (((double)count * 100) - calc) / count;

                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (!battleDivision[i].CheckAlive(j)) continue;
                    if (battleDivision[i].unit[j].battle.CalcE005 > 0)
                    {
                        if (val > 0)
                        {
                            battleDivision[i].unit[j].battle.CalcE005_2 =
                                (10000 - (100 - val) * (100 - battleDivision[i].unit[j].battle.CalcE005)) / 100;
                        }
                        else
                        {
                            battleDivision[i].unit[j].battle.CalcE005_2 =
                                (float)battleDivision[i].unit[j].battle.CalcE005;
                        }
                    }
                    else
                    {
                        battleDivision[i].unit[j].battle.CalcE005_2 = val;
                    }
                }
            }
            flgCalcE001002 = true;
        }
        #endregion

        #region J系列の計算クラス
        /// <summary>
        /// 師団全体かつ個別の攻撃与ダメージ減少
        /// 師団全体かつ個別の対術与ダメージ減少
        /// </summary>
        public void CalcJ023024()
        {
            // Stacks CalcJ024 over alive units into the division rate, exactly as the E methods
            // do.
            for (int i = 0; i < battleDivision.Count; i++)
            {
                ulong calc = 0;
                ulong count = 0;

                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckAlive(j))
                    {
                        if (battleDivision[i].unit[j].battle.CalcJ024 > 0)
                        {
                            calc = battleDivision[i].unit[j].battle.CalcJ024 >= 100
                                ? 0 : count == 0 ? (ulong)(100 - battleDivision[i].unit[j].battle.CalcJ024) :
                                (ulong)(calc * ((ulong)(100 - battleDivision[i].unit[j].battle.CalcJ024)));
                            count = count == 0 ? 1 : (ulong)(count * ((ulong)(100)));
                        }
                    }
                }
                double val = count == 0 ? 0f :
                    (((double)count * 100) - calc) / count;

                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (!battleDivision[i].CheckAlive(j)) continue;
                    // The per-unit part here is CalcJ023 plus CalcJ015, capped at 100 before
                    // stacking. Example: 70 and 50 give temp 100, and with any positive val the
                    // result is (10000 - (100 - val) * 0) / 100 = 100.
                    if (battleDivision[i].unit[j].battle.CalcJ023 > 0 || battleDivision[i].unit[j].battle.CalcJ015 > 0)
                    {
                        int temp = battleDivision[i].unit[j].battle.CalcJ023 + battleDivision[i].unit[j].battle.CalcJ015 > 100 ? 100 : battleDivision[i].unit[j].battle.CalcJ023 + battleDivision[i].unit[j].battle.CalcJ015;
                        if (val > 0)
                        {
                            battleDivision[i].unit[j].battle.CalcJ023_2 =
                                (10000 - (100 - val) * (100 - (temp))) / 100;
                        }
                        else
                        {
                            battleDivision[i].unit[j].battle.CalcJ023_2 =
                                (float)temp;
                        }
                    }
                    else
                    {
                        battleDivision[i].unit[j].battle.CalcJ023_2 = val;
                    }
                }
            }
            // Marks the J023/J024 rates as computed; InitClear lowers this flag together with the
            // E001/E002 one.
            flgCalcJ023024 = true;
        }
        #endregion

        #region O003004計算クラス
        /// <summary>
        /// 師団全体かつ個別の戦術障壁減衰
        /// </summary>
        /// <param name="defdd">防御側の師団データ</param>
        public int CalcO003004(DivisionData defdd)
        {
            // Works on the given division rather than on battleDivision. It stacks CalcO004 over
            // alive units, truncates the rate to an int, then stacks each alive unit's CalcO003 on
            // top of it.
            ulong calc = 0;
            ulong count = 0;

            for (int j = 0; j < defdd.unit.Length; j++)
            {
                if (defdd.CheckAlive(j))
                {
                    if (defdd.unit[j].battle.CalcO004 > 0)
                    {
                        calc = defdd.unit[j].battle.CalcO004 >= 100
                            ? 0 : count == 0 ? (ulong)(100 - defdd.unit[j].battle.CalcO004) : (ulong)(calc * ((ulong)(100 - defdd.unit[j].battle.CalcO004)));
                        count = count == 0 ? 1 : (ulong)(count * ((ulong)(100)));
                    }
                }
            }
            // The cast truncates the result: rates 30 and 30 give calc 4900 and count 100, so
            // (10000 - 4900) / 100 = 51.
            int val = count == 0 ? 0 : (int)(((double)count * 100 - calc) / count);
            for (int j = 0; j < defdd.unit.Length; j++)
            {
                if (!defdd.CheckAlive(j)) continue;
                if (defdd.unit[j].battle.CalcO003 > 0)
                {
                    if (val > 0)
                    {
                        // This uses integer arithmetic: val 51 and CalcO003 40 give (10000 - 49 *
                        // 60) / 100 = 7060 / 100 = 70.
                        defdd.unit[j].battle.CalcO003_2 = (10000 - (100 - val) * (100 - defdd.unit[j].battle.CalcO003)) / 100;
                    }
                    else
                    {
                        defdd.unit[j].battle.CalcO003_2 = defdd.unit[j].battle.CalcO003;
                    }
                }
                else
                {
                    defdd.unit[j].battle.CalcO003_2 = val;
                }
            }
            // Only the division-wide rate is returned, without any unit's CalcO003.
            // GetWallDestruct uses this value, while GetTacticsDamage reads the per-unit
            // CalcO003_2 written above.
            return val;
        }
        #endregion

        #region 計算系関数
        /// <summary>
        /// 対抗属性に対して補正を加える計算
        /// </summary>
        /// <param name="effectAtr">技属性</param>
        /// <param name="divineAtr">神霊属性</param>
        /// <param name="sameval">同属性の時の属性相性補正値</param>
        /// <param name="otherval">対抗属性の時の属性相性補正値</param>
        /// <returns></returns>
        public int GetAttributeCorrection(int effectAtr, int divineAtr, int sameval, int otherval)
        {
            // Elements form three opposing pairs: fire/water, wind/earth and light/darkness. The
            // same element yields sameval and the paired opposite yields otherval. Any other
            // combination yields 0, including an effect attribute outside these six.
            int rtn = 0;
            switch ((HDDataSetDef.ENUMEFFECTATTRIBUTE)effectAtr)
            {
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.火:      //火
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.火)  //火
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.水) //水
                    {
                        rtn = otherval;
                    }
                    break;
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.水:      //水
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.水) //水
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.火) //火
                    {
                        rtn = otherval;
                    }
                    break;
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.風:      //風
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.風) //風
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.土) //土
                    {
                        rtn = otherval;
                    }
                    break;
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.土:      //土
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.土) //土
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.風) //風
                    {
                        rtn = otherval;
                    }
                    break;
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.光:      //光
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.光) //光
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.闇) //闇
                    {
                        rtn = otherval;
                    }
                    break;
                case HDDataSetDef.ENUMEFFECTATTRIBUTE.闇:      //闇
                    if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.闇) //闇
                    {
                        rtn = sameval;
                    }
                    else if (divineAtr == (int)HDDataSetDef.ENUMEFFECTATTRIBUTE.光) //光
                    {
                        rtn = otherval;
                    }
                    break;
            }
            return rtn;
        }
        /// <summary>
        /// 攻撃側の補正値（技属性と防御側の属性抵抗差による補正値）を求める
        /// </summary>
        /// <param name="atr">技属性</param>
        /// <param name="targetud">防御側</param>
        /// <returns></returns>
        public int GetAttackCorrection(HDDataSetDef.ENUMEFFECTATTRIBUTE atr, UnitData targetud)
        {
            // Adds one correction per entry of the target's divine list: -75 for each entry equal
            // to the skill element and +50 for each opposite. Example: a fire skill against divine
            // [fire, water] gives -75 + 50 = -25, and an empty list gives 0.
            int calc = 0;
            int same = -75;
            int other = 50;

            foreach (int divine in targetud.divine) calc += GetAttributeCorrection((int)atr, divine, same, other);

            return calc;
        }
        /// <summary>
        /// 対象側の補正値（技属性と防御側の属性抵抗差による補正値）を求める
        /// </summary>
        /// <param name="atr">技属性</param>
        /// <param name="targetud">対象側</param>
        /// <returns></returns>
        public int GetRecoveryCorrection(HDDataSetDef.ENUMEFFECTATTRIBUTE atr, UnitData targetud)
        {
            // Mirrors GetAttackCorrection for healing: +50 for each target element matching the
            // skill and -75 for each opposite one.
            int calc = 0;
            int same = 50;
            int other = -75;

            foreach (int divine in targetud.divine) calc += GetAttributeCorrection((int)atr, divine, same, other);

            return calc;
        }
        /// <summary>
        /// 壁対象の補正値（技属性と週カレンダーによる補正値）を求める
        /// </summary>
        /// <param name="atr">技属性</param>
        /// <returns></returns>
        public int GetRecoveryCorrectionWall(HDDataSetDef.ENUMEFFECTATTRIBUTE atr)
        {
            // Compares the skill element with gamedata.weekTime.week, treating it as an element
            // value, which gives +50 on a match, -75 on the opposite and 0 otherwise.
            int calc = 0;
            int same = 50;
            int other = -75;

            calc = GetAttributeCorrection((int)atr, gamedata.weekTime.week, same, other);

            return calc;
        }
        /// <summary>
        /// 壁対象の補正値（技属性と週カレンダーによる補正値）を求める
        /// </summary>
        /// <param name="atr">技属性</param>
        /// <returns></returns>
        public int GetDestroyCorrectionWall(HDDataSetDef.ENUMEFFECTATTRIBUTE atr)
        {
            // Uses the same values and the same week lookup as GetRecoveryCorrectionWall; the two
            // methods differ only in name.
            int calc = 0;
            int same = 50;
            int other = -75;

            calc = GetAttributeCorrection((int)atr, gamedata.weekTime.week, same, other);

            return calc;
        }
        /// <summary>
        /// 攻撃側から防御側に与えるダメージの取得
        /// </summary>
        /// <param name="attud">攻撃側</param>
        /// <param name="defdd">防御側師団</param>
        /// <param name="defud">防御側</param>
        /// <param name="atr">技属性</param>
        /// <param name="skillpower">威力</param>
        /// <returns>攻撃側から防御側に与えるダメージ</returns>
        public int GetTacticsDamage(UnitData attud, DivisionData defdd, UnitData defud, string atr, int skillpower)
        {
            double calc = 0;

            // The attribute name becomes an enum value through its position in STREFFECTATTRIBUTE;
            // a name that is not in that list gives index -1.
            int AttackCorrection = GetAttackCorrection(
                (HDDataSetDef.ENUMEFFECTATTRIBUTE)HDDataSetDef.STREFFECTATTRIBUTE.FindIndex(delegate (string a)
                {
                    return a == atr;
                }), defud);

            // Damage = (power + POW) × (1 + 0.01 × (level + correction) - 0.02 × √DEF) × (1 - 0.02
            // × √wall) × (1 - 0.01 × CalcO003_2). Example: power 100, POW 50, level 10, correction
            // 50, DEF 100, wall 400 and CalcO003_2 20 give 150 × 1.4 × 0.6 × 0.8 = 100.8, returned
            // as 100. A wall of 2500 makes the wall factor zero.
            calc = (skillpower + attud.POW) * (1 + 0.01 * (attud.level + AttackCorrection)
                - 0.02 * Math.Sqrt((float)defud.DEF)) * (1 - 0.02 * Math.Sqrt((float)defdd.wall)) * (1 - 0.01 * defud.battle.CalcO003_2);
            // Only the final product is clamped at zero; the individual factors are not clamped
            // before they are multiplied.
            calc = calc < 0 ? 0 : calc;

            // The lines from here to the return only log the parts of the formula and leave calc
            // unchanged.
            string displayTempString = string.Join("/", defud.divine.ConvertAll(x => x.ToString()).ToArray());

            Debug.Log(defud.unique + "への戦術スキル攻撃");
            Debug.Log("　補正値：" + AttackCorrection + " 属性＝" + (HDDataSetDef.ENUMEFFECTATTRIBUTE)HDDataSetDef.STREFFECTATTRIBUTE.FindIndex(delegate (string a)
                {
                    return a == atr;
                })
                + " 防御側属性：" + displayTempString);
            Debug.Log("　攻撃側POW：" + attud.POW + " スキル威力：" + skillpower);           
            Debug.Log("　 ⇨補正計算："+ (1 + 0.01 * (attud.level + AttackCorrection)) );
            Debug.Log("　防御側DEF：" + defud.DEF + " √(DEF)：" + Math.Sqrt((float)defud.DEF));
            Debug.Log("　 ⇨防御計算：" + 0.02 * Math.Sqrt((float)defud.DEF) );
            Debug.Log("　防御側城壁：" + defdd.wall + " √(城壁)：" + Math.Sqrt((float)defdd.wall));
            Debug.Log("　 ⇨城壁計算：" + (1 - 0.02 * Math.Sqrt((float)defdd.wall)) );
            Debug.Log("　戦術障壁：" + defud.battle.CalcO003 + " 戦術累計：" + defud.battle.CalcO003_2);
            Debug.Log("　ダメージ：" + calc);

            return (int)calc;
        }
        /// <summary>
        /// 対象に付与する治癒量の取得
        /// </summary>
        /// <param name="attud">攻撃側</param>
        /// <param name="defdd">防御側師団</param>
        /// <param name="defud">防御側</param>
        /// <param name="atr">技属性</param>
        /// <param name="skillpower">威力</param>
        /// <returns>対象に付与する治癒量</returns>
        public int GetTacticsRecovery(UnitData attud, DivisionData defdd, UnitData defud, string atr, int skillpower)
        {
            double calc = 0;

            // A target whose max HP is not positive receives 0 healing.
            if (defud.hp.max > 0)
            {
                // Healing = (power + WIS) × (1 + 0.01 × (level + correction)). Example: power 100,
                // WIS 40, level 12 and a target of the same element (+50) give 140 × 1.62 = 226.8,
                // returned as 226. No clamp is applied.
                calc = skillpower + attud.WIS;
                calc *= (1 + (0.01 * (attud.level + GetRecoveryCorrection(
                    (HDDataSetDef.ENUMEFFECTATTRIBUTE)HDDataSetDef.STREFFECTATTRIBUTE.FindIndex(delegate (string a)
                    {
                        return a == atr;
                    }), defud))));
            }

            return (int)calc;
        }
        /// <summary>
        /// 対象に付与する治癒量の取得
        /// </summary>
        /// <param name="atr">技属性</param>
        /// <param name="skillpower">威力</param>
        /// <returns>対象に付与する治癒量</returns>
        public int GetTacticsRecovery(UnitData attud, DivisionData defdd, string atr, int skillpower)
        {
            // Wall healing uses the week attribute instead of a target unit. Example: power 100,
            // WIS 40, level 12 and the opposite week element (-75) give 140 × 0.37 = 51.8,
            // returned as 51.
            double calc = skillpower + attud.WIS;
            calc *= (1 + (0.01 * (attud.level + GetRecoveryCorrectionWall(
                (HDDataSetDef.ENUMEFFECTATTRIBUTE)HDDataSetDef.STREFFECTATTRIBUTE.FindIndex(delegate (string a)
                {
                    return a == atr;
                })))));

            return (int)calc;
        }
        /// <summary>
        /// 付与する城壁の破壊量の取得
        /// </summary>
        /// <param name="attud">攻撃側</param>
        /// <param name="defdd">防御側師団</param>
        /// <param name="atr">技属性</param>
        /// <param name="skillpower">威力</param>
        /// <returns>城壁の破壊量</returns>
        public int GetWallDestruct(UnitData attud, DivisionData defdd, string atr, int skillpower)
        {
            // Destruction = (power + POW) × (1 + 0.01 × (level + week correction)) × (1 - 0.015 ×
            // √wall) × (1 - 0.01 × division rate). Example: 150 with level 10 and +50 gives 240; a
            // wall of 400 multiplies by 0.7 for 168; a rate of 60 multiplies by 0.4 for 67.2,
            // returned as 67.
            double calc = skillpower + attud.POW;
            calc *= (1 + (0.01 * (attud.level + GetDestroyCorrectionWall(
                (HDDataSetDef.ENUMEFFECTATTRIBUTE)HDDataSetDef.STREFFECTATTRIBUTE.FindIndex(delegate (string a)
                {
                    return a == atr;
                })))));
            calc *= (1 - 0.015 * Math.Sqrt((float)defdd.wall));
            // CalcO003004 also rewrites CalcO003_2 on every alive defender, which GetTacticsDamage
            // reads on later calls.
            calc *= (1 - 0.01 * CalcO003004(defdd));
            calc = calc < 0 ? 0 : calc;

            return (int)calc;
        }
        /// <summary>
        /// 対象への付与ステイタス変化値の取得
        /// </summary>
        /// <param name="attud">攻撃側</param>
        /// <param name="skillpower">威力</param>
        public int GetStatusChange(UnitData attud, int skillpower)
        {
            // Integer division truncates the result: power 250 with a week correction of 50 gives
            // 3, and a sum of 199 gives 1.
            return (skillpower + gamedata.weekTime.GetWeekCorrection(attud.divine)) / 100;
        }
        #endregion

        #region ステイタス準備
        /// <summary>
        /// 指定部隊ユニットの初期化
        /// </summary>
        /// <param name="divFrom">初期化元になる師団</param>
        /// <param name="divTo">初期化先の師団</param>
        /// <param name="ud">初期化するユニットデータ</param>
        public void InitStatusUnit(DivisionData divFrom, DivisionData divTo, UnitData ud)
        {
            // Each unit's battle status is derived from both its own division and the opposing
            // one.
            ud.SetBattleStatusAll(divFrom, divTo);
        }
        /// <summary>
        /// 師団単位のすべてのユニットのステイタス計算
        /// 対象師団が攻撃側か防御側かで引数の指定位置が異なるので注意すること
        /// </summary>
        /// <param name="dd">対象の師団</param>
        /// <param name="dd2">相手の師団</param>
        public void InitStatusDivisionUnitAll(DivisionData dd, DivisionData dd2)
        {
            //初期化師団を初期化
            for (int i = 0; i < dd.unit.Length; i++)
            {
                if (dd.CheckUnit(i))
                {
                    InitStatusUnit(dd, dd2, dd.unit[i]);
                }
            }
        }
        /// <summary>
        /// 初期化スキル発動計算
        /// </summary>
        public string InitStatusBattleInitSkillExecCalc()
        {
            // op counts up while on counts down, so each division is paired with its mirror index;
            // with two divisions that is 0 against 1 and 1 against 0.
            Debug.Log("初期化スキル");
            //戦術による初期化
            int op = 0, on = battleDivision.Count - 1;
            while (op < battleDivision.Count)
            {
                // Tactics tricks with the initialization timing run before the unit skills. The
                // division totals are then reset so they hold only the unit results from this
                // pass.
                battleDivision[op].BTL_TrickSkillExecCalc(battleDivision[on], SkillBase.SkillTiming.初期化);

                battleDivision[op].battle.CalcP001 = battleDivision[op].battle.CalcP002 = 0;

                for (int i = 0; i < battleDivision[op].unit.Length; i++)
                {
                    if (battleDivision[op].CheckAlive(i))
                    {
                        // The returned list is read at indices 0 and 1. These values are stored on
                        // the unit as CalcP001 and CalcP002 and also added to the division totals.
                        List<int> temp = battleDivision[op].unit[i].skills.skills.BattleInitSkillExecCalc(battleDivision[op], battleDivision[on]);

                        battleDivision[op].unit[i].battle.CalcP001 = temp[0];
                        battleDivision[op].unit[i].battle.CalcP002 = temp[1];

                        battleDivision[op].battle.CalcP001 += temp[0];
                        battleDivision[op].battle.CalcP002 += temp[1];
                    }
                }
                op++;
                on--;
            }

            //戦術による初期化計算値もこの部分で出力
            int dump1 = battleDivision[0].battle.CalcP001 + battleDivision[1].battle.CalcP001;
            int dump2 = battleDivision[0].battle.CalcP002 + battleDivision[1].battle.CalcP002;
            int dump3 = dump1 - dump2;
            return dump3 == 0 ? string.Empty : dump3 > 0 ? "P001;" + dump3 : "P002;" + dump3;
        }

        /// <summary>
        /// ステイタス計算の初回計算用
        /// </summary>
        public void InitAllTimingSkillExecCalc()
        {
            Debug.Log("オール系スキル集計");
            // L1M1N1 values are reset on both divisions before either runs skills. Each division
            // in turn then runs timed all-skills, calculation-timing tricks, all-timing skills
            // against the opponent and all-timing tricks, so division 1 runs after division 0 has
            // finished.
            battleDivision[0].BTL_InitCalcL1M1N1();
            battleDivision[1].BTL_InitCalcL1M1N1();
            for (int i = 0; i < battleDivision.Count; i++)
            {
                battleDivision[i].AllBattleCalcTimingSkillExecCalc();
                battleDivision[i].BTL_TrickSkillExecCalc(battleDivision[i == 0 ? 1 : 0], SkillBase.SkillTiming.計算時);
                battleDivision[i].AllTimingSkillExecCalc(battleDivision[i == 0 ? 1 : 0]);
                battleDivision[i].BTL_TrickSkillExecCalc(battleDivision[i == 0 ? 1 : 0], SkillBase.SkillTiming.オール);
            }
        }
        /// <summary>
        /// 両師団のステイタスを計算
        /// </summary>
        public void StatusDivisionAll()
        {
            // Every skill pass runs first, and unit statuses are built only afterwards, from both
            // divisions.
            InitAllTimingSkillExecCalc();

            for (int i = 0; i < battleDivision.Count; i++)
            {
                InitStatusDivisionUnitAll(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
            }
        }

        /// <summary>
        /// ステイタス計算
        /// 初期部隊提示状態を計算
        /// </summary>
        public void InitStatusDivisionAll()
        {
            // After statuses are built, each division runs ExecSkillD and then ExecSkillQ. The
            // shift that ExecSkillQ returns is kept in shift[i] and applied to that division
            // through ShiftDivs.
            StatusDivisionAll();

            for (int i = 0; i < battleDivision.Count; i++)
            {
                battleDivision[i].ExecSkillD();
                shift[i] = battleDivision[i].ExecSkillQ();
                battleDivision[i].ShiftDivs(shift[i]);
            }
        }
        #endregion

        #region スキル計算初期化前後処理
        /// <summary>
        /// L1M1N1初期化
        /// </summary>
        public void BTL_InitCalcL1M1N1()
        {
            battleDivision[0].BTL_InitCalcL1M1N1();
            battleDivision[1].BTL_InitCalcL1M1N1();
        }

        /// <summary>
        /// CE増幅処理前の初期化
        /// </summary>
        public void BTL_InitCalcCE()
        {
            Debug.Log("対術増幅系初期化");
            battleDivision[0].BTL_InitCalcCE();
            battleDivision[1].BTL_InitCalcCE();
        }
        /// <summary>
        /// バトル準備
        /// バックアップ準備
        /// </summary>
        public void BackUpDivision()
        {
            // Replaces unitPre with two new backup entries on every call. It then stores the
            // CloneObject result for each occupied unit of each division, and afterwards sets
            // battleHP again from the live unit.
            unitPre = HDDataSetDef.SetInitialize<UnitBackUp>(2);

            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        unitPre[i].unit[j] = CloneObj.CloneObject<UnitData>(battleDivision[i].unit[j]);
                        unitPre[i].unit[j].battleHP = battleDivision[i].unit[j].battleHP;
                    }
                }
            }
        }
        /// <summary>
        /// バックアップ用のhp部分に現在のHPを反映する
        /// </summary>
        public void BackUpHpNow()
        {
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        // Relies on BackUpDivision having filled the same slots; only hp.now of
                        // each stored unit changes.
                        unitPre[i].unit[j].hp.now = battleDivision[i].unit[j].HP;
                    }
                }

            }
        }

        /// <summary>
        /// SkillExecActiveを含む一部フラグを手動でオンにする
        /// </summary>
        public void SetSkillExecActiveAll()
        {
            // Rebuilds each occupied unit's base skills from its unitDatas and the division's
            // dominion, then switches all of its skills to active.
            for (int k = 0; k < battleDivision.Count; k++)
            {
                for (int i = 0; i < battleDivision[k].divs.Length; i++)
                {
                    if (battleDivision[k].CheckUnit(i))
                    {
                        battleDivision[k].unit[i].SetBaseSkill(battleDivision[k].unit[i].unitDatas, battleDivision[k].dominion);
                        battleDivision[k].unit[i].skills.skills.SetExecActiveAll();
                    }
                }
            }

            // Only division 0's tactics are reattached. Its index is looked up again by id in the
            // user's tactics list, giving -1 if absent, and applied with division 1 as the
            // opponent. An empty id leaves the tactics untouched.
            TacticalData td = battleDivision[0].tactics;
            if (!string.IsNullOrEmpty(td.id))
            {
                td.index = GameDatas.Instance.userData.tacticsDatas.FindIndex(delegate (TacticsDataSet a) { return a.id == td.id; });
                battleDivision[0].SetTacticsData(td.user, td.index, (HDDataSetDef.ENUMTACTICSDATASETTIMING)td.timing, td.permanency, battleDivision[1]);
            }
        }

        #endregion

        #region バトル計算クラス
        /// <summary>
        /// 計算クラスの初期化
        /// </summary>
        private void SetBattleData()
        {
            // Entry 0 of gamedata.battling selects a player division and every later entry selects
            // an enemy division. Each one receives battle HP, a battle object, its field layout
            // and reset tactics data.
            for (int i = 0; i < gamedata.battling.Count; i++)
            {
                battleDivision[i] = (i == 0) ? divisionData.player[gamedata.battling[i]] : divisionData.enemy[gamedata.battling[i]];
                battleDivision[i].SetBattleHPAll();
                battleDivision[i].CreateBattle();
                battleDivision[i].InitDividsionField();
                battleDivision[i].battle.InitTacticsData();

                //普通の処理
                if (!GameDatas.Instance.userData.gameData.debugBattle)
                {
                    // Outside debug battles the base wall comes from the first battle setting, one
                    // value per side.
                    battleDivision[i].wall = gamedata.battleSettingData[0].wall[i];
                }
            }
            //通常処理
            if (!GameDatas.Instance.userData.gameData.debugBattle)
            {
                Debug.Log("城壁設定");
                //通常処理
                battleDivision[0].wall += force.domestic.city[5].rank * 10;
                battleDivision[1].wall += (gamedata.difficulty + gamedata.difficulty2 + GameDatas.Instance.userData.Flags[84]) * 10;
            }


            Debug.Log("GameDatas.Instance.userData.gameData.debugBattle＝" + GameDatas.Instance.userData.gameData.debugBattle);
            Debug.Log("城壁値Ｐ＝" + battleDivision[0].wall);
            Debug.Log("城壁値Ｅ＝" + battleDivision[1].wall);
            // Units are placed into both divisions before division 1's tactics are cleared.
            // SetSkillExecActiveAll, called afterwards, reattaches tactics for division 0 only.
            battleDivision[0].SetUnitDivision();
            battleDivision[1].SetUnitDivision();
            battleDivision[1].ClearTacticsData();


            if (GameDatas.debugLevel > 1)
            {
                // At debug levels above 1, both forces are set to 500.
                battleDivision[0].force = 500;
                battleDivision[1].force = 500;
            }


            SetSkillExecActiveAll();
            SetLeader();
            InitUnitDataBattleAll();
            battleDivision[0].BTL_TrickInit();
            battleDivision[1].BTL_TrickInit();

            SetCountPassiveListId();

        }

        /// <summary>
        /// 開始時点で与えるデータの計算をしておく
        /// </summary>
        /// <param name="ud">与ダメージ値を計算するユニットデータ</param>
        public void InitUnitDataBattle(UnitData ud)
        {
            ud.BTL_InitBattleRoundStart();
        }

        /// <summary>
        /// 両師団内の「味方」全ての開始時点のデータを計算しておく
        /// </summary>
        public void InitUnitDataBattleAll()
        {
            for (int i = 0; i < battleDivision.Count; i++)
            {
                // SetStandby runs on the division before its occupied units compute their
                // round-start data.
                battleDivision[i].SetStandby();

                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        InitUnitDataBattle(battleDivision[i].unit[j]);
                    }
                }
            }
        }

        /// <summary>
        /// リーダースキルを取得して両師団設定する
        /// </summary>
        public void SetLeader()
        {
            for (int i = 0; i < battleDivision.Count; i++)
            {
                // The leader skill is set only when the leader slot holds a unit, and the division
                // index is passed to it.
                if (battleDivision[i].CheckUnit(battleDivision[i].leader))
                {
                    battleDivision[i].unit[battleDivision[i].leader].SetLeaderSkill(i);
                }
            }
        }

        /// <summary>
        /// バトル計算クラスの初期化後、戦闘開始直後の演算
        /// 主にステイタスの取得
        /// </summary>
        /// <param name="mode">true 強制戦闘　false 通常戦闘</param>
        public void InitBattleCalc(bool mode)
        {
            // Loads the divisions, backs up their layouts and reads tactics before any skill runs.
            // In an atheist game, tactics data is then cleared on both divisions.
            SetBattleData();
            battleDivision[0].BackUpDivs();
            battleDivision[1].BackUpDivs();

            InitTactics();

            //無神論者の場合対術スキルを外す処理
            if (gamedata.atheist)
            {
                battleDivision[0].ClearTacticsData();
                battleDivision[1].ClearTacticsData();
            }

            // The initialization skill string is produced before SetH101 and the status pass, and
            // it is shown later through TagRound.
            string dump1 = InitStatusBattleInitSkillExecCalc();
            SetH101();
            InitStatusDivisionAll();

            // The shared tags list is rebuilt in display order. mode true uses the encounter
            // variant of the force tag and false uses the normal one, and the list ends with
            // "open" followed by "wait".
            tags.Clear();
            SetTagMake();
            SetTagRegist();
            SetTagDifference();
            if (mode)
            {
                SetTagForceEncount(2, false);
            }
            else
            {
                SetTagForce(2, false);
            }
            SetTagBarrier(2, false);
            SetTagWalls(2, false);
            SetTagTactics(2);
            SetTagH001();
            tags.AddRange(TagRound(gamedata.battleRound, dump1));
            tags.Add("open");
            tags.Add("wait");

        }

        /// <summary>
        /// 戦術演出表示用のまとめタグを作る
        /// </summary>
        /// <returns></returns>
        public List<string> SetTrickTag()
        {
            // Clears the same tags list that InitBattleCalc filled and returns that list, so
            // callers hold a reference to the shared field.
            tags.Clear();
            List<PassiveDataSet> passiveData = BinaryLoad.ReadDataSet<PassiveDataSet>();

            for (int i = 0; i < battleDivision.Count; i++)
            {
                // A division with assists yields one TrickCode tagged with its index. The code
                // lists the first image of each assisting division's leader and the passive name
                // of that division's first trick, with spaces turned into underscores, and each
                // code is followed by "wait".
                if (battleDivision[i].battle.trick.assist.Count > 0)
                {
                    TrickCode code = new TrickCode();
                    code.powered = i;
                    Debug.Log("アシストリストカウント：" + battleDivision[i].battle.trick.assist.Count);
                    for (int j = 0; j < battleDivision[i].battle.trick.assist.Count; j++)
                    {
                        Debug.Log(" アシスト画像：" + battleDivision[i].battle.trick.assist[j].unit[battleDivision[i].battle.trick.assist[j].leader].image1[0]);
                        Debug.Log(" アシスト名称：" + battleDivision[i].battle.trick.assist[j].trick[0].name);

                        code.file.Add(battleDivision[i].battle.trick.assist[j].unit[battleDivision[i].battle.trick.assist[j].leader].image1[0]);
                        string _name = passiveData.Find(x => x.id == battleDivision[i].battle.trick.assist[j].trick[0].id).name;
                        code.text.Add(_name.Replace(' ', '_'));
                    }
                    tags.Add(code.Encode());
                    tags.Add("wait");
                }
            }
            return tags;
        }
        #endregion

        #region 戦闘前処理 開幕 戦術
        /// <summary>
        /// 開幕スキルの初期化扱いのフラグ立て
        /// </summary>
        public void InitClear()
        {
            // Lowering both flags marks the E001/E002 and J023/J024 rates as not yet computed for
            // the coming opening phase.
            flgCalcE001002 = false;
            flgCalcJ023024 = false;
        }
        /// <summary>
        /// バトルデータのhp部分のバックアップ
        /// </summary>
        public void BackUpHPNowAll()
        {
            battleDivision[0].BTL_BackUpHPNowAll();
            battleDivision[1].BTL_BackUpHPNowAll();
        }
        /// <summary>
        /// 戦闘開始時の処理
        /// </summary>
        /// <returns></returns>
        public List<string> SkillBattleStart()
        {
            //ここから下のクラスの総処理時間をストップしてLogとして記載する
            float dump1 = Time.realtimeSinceStartup;

            // The backup is taken before any opening skill changes the units, and the flags are
            // cleared so the rates are computed afresh.
            BackUpDivision();
            InitClear();

            AllBattleCalcTimingSkillExecCalc();
            #region 開幕スキルの計算初期状態
            // Opening skills run in three passes over every alive unit of both divisions. Each
            // pass finishes on both sides before the next one starts, so pass 1 sees every result
            // from pass 0.
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckAlive(j))
                    {
                        battleDivision[i].unit[j].skills.skills.BattleStartSkillExecCalc0(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
                    }
                }
            }
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckAlive(j))
                    {
                        battleDivision[i].unit[j].skills.skills.BattleStartSkillExecCalc1(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
                    }
                }
            }
            // Between passes 1 and 2, C001 and the E005/E006 rates are computed, and then both
            // divisions' opening tricks run, division 0 first.
            CalcC001();
            CalcE005006();


            battleDivision[0].BTL_TrickSkillExecCalc(battleDivision[1], SkillBase.SkillTiming.開幕);
            battleDivision[1].BTL_TrickSkillExecCalc(battleDivision[0], SkillBase.SkillTiming.開幕);


            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].divs.Length; j++)
                {
                    if (battleDivision[i].CheckAlive(j))
                    {
                        battleDivision[i].unit[j].skills.skills.BattleStartSkillExecCalc2(battleDivision[i], battleDivision[i == 0 ? 1 : 0]);
                    }
                }
            }
            #endregion

            #region 画面表示用のダメージ減算
            // Each alive unit's BattleDamages is reduced by an equal share of the division's
            // CalcE004; a total of 90 over 3 units lowers each by 30. The result is adjusted by
            // HugeStature and then applied to HP.
            for (int j = 0; j < battleDivision.Count; j++)
            {
                for (int k = 0; k < battleDivision[j].divs.Length; k++)
                {
                    if (battleDivision[j].CheckAlive(k))
                    {
                        //E004
                        battleDivision[j].unit[k].battle.BattleDamages -= battleDivision[j].battle.CalcE004 / battleDivision[j].CheckUnit();
                        battleDivision[j].unit[k].battle.BattleDamages =
                            HugeStature(battleDivision[j].unit[k].battle.BattleDamages, battleDivision[j].unit[k]);
                        // A positive damage value is replaced by the HP actually lost, so the
                        // display matches what Sub1HP removed. Zero or negative values stay as
                        // computed.
                        int dump2 = battleDivision[j].unit[k].HP;
                        battleDivision[j].Sub1HP(battleDivision[j].unit[k].location, battleDivision[j].unit[k].battle.BattleDamages);
                        if (battleDivision[j].unit[k].battle.BattleDamages > 0)
                            battleDivision[j].unit[k].battle.BattleDamages = (dump2 - battleDivision[j].unit[k].HP);
                    }
                }
            }
            #endregion

            // SetRefreshDefens receives zero for both sides.
            List<int> val = new List<int>();
            val.Add(0);
            val.Add(0);
            SetRefreshDefens(val);

            SetTagBarrier(2, false);

            // The elapsed real time of the whole opening phase is logged. tags is returned without
            // being cleared, so it carries whatever SetTagBarrier and earlier steps added.
            dump1 = Time.realtimeSinceStartup - dump1;
            Debug.Log("<b>開幕スキル効果発動処理時間 : " + (dump1).ToString("0.00000") + "</b>");
            return tags;
        }
        /// <summary>
        /// バトルの戦術に関して必要な情報の取得
        /// 戦術スキルの入手とコスト
        /// </summary>
        public void InitTactics()
        {
            // tacticsUD and tacticsCost always receive two entries. A side keeps the initial cost
            // from SetInitialize, called with 1000, unless its tactics index matches a data set
            // entry and a user slot is set.
            List<TacticsDataSet> tacDataSet = BinaryLoad.ReadDataSet<TacticsDataSet>();

            tacticsUD = HDDataSetDef.SetInitialize<UnitData>(2);
            tacticsCost = HDDataSetDef.SetInitialize<int>(2, 1000);

            for (int i = 0; i < 2; i++)
            {
                var tacId = tacDataSet.Find(delegate (TacticsDataSet a) { return a.index == battleDivision[i].tactics.index; });
                if (tacId != null && battleDivision[i].tactics.user > -1)
                {
                    // The tactics user is held as a new UnitData built from the unit in that
                    // division's user slot.
                    tacticsUD[i] = new UnitData(battleDivision[i].unit[battleDivision[i].tactics.user]);
                    tacticsCost[i] = tacId.cost;
                }
            }
        }
        #endregion

        #region 個別戦術演出に関わるサブルーチンたち
        /// <summary>
        /// 時限オール系分岐まとめ
        /// </summary>
        public void AllBattleCalcTimingSkillExecCalc()
        {
            // Both divisions finish their timed all-skills before either runs its
            // calculation-timing tricks. InitAllTimingSkillExecCalc differs: it completes one
            // division before starting the next.
            battleDivision[0].AllBattleCalcTimingSkillExecCalc();
            battleDivision[1].AllBattleCalcTimingSkillExecCalc();
            battleDivision[0].BTL_TrickSkillExecCalc(battleDivision[1], SkillBase.SkillTiming.計算時);
            battleDivision[1].BTL_TrickSkillExecCalc(battleDivision[0], SkillBase.SkillTiming.計算時);
        }
        #endregion
    }

}
