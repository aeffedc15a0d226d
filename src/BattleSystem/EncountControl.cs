/*
 * Runs a battle encounter panel made of UI Images assigned in the inspector. ShowEncount empties
 * the four player and four enemy gauges, shows the panel and loads its sprites from Resources
 * under CoreSystem.TextResource.mode. ViewStatus then animates the gauges and ViewResult swaps in
 * a result sprite. DelUnits and ViewDamage act on units and damage numbers, and HideEncount hides
 * the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace BattleSystem
{
    public class EncountControl : MonoBehaviour
    {
        public GameObject window;
        public List<GameObject> flags;
        public List<GameObject> views;
        public List<GameObject> units;
        public GameObject textImage;
        public GameObject fontPrefab;
        public GameObject result;

        public List<GameObject> player;
        public List<GameObject> enemy;

        private float _R;
        private float _G;
        private float _B;

        public float R{
            get {return _R;}
            set {_R=value;}
        }
        public float G{
            get {return _G;}
            set {_G=value;}
        }
        public float B{
            get {return _B;}
            set {_B=value;}
        }

        public void ShowEncount(string[] f)
        {
            // status初期化
            for(int i = 0;i < 4; i++){
                // The gauges are reset here so that ViewStatus always animates up from zero.
                player[i].GetComponent<Image>().fillAmount = 0f;
                enemy[i].GetComponent<Image>().fillAmount = 0f;
            }

            gameObject.SetActive(true);

            for (int i = 0; i < 2; i++){
                // f[0] sets flags[0] and f[1] sets flags[1]; each is a sprite name under
                // mode/battles/.
                flags[i].GetComponent<Image>().sprite =  Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/" + f[i]);
            }
            window.GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/encount");
            textImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/encountText");
        }

        public void ViewStatus(List<int> pl, List<int> en){
            for(int i = 0; i < 4; i++){
                // Values are scaled against 999 over one second, so 999 fills a gauge and 500
                // fills it about halfway; the float divisor prevents integer division.
                player[i].GetComponent<Image>().DOFillAmount(pl[i]/999f, 1f);
                enemy[i].GetComponent<Image>().DOFillAmount(en[i]/999f, 1f);
            }
        }

        public void HideEncount()
        {
            gameObject.SetActive(false);
        }

        public void DelUnits(List<int> del)
        {
            for (int i = 0; i < del.Count; i++){
                // Ids above 9 are shifted down by 4, so 10 addresses units[6] while 3 stays
                // units[3].
                int n = del[i] > 9 ? del[i] - 4 : del[i];
                units[n].GetComponent<UnitControl>().Death(null);
            }
        }

        public void ViewResult(int r)
        {
            string tex;
            switch(r){
                // -1 and -2 pick two different winning sprites and 1 picks annihilation; any other
                // value, including 0, gets defeat.
                case -1:
                    tex = "battles/enc_victory";
                    break;
                // 決着
                case -2:
                    tex = "battles/enc_win";
                    break;
                // 全滅
                case 1:
                    tex = "battles/enc_annihilation";
                    break;
                default:
                    tex = "battles/enc_defeat";
                    break;
            }
            result.GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/" + tex);
        }

        public void ViewDamage(int value, string font, Camera cam, GameObject obj, int divi)
        {
            Debug.Log("ダメージ数値表示:" + value + " font=" + font);
            GameObject dpref = Instantiate(fontPrefab);
            // The object stays inactive while it is set up and is activated just before Play.
            dpref.gameObject.SetActive(false);
            DamageView df = dpref.GetComponent<DamageView>();

            df.Init(cam, obj, views[divi].transform, new Vector2(0, 10));
            df.name = string.Format("{2}.Encount{0} [{1}]", font, value, divi);
            df.SetFont(font);
            df.SetDamage(value);

            dpref.gameObject.SetActive(true);
            df.Play(2.5f,true,0,divi);
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
