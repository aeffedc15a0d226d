/*
 * Shows one row of a battle result list. Init resets the row's number, counters, HP gauge and six
 * enemy and six player icon slots to blank. The ShowList coroutine then waits until the
 * FinalResultControl on the "FinalResult" object sets isStart, and waits longer for rows further
 * down the list. It fills in the icons with a spin and tweens the HP, veteran and damage counters.
 * When the damage tween ends, ResultTest shows the result text and sets this row's flag in isEnd.
 * Init must run before ShowList or the properties, because it caches finalResult and the gauge
 * components they use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

namespace BattleSystem
{
    public class UnitListControl : MonoBehaviour
    {
        public List<GameObject> enemysUnitIcon;
        public List<GameObject> playerUnitIcon;
        public GameObject gauges;
        public GameObject number;
        public GameObject veteran;
        public GameObject damage;
        public GameObject results;
        public Material grayscale;

        private GameObject finalResult;
        private UnityEngine.UI.Text gaugeText;
        private UnityEngine.UI.Image gaugeImage;
        private int _HP;
        private int _V;
        private int _D;

        /// <summary>
        /// The setter writes through gaugeText, so it depends on Init having cached that component.
        /// DOTween calls it every frame, so the text shows the in-between values.
        /// </summary>
        public int HPG
        {
            get
            {
                return _HP;
            }
            set
            {
                _HP = value;
                gaugeText.GetComponent<UnityEngine.UI.Text>().text = _HP.ToString();
            }
        }
        /// <summary>
        /// Stores the veteran count and mirrors it into the veteran text. DM2 does the same for
        /// damage.
        /// </summary>
        public int DM1
        {
            get
            {
                return _V;
            }
            set
            {
                _V = value;
                veteran.GetComponent<UnityEngine.UI.Text>().text = _V.ToString();
            }
        }
        public int DM2
        {
            get
            {
                return _D;
            }
            set
            {
                _D = value;
                damage.GetComponent<UnityEngine.UI.Text>().text = _D.ToString();
            }
        }

        public void Init()
        {
            finalResult = GameObject.Find("FinalResult");
            gaugeText = gauges.transform.Find("HP").GetComponent<UnityEngine.UI.Text>();
            gaugeImage = gauges.transform.Find("gaug_hp").GetComponent<UnityEngine.UI.Image>();
            
            number.GetComponent<UnityEngine.UI.Text>().text = "00";
            veteran.GetComponent<UnityEngine.UI.Text>().text = "0";
            damage.GetComponent<UnityEngine.UI.Text>().text = "0";
            results.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            gaugeText.text = "0";
            gaugeImage.fillAmount = 0;
            
            // Both icon lists must have at least six entries, or indexing throws. Scale is reset
            // because ShowList mirrors the enemy icons.
            for (int i = 0; i < 6; i++)
            {
                enemysUnitIcon[i].transform.localScale = Vector3.one;
                enemysUnitIcon[i].GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/icblank");
                playerUnitIcon[i].GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/icblank");
            }
        }

        public IEnumerator ShowList(ResultDivisionListCode div, int num)
        {
            while (!finalResult.GetComponent<FinalResultControl>().isStart)
            {
                yield return null;
            }

            // Rows appear one after another: row num waits 0.25 × num seconds, so row 3 appears
            // 0.75 s after isStart.
            yield return new WaitForSeconds(0.25f * num);
            number.GetComponent<UnityEngine.UI.Text>().text = String.Format("{0:00}", div.number);
            for (int i = 0; i < 6; i++)
            {
                // A missing or empty entry leaves the slot on the blank sprite. A '*' anywhere in
                // the path picks the grayscale material, and trailing '*' characters are removed
                // before loading the sprite.
                if (div.enemysIcon.Count > i && div.enemysIcon[i] != string.Empty)
                {
                    // An x scale of -1 mirrors enemy icons horizontally.
                    enemysUnitIcon[i].transform.localScale = new Vector3(-1, 1, 1);
                    enemysUnitIcon[i].GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(div.enemysIcon[i].TrimEnd('*'));
                    if (div.enemysIcon[i].LastIndexOf('*') != -1)
                    {
                        enemysUnitIcon[i].GetComponent<UnityEngine.UI.Image>().material = grayscale;
                    }
                    else
                    {
                        enemysUnitIcon[i].GetComponent<UnityEngine.UI.Image>().material = null;
                    }
                    // Adds a relative 1080° turn about x over 0.5 s, which is three flips. The
                    // coroutine does not wait for it, so the next icon starts after 0.05 s.
                    enemysUnitIcon[i].transform.DORotate(new Vector3(360 * 3, 0, 0), 0.5f).SetRelative();
                    yield return new WaitForSeconds(0.05f);
                }

                if (div.playerIcon.Count > i && div.playerIcon[i] != string.Empty)
                {
                    playerUnitIcon[i].GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(div.playerIcon[i].TrimEnd('*'));
                    if (div.playerIcon[i].LastIndexOf('*') != -1)
                    {
                        playerUnitIcon[i].GetComponent<UnityEngine.UI.Image>().material = grayscale;
                    }
                    else
                    {
                        playerUnitIcon[i].GetComponent<UnityEngine.UI.Image>().material = null;
                    }
                    playerUnitIcon[i].transform.DORotate(new Vector3(360 * 3, 0, 0), 0.5f).SetRelative();
                    yield return new WaitForSeconds(0.05f);
                }
            }

            yield return new WaitForSeconds(0.5f);

            // These four tweens run together over one second. The float cast keeps the fill ratio
            // fractional: hp 30 of 120 gives 0.25 instead of 0.
            DOTween.To(() => HPG, n => { HPG = n; }, div.hp[0], 1).SetEase(Ease.OutExpo);
            gaugeImage.DOFillAmount((float)div.hp[0] / div.hp[1], 1).SetEase(Ease.OutExpo);
            DOTween.To(() => DM1, n => { DM1 = n; }, div.veteran, 1).SetEase(Ease.OutExpo);
            // Only the damage tween's completion calls ResultTest, passing num as this row's
            // index.
            DOTween.To(() => DM2, n => { DM2 = n; }, div.damage, 1).SetEase(Ease.OutExpo).OnComplete(() => { ResultTest(div.resultText, num); });
        }

        /// <summary>
        /// v is a key in the "scene_battle" text table. i must be a valid index into isEnd.
        /// </summary>
        private void ResultTest(string v, int i)
        {
            results.GetComponent<UnityEngine.UI.Text>().text = CoreSystem.TextResource.Get("scene_battle", v, false);
            results.GetComponent<RectTransform>().DOShakeAnchorPos(0.5f, 1, 10, 90);
            finalResult.GetComponent<FinalResultControl>().isEnd[i] = true;
        }

        /// <summary>
        /// Finishes on its first step without doing anything.
        /// </summary>
        public IEnumerator HideList()
        {
            yield break;
        }

        void Update()
        {
        }
    }
}
