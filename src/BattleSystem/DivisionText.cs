/*
 * Shows the names of the two battling divisions and labels for their active tactics, and keeps
 * gamepad or keyboard navigation from the config button pointing at a visible control. Start loads
 * the tactics definitions, so SetDivisionTacticsName depends on Start having run first. Setting or
 * removing a tactic both end in SetNavigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DataSet;

namespace BattleSystem {
    public class DivisionText : MonoBehaviour{
        public Text pdiviNameText;
        public Text ediviNameText;

        public Text pdiviTacticsText;
        public Text ediviTacticsText;

        public BattleCalc bc;

        public GameObject tacticsPlayer;
        public GameObject tacticsEnemys;

        public GameObject config;
        public Button winSkip;
        public Button enemySkill;
        public Button divData;

        public List<GameObject> plate;

        private List<TacticsDataSet> tacticsData;
        private TacticsDataSet tds;

        private void Start(){
            tacticsData = BinaryLoad.ReadDataSet<TacticsDataSet>();
        }

        public void SetDivisionName(RegistCode reg){
            pdiviNameText.text = reg.name.pDivi;
            ediviNameText.text = reg.name.eDivi;
            Debug.Log("P=" + pdiviNameText.text);
            Debug.Log("E=" + ediviNameText.text);
        }

        public void TacticsEnemyButtonActive(bool sw){
            tacticsEnemys.SetActive(sw);
        }

        public void SetDivisionTacticsName(TacticsCode tac){
            // Gets the display name by matching the tactic's id against the loaded definitions.
            tds = tacticsData.Find(a => a.id == tac.id);
            // A powered value of 0 means the player's side, and any other value means the enemy's.
            // For example, powered 1 at level 3 shows "Lv.3 " plus the name on the enemy label.
            if(tac.powered == 0){
                pdiviTacticsText.text = "Lv." + tac.level + " " + tds.name;
                plate[0].SetActive(true);
            }else{
                ediviTacticsText.text = "Lv." + tac.level + " " + tds.name;
                plate[1].SetActive(true);
            }
            SetNavigation();
        }

        /// <summary>
        /// A d of 0 hides the player's tactic and resets the first battle division's tactics. Any
        /// other value only hides the enemy tactics object.
        /// </summary>
        public void DelDivisionTacticsName(int d){
            if(d == 0){
                tacticsPlayer.SetActive(false);
                bc.battleDivision[0].tactics.Init();
            }else{
                tacticsEnemys.SetActive(false);
            }
            SetNavigation();
            CoreModalControl.Instance.SetSelect(config);
        }

        public void SetNavigation(){
            if(tacticsPlayer.activeSelf){
				// Navigation is a struct, so it has to be copied, edited and assigned back.
				Navigation temp = config.GetComponent<Button>().navigation;
                temp.selectOnRight = tacticsPlayer.GetComponent<Button>();
                config.GetComponent<Button>().navigation = temp;
            }
            else{
				Navigation temp = config.GetComponent<Button>().navigation;
                temp.selectOnRight = enemySkill.GetComponent<Button>();
                config.GetComponent<Button>().navigation = temp;
            }
        }
        
        public void Hide(){
            this.gameObject.SetActive(false);
        }

        public void Show(){
            this.gameObject.SetActive(true);
        }
    }
}
