/*
 * Rolls the battle's post-fight rewards and upkeep, then turns the battle state into the encoded
 * tag strings the battle view plays back. Medallions and ingots are rolled at random, counted into
 * the user's item and medal data, and returned as id lists. Those lists feed TagGetItem and
 * AutoSale, and TotalPayment takes unit upkeep from the force's resources. The SetTag methods
 * append to the shared tags buffer and keep the last shown values in forceOld, barrierOld,
 * wallsOld and differenceOld, so a tag is only emitted when something changed or the caller forces
 * it. SetRefreshTag and TagEncountResult clear and rebuild that buffer with wait, modal and
 * waitunlock steps around the status tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DataSet;
using UnityEngine;
namespace BattleSystem
{

    /// <summary>
    /// Battle計算.
    /// </summary>
    public partial class BattleCalc : MonoBehaviour
    {

        /// <summary>
        /// Rolls medallion drops for this battle, adds them to the user's item and medal counts,
        /// and returns every drawn id, including duplicates, in draw order.
        /// </summary>
        public List<string> CheckMedallion()
        {
            // The common roll grows with difficulty: difficulty 2 gives (2+1)*2.5 = 7.5, whose
            // square root of about 2.74 must reach a random draw between the medallion-rate bounds
            // to earn one common medallion.
            double f01 = (float)(gamedata.difficulty + 1) * 2.5;
            int medallion = (Math.Sqrt(f01) >= UnityEngine.Random.Range(HDDataSetDef.MINMEDALLIONRATE, HDDataSetDef.MAXMEDALLIONRATE)) ? 1 : 0;
            // Event battles add two guaranteed common medallions unless the mission is one of the
            // free-battle missions, so the common count is 0 to 3.
            medallion += (gamedata.eventBattle && !SetFreeBattle()) ? 2 : 0;
            double f02 = (float)(gamedata.difficulty + gamedata.difficulty2);
            // Number of rare rolls: with CalcR003 250 and difficulty plus difficulty2 equal to 4,
            // this is 250/100 + 2 = 4 rolls, each taken with the 50% check below.
            int rareChance = battleDivision[0].battle.CalcR003 / 100 + (int)Math.Sqrt(f02);
            List<string> retlst = new List<string>();
            var medallist = CheckMedallionList0();
            if (medallist.Count > 0)
            {
                // Common picks are drawn with replacement from the first list, so the same id can
                // come up more than once.
                for (var i = 0; i < medallion; i++)
                {
                    retlst.Add(medallist[UnityEngine.Random.Range(0, medallist.Count)].id);
                }
            }
            medallist = CheckMedallionList();
            if (medallist.Count > 0)
            {
                for (var i = 0; i < rareChance; i++)
                {
                    if (UnityEngine.Random.Range(0, 100) < 50)        //トリニティ閉鎖&PvP勢力戦決着利益過大防止：20190127
                        retlst.Add(medallist[UnityEngine.Random.Range(0, medallist.Count)].id);
                }
            }
            //ユーザーデータに反映
            foreach (var t in retlst)
            {
                // An id with no entry in itemDatas is left out of the counts but stays in the
                // returned list.
                var getItem = GameDatas.Instance.userData.itemDatas.Find(a => a.id == t);
                if (getItem != null)
                {
                    // The medal counter is found by the item's position in medalData, so
                    // forceData.medals has to line up index for index with that list.
                    int i = GameDatas.Instance.userData.medalData.FindIndex(a => a.id == getItem.id);
                    Debug.Log("[" + i + "]  " + GameDatas.Instance.userData.medalData[i].id + " == " + getItem.id);
                    GameDatas.Instance.userData.forceData.medals[i]++;
                    // The item's max works as an owned count here and goes up by one for each
                    // drop.
                    getItem.max++;
                }
            }
            return retlst;
        }


        /// <summary>
        /// メダル処理:フリー戦かどうか
        /// </summary>
        /// <returns></returns>
        private bool SetFreeBattle()
        {
            // Returns true only for the mission ids listed below. CheckMedallion uses it to
            // withhold the event-battle medallion bonus.
            bool sw = false;
            switch (GameDatas.Instance.userData.gameData.mission)
            {
                case "yx01":
                case "yx02":
                case "yx03":
                case "yx04":
                case "yx05":
                case "yx06":
                case "yx07":
                case "yx08":
                case "yx09":
                case "yx10":
                case "yx11":
                case "yx12":
                case "yx13":
                case "yx14":
                case "yx15":
                case "yx16":
                case "yx17":
                case "yx18":
                case "yx19":
                case "yx20":
                case "yx21":
                case "yx22":
                case "yx23":
                    sw = true;          //トリニティ閉鎖&PvP勢力戦決着利益過大防止：20190127
                    break;
            }
            return sw;
        }

        /// <summary>
        /// Builds the id of an equipment-type-11 item of the given rarity through a new ItemDrop.
        /// </summary>
        public string MakeItem11ID(int rareNo)
        {
            var tmp = new ItemDrop();
            return tmp.MakeItemID(11, rareNo);
        }



        /// <summary>
        /// Builds an ingot id of the given rarity through a new ItemDrop. CheckCrushMoney calls it
        /// with rarities starting at 1.
        /// </summary>
        public string MakeIngot(int rareNo)
        {
            var tmp = new ItemDrop();
            return tmp.MakeIngotID(rareNo);
        }

        /// <summary>
        /// Rolls ingot drops for each rarity from the CalcR004 trial counts, records them in
        /// itemDatas and returns their ids.
        /// </summary>
        public List<string> CheckCrushMoney()
        {
            var RemIngotRarity = HDDataSetDef.SetInitialize<int>(HDDataSetDef.ITEMRARECOUNT, 0);
            var retlst = new List<string>();
            for (var j = 0; j < HDDataSetDef.ITEMRARECOUNT; j++)
            {
                // Each rarity j gets CalcR004[j] independent trials. Random.Range(0, 100) on ints
                // yields 0 to 99, so a rate of 30 succeeds on draws 0 to 29, a 30% chance per
                // trial.
                for (var i = 0; i < battleDivision[0].battle.CalcR004[j]; i++)
                {
                    if (HDDataSetDef.REMCRUSHMONEYRATE[j] > UnityEngine.Random.Range(0, 100))
                    {
                        RemIngotRarity[j]++;
                    }
                }
            }
            // The tally is done per rarity before any ids are made, so the returned list is
            // grouped by rarity in ascending order.
            for (var j = 0; j < HDDataSetDef.ITEMRARECOUNT; j++)
            {
                for (var i = 0; i < RemIngotRarity[j]; i++)
                {
                    retlst.Add(MakeIngot(j + 1));
                }
            }
            //ユーザーデータに反映
            foreach (var t in retlst)
            {
                var search = GameDatas.Instance.userData.itemDatas.Find(a => a.id == t);
                if (search != null)
                {
                    // A max of -1 marks an item never obtained. The first drop sets it to 1 and
                    // unlocks that item's rarity rank through OpenRankItems, and later drops only
                    // add one.
                    if (search.max == -1)
                    {
                        search.max = 1;
                        ItemDrop.OpenRankItems(search.rare);//トリニティ閉鎖&PvP勢力戦決着利益過大防止：20190127
                    }
                    else
                    {
                        search.max++;
                    }
                }
            }
            return retlst;
        }

        /// <summary>
        /// 無差別売却
        /// </summary>
        /// <param name="retlst">無差別売却品.</param>
        public void AutoSale(List<string> retlst)
        {
            //自動売却
            var userd = GameDatas.Instance.userData.forceData;
            // Only ids that resolve to equipment type 11 are priced. Each one is worth a quarter
            // of its price, truncated. Other ids are ignored.
            foreach (var r in retlst)
            {
                var sl = GameDatas.Instance.userData.itemDatas.Find(a => a.id == r && a.equipType.id == 11);
                if (sl != null)
                {
                    saleIngot += (int)(sl.price / 4f);//勢力金貨は交換分だから少なめ
                }
            }
            // Halves the whole saleIngot field, including any amount it held before this call. For
            // example, two matching items priced 100 add 25 + 25, and a starting value of 0 leaves
            // 25.
            saleIngot = (int)(saleIngot / 2f);   //収益の半分計算
        }

        /// <summary>
        /// 兵の維持費を減らして行く.
        /// </summary>
        /// <returns>資金工面のフラグ：　trueで工面済み/falseで資金難で士気悪化.</returns>
        public List<int> TotalPayment()
        {
            // Result slots 0 to 3 hold the amount taken from each resource kind. Slot 4 becomes 1
            // if any unit could not be paid.
            var lst = new List<int> { 0, 0, 0, 0, 0 };
            var userd = GameDatas.Instance.userData.forceData;
            // Refreshes CalcR005 first, because Payment reads it to size each unit's upkeep.
            battleDivision[0].SkillR005ExecCalc();
            Debug.Log("資源工面：" + battleDivision[0].battle.CalcR005);
            for (int j = 0; j < battleDivision[0].divs.Length; j++)
            {
                // Only the player division (battleDivision[0]) pays, one check per occupied slot.
                if (battleDivision[0].CheckUnit(j))
                {
                    UnitData p = battleDivision[0].unit[j];
                    //資源工面計算
                    int pay = p.Payment(battleDivision[0].battle.CalcR005);
                    // A unit pays from its own resource kind p.pay, falls back to resource 3 when
                    // that runs short, and loses 15 loyalty when neither can cover the full
                    // amount. Partial payments are never made.
                    if (userd.resource[p.pay].now >= pay)
                    {
                        userd.resource[p.pay].now -= pay;
                        lst[p.pay] += pay;
                    }
                    else if (userd.resource[3].now >= pay)
                    {
                        userd.resource[3].now -= pay;
                        lst[3] += pay;
                    }
                    else
                    {
                        p.loyalty -= 15;//士気現象
                        lst[4] = 1;
                    }
                }
            }
            return lst;
        }
        /// <summary>
        /// 兵の維持費を減らして行く(引数:リスト).
        /// </summary>
        /// <returns>資金工面のフラグ：　trueで工面済み/falseで資金難で士気悪化.</returns>
        public List<int> TotalPayment(List<DivisionData> divisions)
        {
            // The victory variant, same slot layout as the other overload: it charges every
            // division in the list at half upkeep. A Payment of 31 becomes (int)15.5 = 15.
            var lst = new List<int> { 0, 0, 0, 0, 0 };
            var userd = GameDatas.Instance.userData.forceData;
            for (int i = 0; i < divisions.Count; i++)
            {
                // CalcR005 is recalculated per division before its units are charged.
                divisions[i].SkillR005ExecCalc();
                for (int j = 0; j < divisions[i].divs.Length; j++)
                {
                    if (divisions[i].CheckUnit(j))
                    {
                        UnitData p = divisions[i].unit[j];
                        //勝利なので維持費半分にして計算
                        int pay = (int)(p.Payment(divisions[i].battle.CalcR005) / 2f);
                        //資源工面計算
                        if (userd.resource[p.pay].now >= pay)
                        {
                            userd.resource[p.pay].now -= pay;
                            lst[p.pay] += pay;
                        }
                        else if (userd.resource[3].now >= pay)
                        {
                            userd.resource[3].now -= pay;
                            lst[3] += pay;
                        }
                        else
                        {
                            Debug.Log("士気減少：" + (p.loyalty - pay) + "= 士気値:" + p.loyalty + " - 報酬値：" + pay);
                            // An unpaid unit loses loyalty equal to the halved upkeep, not the
                            // fixed 15 of the other overload.
                            p.loyalty -= pay;//士気現象はグッとこらえて半分
                            lst[4] = 1;
                        }
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 戦利品発生.
        /// </summary>
        /// <returns>戦利品.</returns>
        /// <param name="reward">報酬一覧.</param>
        public string SetFinalResult(List<int> reward)
        {
            // Needs at least six entries: indices 0 to 3 go into reward and 4 and 5 into totals,
            // then the whole thing is encoded as one string.
            var ret = new FinalResultCode();
            ret.reward.Add(reward[0]);
            ret.reward.Add(reward[1]);
            ret.reward.Add(reward[2]);
            ret.reward.Add(reward[3]);
            ret.totals.Add(reward[4]);
            ret.totals.Add(reward[5]);
            return ret.Encode();
        }

        /// <summary>
        /// 戦場生成ステートメント作成1.
        /// </summary>
        public void SetTagMake()
        {
            tags.AddRange(TagMake());
        }

        /// <summary>
        /// 戦場生成ステートメント作成2.
        /// </summary>
        public void SetTagRegist()
        {
            tags.AddRange(TagRegist());
        }

        /// <summary>
        /// 戦力差ステートメント作成.
        /// </summary>
        public void SetTagDifference()
        {
            // C# evaluates arguments left to right, so the first argument is the previous
            // difference and the assignment then stores and passes the new one. Swapping them
            // would make old and new always equal.
            tags.AddRange(TagDifference(differenceOld, differenceOld = GameDatas.Instance.userData.Divisions.GetDifference(battleDivision[0], battleDivision[1]), -1));//-1 適用なし
        }

        /// <summary>
        /// 勢力値ステートメント作成.
        /// </summary>
        public void SetTagForce(int pwd, bool sw = false)
        {
            // Recalculates CalcO001 and CalcO002 before they are compared. pwd 0 is the player, 1
            // the enemy and 2 both.
            TacticsO001O004ExecCalc();
            if (pwd == 0 || pwd == 2)
            {
                // A force tag is emitted when the force changed since the last tag, when the O002
                // minus O001 delta is nonzero, or when sw forces it. The same left-to-right trick
                // records the new force as it is passed.
                if (forceOld[0] != battleDivision[0].force || (battleDivision[0].battle.CalcO002 - battleDivision[0].battle.CalcO001) != 0 || sw)
                {
                    tags.AddRange(TagForce(0, forceOld[0], forceOld[0] = battleDivision[0].force, -1, battleDivision[0].battle.CalcO002 - battleDivision[0].battle.CalcO001));
                }
            }
            if (pwd == 1 || pwd == 2)
            {
                if (forceOld[1] != battleDivision[1].force || (battleDivision[1].battle.CalcO002 - battleDivision[1].battle.CalcO001) != 0 || sw)
                {
                    tags.AddRange(TagForce(1, forceOld[1], forceOld[1] = battleDivision[1].force, -1, battleDivision[1].battle.CalcO002 - battleDivision[1].battle.CalcO001));
                }
            }
        }
        /// <summary>
        /// 勢力値ステートメント作成.
        /// </summary>
        public void SetTagForceEncount(int pwd, bool sw = false)
        {
            // Encounter variant: it always emits, with 0 as the previous force, so the gauge
            // starts from empty. The sw parameter is not read.
            TacticsO001O004ExecCalc();
            if (pwd == 0 || pwd == 2)
            {
                tags.AddRange(TagForce(0, 0, battleDivision[0].force, -1, battleDivision[0].battle.CalcO002 - battleDivision[0].battle.CalcO001));
            }
            if (pwd == 1 || pwd == 2)
            {
                tags.AddRange(TagForce(1, 0, battleDivision[1].force, -1, battleDivision[1].battle.CalcO002 - battleDivision[1].battle.CalcO001));
            }
        }


        /// <summary>
        /// 結界値ステートメント作成.
        /// </summary>
        public void SetTagBarrier(int pwd, bool sw = false)
        {
            if (pwd == 0 || pwd == 2)
            {
                // Emits when the barrier changed, when forced, or when this side has a tactics
                // barrier string pending. The stored old value is updated in the same call.
                if (barrierOld[0] != battleDivision[0].barrier || sw || !string.IsNullOrEmpty(battleDivision[0].battle.tacticsBarrier))
                {
                    tags.AddRange(TagBarrier(0, barrierOld[0], barrierOld[0] = battleDivision[0].barrier, -1, battleDivision[0].battle.tacticsBarrier));
                }
            }
            if (pwd == 1 || pwd == 2)
            {
                if (barrierOld[1] != battleDivision[1].barrier || sw || !string.IsNullOrEmpty(battleDivision[1].battle.tacticsBarrier))
                {
                    tags.AddRange(TagBarrier(1, barrierOld[1], barrierOld[1] = battleDivision[1].barrier, -1, battleDivision[1].battle.tacticsBarrier));
                }
            }
        }

        /// <summary>
        /// 防壁値ステートメント作成.
        /// </summary>
        public void SetTagWalls(int pwd, bool sw = false)
        {
            if (pwd == 0 || pwd == 2)
            {
                // Same rule as the barrier tag, applied to the wall value and tacticsWall.
                if (wallsOld[0] != battleDivision[0].wall || sw || !string.IsNullOrEmpty(battleDivision[0].battle.tacticsWall))
                {
                    tags.AddRange(TagWalls(0, wallsOld[0], wallsOld[0] = battleDivision[0].wall, -1, battleDivision[0].battle.tacticsWall));
                }
            }
            if (pwd == 1 || pwd == 2)
            {
                if (wallsOld[1] != battleDivision[1].wall || sw || !string.IsNullOrEmpty(battleDivision[1].battle.tacticsWall))
                {
                    tags.AddRange(TagWalls(1, wallsOld[1], wallsOld[1] = battleDivision[1].wall, -1, battleDivision[1].battle.tacticsWall));
                }
            }
        }



        /// <summary>
        /// 戦術ステートメント作成.
        /// </summary>
        /// <param name="pwd">0...味方　1...敵　2...両陣営.</param>
        public void SetTagTactics(int pwd)
        {
            if (pwd == 0 || pwd == 2)
            {
                // A side with no tactics name gets an empty tactics tag with the trailing flag
                // set.
                if (battleDivision[0].tactics.name == string.Empty)
                {
                    tags.AddRange(TagTactics(0, 0, string.Empty, string.Empty, true));
                }
                else
                {
                    // Cost is shown in hundreds by integer division: a cost of 250 shows as 2.
                    tags.AddRange(TagTactics(0, tacticsData[battleDivision[0].tactics.index].cost / 100, battleDivision[0].tactics.id, battleDivision[0].tactics.name, false));
                }
            }
            if (pwd == 1 || pwd == 2)
            {
                if (battleDivision[1].tactics.name == string.Empty)
                {
                    tags.AddRange(TagTactics(1, 0, string.Empty, string.Empty, true));
                }
                else
                {
                    tags.AddRange(TagTactics(1, tacticsData[battleDivision[1].tactics.index].cost / 100, battleDivision[1].tactics.id, battleDivision[1].tactics.name, battleDivision[1].tactics.name == string.Empty));
                }
            }
        }
        /// <summary>
        /// 戦場生成ステートメント作成2.
        /// </summary>
        public List<string> TagMake()
        {
            var target = new List<int>();
            var retlst = new List<string>();
            // Each side's target comes from its own GetTarget given the other side's target. The
            // results are then stored crosswise: the enemy's in Player2EnemyTarget and the
            // player's in Enemy2PlayerTarget.
            target.Add(battleDivision[0].GetTarget(battleDivision[1].target));
            target.Add(battleDivision[1].GetTarget(battleDivision[0].target));
            Player2EnemyTarget = target[1];
            Enemy2PlayerTarget = target[0];
            for (int i = 0; i < battleDivision.Count; i++)
            {
                // Each division builds its own setup tags from its target and its shift value,
                // player first.
                retlst.AddRange(battleDivision[i].TagMake(target[i], shift[i]));
            }

            return retlst;
        }

        /// <summary>
        /// 被配属勢力による勢力旗を返す
        /// </summary>
        /// <param name="dominion">勢力ID</param>
        /// <returns>勢力マーク画像ファイル名</returns>
        private string GetEnemyFlags(int dominion)
        {
            // Dominions up to 13 map to a two-digit flag name, for example dominion 5 gives
            // ui_icon_flag05. Anything larger falls back to ui_icon_flag00.
            return dominion > 13 ? "ui_icon_flag00" : "ui_icon_flag" + dominion.ToString("00");//ここ敵のマークの番号
        }

        /// <summary>
        /// 戦場生成ステートメント作成2.
        /// </summary>
        public List<string> TagRegist()
        {
            var ret = new RegistCode();
            int battleArea = gamedata.battleField;
            var area = fieldMap.geographData[battleArea];
            int[] ground = area.effect;
            var retlst = new List<string>();

            // A result[1] of 1 marks an encounter, and only then are flags and opening scripts
            // filled in.
            ret.encount = gamedata.result[1] == 1 ? true : false;
            if (ret.encount)
            {                //戦地情報
                ret.flag[0] = "ui_icon_flag01";                                 //自軍勢力マーク
                ret.flag[1] = GetEnemyFlags(battleDivision[1].enemyDivision.dominion); //敵軍勢力マーク
                var lstScript = new List<string>();
                var lstNum = new List<int>();
                for (int i = 0; i < 2; i++)
                {
                    // lstNum is shared by ref across both sides, so the numbers from the player
                    // and then the enemy end up in one array next to the joined scripts.
                    lstScript.AddRange(battleDivision[i].GetEncountScript(ref lstNum));
                }
                ret.script = lstScript.ToArray();
                ret.num = lstNum.ToArray();
            }

            ret.name.pDivi = battleDivision[0].unique;              //自軍名
            ret.name.eDivi = battleDivision[1].unique;              //敵軍名
            ret.name.garrison = area.name;                          //配属軍名
            // The enemy's own background and bgm win over the defaults unless they equal
            // HDDataSetDef.NULL. Then the area's first image and GetBGM are used.
            ret.scenery = battleDivision[1].enemyDivision.bg == HDDataSetDef.NULL ?
                                area.image[0] :
                                battleDivision[1].enemyDivision.bg; //背景
            ret.music = battleDivision[1].enemyDivision.bgm == HDDataSetDef.NULL ?
                                GetBGM() :
                                "bgm/" + battleDivision[1].enemyDivision.bgm;       //BGM
            ret.sound = GetSound(battleDivision);

            // Surprise state from the two shift values: both 0 gives -1, both at least 1 gives 2,
            // player only gives 0, and every other case, such as enemy only, gives 1. Example:
            // shift 1 and 0 gives 0.
            ret.surprise = (shift[0] == 0 && shift[1] == 0) ?
                                -1 :
                                (shift[0] >= 1 && shift[1] >= 1) ?
                                    2 :
                                    (shift[0] >= 1 && shift[1] == 0) ?
                                        0 : 1;  //不意 0:不意狙い 1:不意狙われ 2:不意打ち

            // Only nonzero terrain effects are listed, each under the name STREFFECT has at the
            // same index.
            for (int i = 0; i < ground.Length; i++)
            {
                if (ground[i] == 0)
                {
                    continue;
                }
                ret.ground.Add(HDDataSetDef.STREFFECT[i], ground[i]);
            }
            retlst.Add(ret.Encode());
            return retlst;
        }

        /// <summary>
        /// Counts, across every occupied slot of both sides, how often the character passed to
        /// NTCountStr occurs in each unit's tribe. More than 7 in total switches to the second
        /// sound effect, so 8 switches and 7 does not.
        /// </summary>
        private string GetSound(List<DivisionData> dv)
        {
            int cnt = 0;
            string ret = "se/SE0013_sandboxstep";
            for (int i = 0; i < dv.Count; i++)
            {
                for (int j = 0; j < dv[i].divs.Length; j++)
                {
                    if (dv[i].CheckUnit(j))
                    {
                        cnt += dv[i].unit[j].tribe.NTCountStr("飛");
                    }
                }
            }
            if (cnt > 7) ret = "se/SE0014_attackaction_sfx";
            return ret;
        }

        /// <summary>
        /// BGMを返す
        /// </summary>
        /// <returns></returns>
        private string GetBGM()
        {
            string ret = HDDataSetDef.STR_BATTLEBGM_D1;
            // Both branches overwrite the initial value. Past the Flags[80] threshold, time 0
            // picks D2 and anything else N2. Otherwise time 1 picks N1 and anything else D1.
            if (GameDatas.Instance.userData.Flags[80] > 27)
            {                                                   //ラストバトルで勝利済み？
                ret = GameDatas.Instance.userData.gameData.weekTime.time == 0 ?
                                HDDataSetDef.STR_BATTLEBGM_D2 :     //平常1
                                HDDataSetDef.STR_BATTLEBGM_N2;      //平常2
            }
            else
            {
                ret = GameDatas.Instance.userData.gameData.weekTime.time == 1 ?
                                HDDataSetDef.STR_BATTLEBGM_N1 :     //平常2
                                HDDataSetDef.STR_BATTLEBGM_D1;      //平常1
            }
            return ret;
        }


        /// <summary>
        /// スタイルエフェクト無からの戦術実行タグ作成.
        /// </summary>
        public List<string> TagDefensAll(bool cin = false, List<int> display = null)
        {
            // Builds damage and heal tags for every occupied slot on both sides. cin is passed
            // through to the tag builders and turns on the ailment-only case.
            var retlst = new List<string>();
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckUnit(j))
                    {
                        int damage = battleDivision[i].unit[j].battle.BattleDamages;
                        List<int> ail = battleDivision[i].unit[j].skills.skills.GetAilment();
                        // When no battle damage was recorded, a living unit falls back to its HP
                        // loss since the unitPre snapshot. Pre 120 and now 100 gives 20, and a
                        // healed unit gives a negative value.
                        if (damage == 0)
                        {
                            Debug.Log("[" + i + "." + j + "]ダメージ処理 0:" + damage);
                            if (!battleDivision[i].unit[j].DEATH)
                            {
                                damage = unitPre[i].unit[j].HP - battleDivision[i].unit[j].HP;
                            }

                        }
                        if (damage != 0 || battleDivision[i].unit[j].battle.cure)
                        {
                            Debug.Log("[" + i + "." + j + "]ダメージ処理 !0:" + damage);
                            retlst.AddRange(TagDefend(cin, i, j, new List<int> { damage }, display));
                            // Clearing cure after the tag is built stops the same heal from being
                            // shown again on the next refresh.
                            battleDivision[i].unit[j].battle.cure = false;
                        }
                        // A unit with no damage still gets a tag for a newly applied ailment, but
                        // only when cut-ins are on.
                        if (damage == 0 && cin && battleDivision[i].unit[j].battle.Ailment)
                        {
                            Debug.Log("[" + i + "." + j + "]異常付与のみ");
                            retlst.AddRange(TagDefendAilment(cin, i, j, new List<int> { damage }, display));
                        }
                    }
                }
            }
            return retlst;
        }

        /// <summary>
        /// ドロップ報酬表示
        /// </summary>
        /// <returns></returns>
        public string TagGetItem(List<string> items)
        {
            // Encodes the dropped items as counts per item, using the keys AggregateItems builds.
            var ret = new GetItemCode();
            ret.gets = AggregateItems(items);
            return ret.Encode();
        }

        /// <summary>
        /// Groups ids by a key made of the two-digit equipment type followed by the id. Type 11 and
        /// id abc give 11abc. Ids missing from itemDatas are skipped.
        /// </summary>
        private Dictionary<string, int> AggregateItems(List<string> id)
        {
            Dictionary<string, int> retdic = new Dictionary<string, int>();
            Debug.Log("アイテム数：" + id.Count);
            for (int i = 0; i < id.Count; i++)
            {
                var item = GameDatas.Instance.userData.itemDatas.Find(a => a.id == id[i]);
                bool flags = false;
                if (item != null)
                {
                    string buff = item.equipType.id.ToString("00") + item.id;
                    // The key scan is a linear ContainsKey: a match adds one, otherwise the key is
                    // added with a count of 1.
                    foreach (var l in retdic.Keys)
                    {
                        if (l == buff)
                        {
                            retdic[l]++;
                            Debug.Log(l + "加算：" + retdic[l]);
                            flags = true;
                            break;
                        }
                    }
                    if (!flags)
                    {
                        retdic.Add(buff, 1);
                        Debug.Log(buff + "追加.");
                    }
                }
            }
            return retdic;
        }

        /// <summary>
        /// 戦いの終わり演出：ユニットリスが移動の図
        /// </summary>
        /// <returns></returns>
        public string TagViewUnit()
        {
            var ret = new ViewUnitOfBattleEnd();
            Debug.Log("gamedata.result[" + 0 + "]=" + gamedata.result[0]);
            DivisionData dv;
            // A negative result is a win, so the player side supplies the closing unit. Otherwise
            // the enemy side does.
            if (gamedata.result[0] < 0)
            {
                dv = battleDivision[0];
            }
            else
            {
                dv = battleDivision[1];
            }
            string file, name, col, comm;
            file = name = col = comm = string.Empty;

            while (dv.CheckAlive() > 0)
            {
                // Slots 0 to 5 are tried at random until a living unit is found; a side with none
                // (both sides wiped out) shows no unit.
                int i = UnityEngine.Random.Range(0, 6);
                if (dv.CheckAlive(i))
                {
                    file = dv.unit[i].image1[0];
                    // The displayed name joins the unit's first two titles. The unit's unique
                    // value goes first into the name list as col.
                    name = dv.unit[i].title[0].name + dv.unit[i].title[1].name;
                    col = dv.unit[i].unique;
                    comm = dv.unit[i].winComm[UnityEngine.Random.Range(0, 3).iMode(3)];
                    break;
                }
            }
            ret.file = file;
            ret.name.Add(col);
            ret.name.Add(name);
            ret.script = comm;
            return ret.Encode();
        }

        /// <summary>
        /// 陣形への結果反映
        /// </summary>
        /// <returns></returns>
        public string TagDivisionResult()
        {
            var ret = new ResultDivisionListCode();
            ret.number = gamedata.battling[0];
            // Always adds exactly six icons per side. Empty slots get an empty string, and a dead
            // unit's icon has * appended.
            for (int i = 0; i < 6; i++)
            {
                if (battleDivision[0].CheckUnit(i))
                {
                    ret.playerIcon.Add(battleDivision[0].unit[i].unitDatas.image1[4] + (battleDivision[0].unit[i].DEATH ? "*" : string.Empty));
                }
                else
                {
                    ret.playerIcon.Add(string.Empty);
                }
                if (battleDivision[1].CheckUnit(i))
                {
                    ret.enemysIcon.Add(battleDivision[1].unit[i].unitDatas.image1[4] + (battleDivision[1].unit[i].DEATH ? "*" : string.Empty));
                }
                else
                {
                    ret.enemysIcon.Add(string.Empty);
                }
            }
            // Only entries 1 and 2 of the player's HP summary are sent.
            var H = battleDivision[0].GetDivsWisHPTotalHPMax();
            ret.hp.Add((int)H[1]);
            ret.hp.Add((int)H[2]);
            // veteran is the HP the enemy lost and damage is the HP the player lost, each as
            // maximum minus current.
            ret.veteran = battleDivision[1].HPMAXALL - battleDivision[1].HPALL;
            ret.damage = battleDivision[0].HPMAXALL - battleDivision[0].HPALL;
            ret.resultText = ResultText(gamedata.result[0]);
            ret.resultLog.Add(battleDivision[0].unique);
            ret.resultLog.Add(battleDivision[1].unique);
            ret.resultLog.Add(gamedata.baseName);
            // The base line, as FieldMapSaveSet.SetBattleResult takes it: dominion 1 is a player
            // base, defended on a win and fallen on a loss; another's base is captured on a win
            // that leaves no other division there. mapBase -1 means no base.
            MapBaseDataSet mb = fieldMap.GetMapBase(gamedata.battleSettingData[0].mapBase);
            if (mb != null && mb.dominion == 1) ret.basesResult = gamedata.result[0] < 0 ? "防衛" : "陥落";
            else if (mb != null && gamedata.result[0] < 0 && fieldMap.CanOccupy(mb, battleDivision[1].index)) ret.basesResult = "占領";

            return ret.Encode();
        }

        /// <summary>
        /// The result's word, a scene_battle key (also the map's log line). Negative results are wins,
        /// from -1 down to -3; 1 to 3 are losses; any other value is shown as in battle.
        /// </summary>
        public static string ResultText(int result)
        {
            return result == -1 ? "完勝" :
                         result == -2 ? "勝利" :
                         result == -3 ? "勝略" :
                         result == 1 ? "全滅" :
                         result == 2 ? "敗北" :
                         result == 3 ? "撤退" : "戦中";
        }

        /// <summary>
        /// ユニットに勝利経験値とかを付与するステートメント.
        /// </summary>
        public List<string> TagEncountResult()
        {
            // Builds the encounter result: HP lost by the player, then by the enemy, plus each
            // dead slot encoded as side*10+slot, so enemy slot 3 gives 13.
            var retlst = new List<string>();
            var ret = new EncountCode();
            ret.damages.Add(battleDivision[0].HPMAXALL - battleDivision[0].HPALL);
            Debug.Log("損害=" + (battleDivision[0].HPMAXALL - battleDivision[0].HPALL));
            ret.damages.Add(battleDivision[1].HPMAXALL - battleDivision[1].HPALL);
            Debug.Log("戦果=" + (battleDivision[1].HPMAXALL - battleDivision[1].HPALL));
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    if (battleDivision[i].CheckDeath(j))
                    {
                        ret.killed.Add(i * 10 + j);
                    }
                }
            }
            ret.result = gamedata.result[0];
            retlst.Add(ret.Encode());
            // The shared tags buffer is cleared, which drops any pending tags. It is then refilled
            // with a difference tag and forced force, barrier and wall tags, which go out after
            // the result code.
            tags.Clear();
            SetTagDifference();
            SetTagForce(2, true);
            SetTagBarrier(2, true);
            SetTagWalls(2, true);
            retlst.AddRange(tags);
            retlst.Add("wait");
            retlst.Add("modal");
            // The returned tag list ends in a modal pause whose unlock waits on the value
            // BV.SetWait gives for 2.5, then a restore and a wait.
            retlst.Add("waitunlock " + BV.SetWait(2.5f, true));
            retlst.Add("restore");
            retlst.Add("wait");
            return retlst;
        }

        /// <summary>
        /// 戦果の反映
        /// </summary>
        /// <returns></returns>
        public string TagResult(int exp, int gold, int sale, List<int> pay, List<int> vl)
        {
            var ret = new ResultCode();
            ret.battles.Add(battleDivision[0].unique);
            ret.battles.Add(battleDivision[1].unique);
            ret.battles.Add(fieldMap.geographData[gamedata.battleField].name);
            // view is -2 for a win and 2 otherwise. Note that damages lists the enemy's HP loss
            // first here, the reverse of TagEncountResult.
            if (gamedata.result[0] < 0)
            {
                ret.view = -2;
            }
            else
            {
                ret.view = 2;
            }
            ret.exp = exp;
            ret.gold = gold;
            ret.sale = sale;
            ret.valor = vl[0];
            // vl needs at least two entries: valor then loyalty.
            ret.loyalty = vl[1];

            ret.damages.Add(battleDivision[1].HPMAXALL - battleDivision[1].HPALL);
            ret.damages.Add(battleDivision[0].HPMAXALL - battleDivision[0].HPALL);
            ret.score.Add(score);
            // The second score is the total of every force.result entry minus this battle's score.
            ret.score.Add(force.result.Sum(a => a.score) - score);
            for (int i = 0; i < pay.Count; i++)
            {
                ret.reward.Add(pay[i]);
            }
            return ret.Encode();
        }

        private void SetRefreshDefens(List<int> display)
        {
            // The tags buffer is cleared even when no damage tags come back. The refresh sequence
            // is only added when there is something to show.
            var dat = TagDefensAll(false, display);
            tags.Clear();
            if (dat.Count > 0)
            {
                tags.AddRange(dat);
                SetRefreshTag();
            }
        }

        private void SetRefreshDefens(bool cin, List<int> display)
        {
            Debug.Log("//カットインフラグ付き");
            // Unlike the other overload, this one passes the cut-in flag through and does not add
            // the refresh sequence. The caller has to follow up.
            var dat = TagDefensAll(cin, display);
            tags.Clear();
            if (dat.Count > 0)
            {
                tags.AddRange(dat);
            }
        }


        private void SetRefreshAttack()
        {
            //　各ユニットの死亡確認を取る
            var dat = TagDefensAll(false, null);
            //攻撃の時もスタイル効果による攻撃表示
            tags.Clear();
            if (dat.Count > 0)
            {
                tags.AddRange(dat);
                SetRefreshTag();
            }
        }

        /// <summary>
        /// Appends the status refresh with force tags forced, and barrier and wall tags only on
        /// change, then the modal wait: a pause when BV.waitType is set, otherwise BV.waitTime.
        /// </summary>
        private void SetRefreshTag()
        {
            tags.Add("wait");
            SetTagDifference();
            SetTagForce(2, true);
            SetTagBarrier(2);
            SetTagWalls(2);
            tags.Add("wait");
            tags.Add("modal");
            if (BV.waitType)
            {
                tags.Add("waitunlock pause");
            }
            else
            {
                tags.Add("waitunlock " + BV.waitTime);
            }
            tags.Add("delete");
            // Tactics fields are reset only after the barrier and wall tags have read
            // tacticsBarrier and tacticsWall.
            battleDivision[0].battle.InitTacticsField();
            battleDivision[1].battle.InitTacticsField();
        }

        /// <summary>
        /// ラウンド表示
        /// </summary>
        public List<string> SetRoundUp()
        {
            var retlst = new List<string>();
            // The round counter is decremented before the tag is built, so a round of 5 is shown
            // and stored as 4.
            retlst.AddRange(TagRound(--gamedata.battleRound, null));
            return retlst;
        }

        /// <summary>
        /// 戦場エフェクト発動ステートメント作成.
        /// </summary>
        public void SetField(bool cin, List<int> display, int side)
        {
            var Fields = new List<string>();
            // When BV.viewCutin is off, cut-ins are dropped whatever the caller passed.
            if (!BV.viewCutin)
            {              //初回戦闘フラグon：カットインをなしに
                cin = false;
            }
            for (int i = 0; i < battleDivision.Count; i++)
            {
                // Every side runs at 100 unless it is the H101 target, which uses GetPowerH101
                // instead.
                int t = 100;
                var userd = battleDivision[i];
                if (GetTargetH101() == i)
                {
                    t = GetPowerH101();
                }
                Fields.AddRange(TagField(i, userd.battle.tacticsStatus[0], userd.battle.tacticsStatus[1], userd.battle.tacticsStatus[2], userd.battle.tacticsStatus[3], t, userd.battle.cure, cin, userd.battle.CalcK, display, side));
                // Tactics status is reset right after its values are put into the tag, so the next
                // call starts fresh.
                userd.battle.TacticsStatusInit();
            }
            tags.AddRange(Fields);
        }

        /// <summary>
        /// 戦場エフェクト発動ステートメント作成.
        /// </summary>
        /// <returns>戦場エフェクトタグ.</returns>
        public List<string> SetField()
        {
            var Fields = new List<string>();
            for (int i = 0; i < battleDivision.Count; i++)
            {
                int t = 100;
                var userd = battleDivision[i];
                Debug.Log("GetTargetH101()=" + GetTargetH101());
                if (GetTargetH101() == i)
                {
                    t = GetPowerH101();
                }
                // A cure value of 1 is zeroed before the tag is built. This variant returns its
                // tags without cut-ins, display or side, and leaves the tactics status as it was.
                if (userd.battle.cure == 1)
                {
                    userd.battle.cure = 0;
                }
                Fields.AddRange(TagField(i, userd.battle.tacticsStatus[0], userd.battle.tacticsStatus[1], userd.battle.tacticsStatus[2], userd.battle.tacticsStatus[3], t, userd.battle.cure, false, userd.battle.CalcK, null, -1));
            }
            return Fields;
        }
        /// <summary>
        /// 戦場エフェクト発動頻度ステートメント作成.
        /// </summary>
        /// <returns>戦場エフェクトタグ.</returns>
        public List<string> SetUpDate(bool cutin)
        {
            var retlst = new List<string>();
            for (int i = 0; i < battleDivision.Count; i++)
            {
                for (int j = 0; j < battleDivision[i].unit.Length; j++)
                {
                    // Emits one update tag per occupied slot with current and maximum HP, the four
                    // stats and active ailments.
                    if (battleDivision[i].CheckUnit(j))
                    {
                        var userd = battleDivision[i].unit[j];
                        retlst.AddRange(TagUpdate(i, j, userd.hp.now, userd.hp.max, userd.status.pow, userd.status.def, userd.status.spd, userd.status.wis, userd.skills.skills.GetAilment(), cutin, 0f));
                    }
                }
            }
            return retlst;
        }

        /// <summary>
        /// 戦地情報の消去タグ生成
        /// </summary>
        /// <returns></returns>
        public List<string> TagTacticsDelete()
        {
            // Fixed two-line sequence: remove the tactics display, then wait.
            var retlst = new List<string>();
            retlst.Add("tactics powered=0 delete");
            retlst.Add("wait");
            return retlst;
        }
    }
}
