/*
 * Rolls post-battle item and key drops and records them in the shared user item list, where each
 * entry's max count of -1 marks an item that cannot yet be obtained. IDs are built from a type
 * number and a rarity with one format string, then looked up in the item list reached through
 * GameDatas.Instance. GetDrop turns the enemy division's top unit level and cost, plus the trehan
 * value, into a roll that picks a rarity. It falls back to a reward box when the item is at its
 * limit, and unlocks a rarity tier through OpenRankItems when a type-11 item or a first box is
 * gained.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DataSet {
    public class ItemDrop {
        /// <summary>
        /// Type and rarity are each zero-padded to two digits, so type 3 with rarity 7 gives
        /// E03-07.
        /// </summary>
        string baseStr = "E{0:00}-{1:00}";

        //--------------------------
        public ItemDrop(){
        }

        //--------------------------
        List<ItemDataSet> itemdata {
            // Read on every access, so changes to entries found through it go straight into the
            // shared user data.
            get{ 
                return GameDatas.Instance.userData.itemDatas;
            }
        }

        //--------------------------
        GameData gamedata {
            get{ 
                return GameDatas.Instance.userData.gameData;
            }
        }

        //--------------------------
        public string MakeItemID( int typeNo, int rareCnt) {
			// Types below 11 use the rarity directly; type 11 and above map it through the DROP11
			// table, so the rarity must be a valid index there.
			if (typeNo < 11) {
                return string.Format(baseStr,typeNo, rareCnt);
            } else {
                return string.Format(baseStr,typeNo, HDDataSetDef.DROP11[rareCnt] );
			}
		}

        //--------------------------
        public string MakeIngotID( int rareCnt) {
            // Rarities above 14 are capped, so 20 gives E11-14.
            if( rareCnt > 14){
                rareCnt = 14;
            }
            return string.Format(baseStr,11, rareCnt );
        }

        //--------------------------
        public string SearchItem( int rareCnt) {
            string wkid;
            List<string> wkList = new List<string>();

            // Tries types 0 to 10 at the given rarity and keeps only the IDs present in the item
            // list.
            for(int i=0; i < 11; i++){
                wkid = MakeItemID(i, rareCnt);

                ItemDataSet wkdataset = itemdata.Find(a => a.id == wkid);
                if(wkdataset != null){
                    wkList.Add(wkid);
                }
            }
            if(wkList.Count > 0){
                // Integer Random.Range excludes its upper bound, so each found ID has an equal
                // chance.
                wkid = wkList[ Random.Range(0,  wkList.Count) ];
            }else{
                wkid = HDDataSetDef.NULL;
            }
            return wkid;
        }
        
 

        //--------------------------
        public List<string> GetKeyDrop() {
            int keycnt = 0;
            List<string> wkList = new List<string>();

            // A flag value of 1 suppresses key drops and returns an empty list.
            if( GameDatas.Instance.userData.Flags[142] == 1 ){
                Debug.Log("一時的に鍵をドロップしない処理[" + GameDatas.Instance.userData.Flags[142] + "]");
                return wkList;
            }

            
            Debug.Log("＃＃＃ 運命の鍵ドロップ計算 ＃＃＃");


            // The rate is out of 10000 because the roll below lies in 0 to 9999; a rate of 250
            // drops a key 2.5% of the time.
            int droprate = HDDataSetDef._KEY_DROP_BASE + (gamedata.difficulty * HDDataSetDef._KEY_DROP_DIFF1) + (gamedata.difficulty2 * HDDataSetDef._KEY_DROP_DIFF2);
            int rand = Random.Range(0,10000);
            Debug.Log("ドロップレート：" + droprate + " > ランダム値：" + rand);

            
            if( droprate > rand ){
                keycnt++;

                string dropitemid = "E12-09";
                // Only a roll of 0 out of 0 to 9 upgrades the key to E12-10, a 1 in 10 chance.
                rand = Random.Range(0,10);
                Debug.Log("昇格抽選ランダム値：" + rand);

                if( rand == 0){
                    Debug.Log("魂の宝冠 へ昇格");
                    dropitemid = "E12-10";
                }

                //一つドロップ
                ItemDataSet wkitems = itemdata.Find(a => a.id == dropitemid);
                Debug.Log("個数確認：" + wkitems.max);

                // A negative count is raised to 0 before adding, so a first key makes the count 1.
                if( wkitems.max < 0){
                    wkitems.max = 0;
                }
                wkitems.max += keycnt;

                //ドロップ個数分回す
                for(int i = 0; i < keycnt; i++){
                    wkList.Add(dropitemid);
                }

            }

            return wkList;
        } 

        //--------------------------
        public string GetDrop( DivisionData div , DivisionData enemydiv ) {
            List<int> wklevel = new List<int>();
            List<int> wkcost = new List<int>();

            int trehan = 0;
            int fcnt = 0;
            // Only slots that pass CheckUnit add a level and cost, and at least one must pass,
            // because Max throws on an empty list.
            for(int u=0; u < enemydiv.divs.Length; u++){
                if(enemydiv.CheckUnit(u)){
                    wklevel.Add(enemydiv.unit[u].level);
                    wkcost.Add(enemydiv.unit[u].cost);
                    fcnt++;
                }
            }
            trehan = div.battle.CalcR003;
            Debug.Log("トレハン=" + div.battle.CalcR003);

            // （敵軍最大レベル＋トレハン）×（敵軍最大コスト＋ユニット数×2）
            int droprate = ( wklevel.Max() + trehan ) * ( wkcost.Max() + (fcnt * 2) );
            // ブーストアイテムを適用したゲーム内ステータス（研究の功績、研究の信頼）を上乗せ
            droprate += GameDatas.Instance.userData.Flags[130];
            Debug.Log("レート=" + droprate);

            //トレハンによる確定レアまで最小値を変更するレート
            int min = (droprate / 2 ) ;

            // The roll's floor rises with the rate: with max level 20, trehan 5, max cost 10 and 3
            // units, the rate is 25 × 16 = 400 plus Flags[130], so a zero flag gives a roll from
            // 200 to 399.
            int rand = Random.Range(min,droprate);
            Debug.Log("確定トレハンレート＝" + rand);




            //ドロップ抽選
            int rnd = Random.Range(0,HDDataSetDef.ITEMDROPCOUNT);
            string drop = HDDataSetDef.NULL;
            int i;
            // Picks the first rarity i from 1 whose DROPRATE threshold exceeds the roll; entry 0
            // is never compared.
            for(i=1 ; i < HDDataSetDef.DROPRATE.Count; i++){
                if( rand < HDDataSetDef.DROPRATE[i] ){
                    drop = MakeItemID(rnd , i );
                    break;
                }
            }


            // When no threshold exceeds the roll, i equals DROPRATE.Count and the item uses that
            // one-past-the-end rarity.
            if( i >= HDDataSetDef.DROPRATE.Count){
                drop = MakeItemID(rnd , i );
            }


            // An ID not found in the item list is returned as it is, with no counts changed.
            ItemDataSet dropitem = itemdata.Find(a => a.id == drop);
            if(dropitem != null ){
                if( dropitem.max >= dropitem.limit ){
                    //報酬箱
                    drop = MakeItemID(11, i );
                    // An item already at its limit becomes the type-11 box for the same rarity
                    // index; if that box is missing or also full, nothing drops.
                    ItemDataSet boxitem = itemdata.Find(a => a.id == drop);
                    if( boxitem != null && boxitem.max < boxitem.limit){
                        // A box gained for the first time goes from -1 straight to 1 and unlocks
                        // the items of its rarity.
                        if(boxitem.max == -1){
                            boxitem.max = 1;
                            OpenRankItems(boxitem.rare);
                        }else{
                            boxitem.max += 1;
                        }
                    }else{
                        drop = HDDataSetDef.NULL;
                    }
                }else{
                    // Type-11 items unlock their rarity tier before their own count is updated.
                    if( dropitem.equipType.id == 11 ){
                        OpenRankItems(dropitem.rare);
                    }
                    //取得状態なら＋1
                    dropitem.max = dropitem.max == -1 ? 1 : dropitem.max + 1 ;
                }

            }


            return drop;
        }

        // 指定レアリティのドロップ対象を取得不可能から取得可能にする
        public static void OpenRankItems( int r ){
            // Type-13 items are excluded, and only entries still at -1 change, so repeated calls
            // leave items already gained alone.
            List<ItemDataSet> wklist = GameDatas.Instance.userData.itemDatas.FindAll( a => a.rare == r && a.max == -1 && !( a.equipType.id == 13 ));

            foreach( var i in wklist){
                Debug.Log("解放アイテム[R=" + r + "]：" + i.name );
                i.max = 0;
            }
         }
    }
}
