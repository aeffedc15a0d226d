/*
 * Drives the battle field's numeric display for two sides. Side 0 is used when an incoming code's
 * powered flag is 0, and side 1 otherwise. It shows barrier, wall and force values, plus floating
 * plates and damage numbers. Each property setter stores its value and rewrites its Text label, so
 * a DOTween tween that drives a property through its getter and setter animates the label. Barrier
 * and wall updates tween straight from a start value to an end value. Force is split into blocks
 * of 100 and a 0–99 remainder: the block count sits in a label, the remainder in a gauge image,
 * and coroutines step the gauge through each block in turn. Start must run before plates or damage
 * numbers are shown, because it creates their lists and looks up BV.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleSystem
{
    public class FieldValueControl : MonoBehaviour
    {
        public List<UnityEngine.UI.Text> barrier;
        public List<UnityEngine.UI.Text> wall;
        /// <summary>
        /// Labels showing the count of full 100-point blocks per side; the gauge coroutines write
        /// these directly rather than through a property.
        /// </summary>
        public List<UnityEngine.UI.Text> force;
        /// <summary>
        /// Labels for the 0–99 remainder, written by the ForceP and ForceE setters.
        /// </summary>
        public List<UnityEngine.UI.Text> forceValue;
        /// <summary>
        /// Indexed directly by the code's powered value, so powered must be 0 or 1 here.
        /// </summary>
        public List<UnityEngine.UI.Text> forceSkill;
        /// <summary>
        /// Images whose fillAmount shows the remainder as a fraction, e.g. a remainder of 45 fills
        /// 0.45.
        /// </summary>
        public List<UnityEngine.UI.Image> gauge;
        public GameObject basePanel;
        public GameObject fontPrefab;
        public GameObject MainCamera;
        public BattleView BV;

        /// <summary>
        /// Every damage number spawned by ViewDamage; created in Start, and nothing here removes
        /// entries.
        /// </summary>
        List<GameObject> damages;

        /// <summary>
        /// Backing values for side 0 and side 1; the public properties read and write these.
        /// </summary>
        private List<int> _barrier = new List<int>() { 0, 0 };
        private List<int> _wall = new List<int>() { 0, 0 };
        /// <summary>
        /// Holds only the 0–99 remainder, because the Force setters reduce every value modulo 100.
        /// </summary>
        private List<int> _force = new List<int>() { 0, 0 };

        /// <summary>
        /// Spawned plates in creation order; nothing removes entries, so an index returned by
        /// ViewPlate keeps pointing at the same plate.
        /// </summary>
        List<GameObject> plates;
        public GameObject platePrefab;
        public GameObject guideBeacon;

        /// <summary>
        /// The getter reads only the stored int, so the label stays in step only when writes go
        /// through the setter.
        /// </summary>
        public int BarrierP
        {
            get{return _barrier[0];}
            set{_barrier[0] = value;
                barrier[0].GetComponent<UnityEngine.UI.Text>().text = _barrier[0].ToString();}
        }
        public int BarrierE
        {
            get { return _barrier[1]; }
            set
            {
                _barrier[1] = value;
                barrier[1].GetComponent<UnityEngine.UI.Text>().text = _barrier[1].ToString();
            }
        }
        public int WallP
        {
            get { return _wall[0]; }
            set
            {
                _wall[0] = value;
                wall[0].GetComponent<UnityEngine.UI.Text>().text = _wall[0].ToString();
            }
        }
        public int WallE
        {
            get { return _wall[1]; }
            set
            {
                _wall[1] = value;
                wall[1].GetComponent<UnityEngine.UI.Text>().text = _wall[1].ToString();
            }
        }
        /// <summary>
        /// Stores value % 100, so a tween toward 100 ends by writing 0; for instance 250 is stored
        /// and shown as 50.
        /// </summary>
        public int ForceP
        {
            get { return _force[0]; }
            set
            {
                _force[0] = value % 100;
                forceValue[0].GetComponent<UnityEngine.UI.Text>().text = _force[0].ToString();
            }
        }
        public int ForceE
        {
            get { return _force[1]; }
            set
            {
                _force[1] = value % 100;
                forceValue[1].GetComponent<UnityEngine.UI.Text>().text = _force[1].ToString();
            }
        }

        void Start()
        {

            damages = new List<GameObject>();

            // Replaces any BV assigned in the Inspector with the BattleView on the object named
            // CanvasUi.
            BV = GameObject.Find("CanvasUi").GetComponent<BattleView>();

            plates = new List<GameObject>();
        }



        /// <summary>
        /// Builds a plate while inactive, configures it, then activates and plays it. The returned
        /// number is the list count before adding, i.e. the plate's index, which is also passed to
        /// Play and later to DelPlate.
        /// </summary>
        public int ViewPlate(string plate, Camera cam, GameObject obj, int viewMode, int side)
        {

            GameObject _obj = Instantiate(platePrefab) as GameObject;
            _obj.gameObject.SetActive(false);
            PlateView _plate = _obj.GetComponent<PlateView>();
            _plate.Init(cam, obj, guideBeacon.transform, Vector2.zero);
            _plate.name = string.Format("type:{0}", viewMode);
            _plate.SetPlate(plate);
            _obj.gameObject.SetActive(true);

            var i = plates.Count;
            _plate.Play(BV.SetMove(2.5f, true), side, -1, i, viewMode);
            plates.Add(_obj);

            return i;
        }
        /// <summary>
        /// i must be an index returned by ViewPlate; the same index is handed to the plate's
        /// Delete, and the list entry is left in place.
        /// </summary>
        public void DelPlate(int i)
        {
            if (plates != null)
            {
                plates[i].GetComponent<PlateView>().Delete(i);
            }
        }

        /// <summary>
        /// バリアの受け渡し
        /// </summary>
        public void Set(BarrierValueCode _b)
        {
            // value[0] is shown at once and value[1] is the tween target, so a code of {10, 40}
            // makes the label jump to 10 and then count up to 40 with an OutExpo ease; powered 0
            // updates the player side, any other value the enemy side.
            if (_b.powered == 0)
            {
                BarrierP = _b.value[0];
                DOTween.To(
                    () => BarrierP,
                    n => BarrierP = n,
                    _b.value[1],
                    BV.SetMove(2.0f)).SetEase(Ease.OutExpo);
            }
            else
            {
                BarrierE = _b.value[0];
                DOTween.To(
                    () => BarrierE,
                    n => BarrierE = n,
                    _b.value[1],
                    BV.SetMove(2.0f)).SetEase(Ease.OutExpo);
            }
        }

        /// <summary>
        /// ウォールの受け渡し
        /// </summary>
        public void Set(WallsValueCode _b)
        {
            // Same flow as the barrier overload: jump to value[0], then tween to value[1] on the
            // side picked by powered.
            if (_b.powered == 0)
            {
                WallP = _b.value[0];
                DOTween.To(
                    () => WallP,
                    n => WallP = n,
                    _b.value[1],
                    BV.SetMove(2.0f)).SetEase(Ease.OutExpo);
            }
            else
            {
                WallE = _b.value[0];
                DOTween.To(
                    () => WallE,
                    n => WallE = n,
                    _b.value[1],
                    BV.SetMove(2.0f)).SetEase(Ease.OutExpo);
            }
        }

        /// <summary>
        /// フォースの受け渡し
        /// </summary>
        public void Set(ForceValueCode _b)
        {
            // Here value[1] is the animation's end point and value[0] its start, so before and
            // after name the code's slots rather than the direction of play. Padding to three
            // digits puts the hundreds digit first for values 0 to 999.
            string before = string.Format("{0:000}", _b.value[1]); 
            string after = string.Format("{0:000}", _b.value[0]);

            

            //値の変化が無い場合は何もしない
            if (before == after)
            {
                return;
            }
            // For values 0 to 999 the first character equals value / 100, e.g. 045 gives 0 and 320
            // gives 3.
            string beforeBlock = before.Substring(0, 1);
            string afterBlock = after.Substring(0, 1);
            int beforePoint = _b.value[1] % 100;
            int afterPoint = _b.value[0] % 100;
            int beforeBlockall = _b.value[1] / 100;
            int afterBlockall = _b.value[0] / 100;
            int beforeValue = _b.value[1];
            int afterValue = _b.value[0];
            int _afterBlock = int.Parse(afterBlock);

            // Positive when the end value is larger, which selects the filling path below; the
            // sign is flipped before it is passed to the draining path.
            int addforce = _b.value[1] - _b.value[0];

            // Shows the start remainder before any animation begins.
            if (_b.powered == 0)
            {
                ForceP = _b.value[0];
            }
            else
            {
                ForceE = _b.value[0];
            }
            // A skill of 0 clears the label, a negative one is wrapped in a color tag, and a
            // positive one is shown in plain parentheses.
            string skill = _b.skill == 0 ? string.Empty : _b.skill < 0 ? "<color=#F8ABA6>(" + _b.skill + ")</color>" : "(" + _b.skill + ")";
            forceSkill[_b.powered].GetComponent<UnityEngine.UI.Text>().text = skill;

            // Each entry in l is one gauge target that the coroutine animates to, in order.
            List<int> l = new List<int>();
            // Filling example: start 150 and end 320 give l = {100, 100, 20}. The gauge starts at
            // 0.5 with label 1, each step to 100 rolls the label up, and it ends at label 3 with a
            // fill of 0.2.
            if (addforce > 0)
            {
                for (int i = 0, max = beforeBlockall - afterBlockall; i < max; i++)
                {
                    l.Add(100);
                }
                l.Add(beforePoint);
                
                Debug.Log("_b.value[0]=" + _b.value[0] + "    _b.value[1]=" + _b.value[1] + "    f1=" + beforePoint + "    f2=" + afterPoint + "    f1100=" + beforeBlockall + "    f2100=" + afterBlockall);
                Debug.Log("前0 fillAmount = " + gauge[_b.powered].GetComponent<UnityEngine.UI.Image>().fillAmount);
                // Only result[1] values 0 and 1 are handled: 0 animates from the start value,
                // while 1 jumps straight to the end block count and remainder with no coroutine;
                // any other value leaves only the remainder and skill set above.
                if (GameDatas.Instance.userData.gameData.result[1] == 0)
                {
                    gauge[_b.powered].GetComponent<UnityEngine.UI.Image>().fillAmount = (afterPoint/100f);
                    force[_b.powered].text = afterBlock;
                    StartCoroutine(AddDrawGauge(_b.powered, _afterBlock, l, addforce));
                }
                else if(GameDatas.Instance.userData.gameData.result[1] == 1)
                {
                    gauge[_b.powered].GetComponent<UnityEngine.UI.Image>().fillAmount = (beforePoint/100f);
                    force[_b.powered].text = beforeBlockall.ToString();
                    if (_b.powered == 0)
                    {
                        ForceP = beforePoint;
                    }
                    else
                    {
                        ForceE = beforePoint;
                    }
                }
            }
            else
            {
                // Draining example: start 250 and end 80 give l = {0, 0, 80}. The gauge starts at
                // 0.5 with label 2, each drop to 0 lowers the label and refills the bar, and it
                // ends at label 0 with a fill of 0.8.
                for (int i = 0, max = afterBlockall - beforeBlockall; i < max; i++)
                {
                    l.Add(0);
                }
                if(beforePoint > 0)
                    l.Add(beforePoint);

                // A start remainder of 0 is drawn as a full gauge, so 200 reads as label 2 with a
                // full bar until SubDrawGauge lowers the label to 1 before draining.
                gauge[_b.powered].GetComponent<UnityEngine.UI.Image>().fillAmount = afterPoint == 0 ? 1.0f : (afterPoint / 100f);
                force[_b.powered].text = afterBlock;
                StartCoroutine(SubDrawGauge(_b.powered, _afterBlock, l, -addforce, beforePoint));
            }
        }

        /// <summary>
        /// ゲージの加算用
        /// </summary>
        IEnumerator AddDrawGauge(int d, int p, List<int> co , int v)
        {
            // Walks the targets in co in order. p is the block count on display and is captured by
            // the completion callback, so the increments CheckGauge1 makes carry over to later
            // steps. Only the fill tween is awaited, then GetWait's pause runs before the next
            // step.
            foreach (var x in co.Select((Value, Index) => new { Value, Index }))
            {
                // Each step's duration is the total change over 100, capped at 1 and passed
                // through BV.SetMove; a change of 30 gives 0.3, a change of 170 gives 1.
                var wt = (v / 100.0f) > 1.0 ? 1f : (v / 100f);
                if (d == 0)
                {
                    DOTween.To(
                        () => ForceP,
                        n => ForceP = n,
                        x.Value,
                        BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                }
                else
                {
                    DOTween.To(
                        () => ForceE,
                        n => ForceE = n,
                        x.Value,
                        BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                }
                yield return gauge[d]
                    .GetComponent<UnityEngine.UI.Image>()
                    .DOFillAmount((x.Value/100f),BV.SetMove(wt))
                    .SetEase(Ease.OutExpo)
                    .OnComplete(() => CheckGauge1(d,ref p, x.Value))
                    .WaitForCompletion();
                yield return new WaitForSeconds(GetWait());
            }
            yield break;
        }

        /// <summary>
        /// フォースのゲージを減算する
        /// </summary>
        IEnumerator SubDrawGauge(int d, int p, List<int> co ,int v , int f1)
        {
            // An empty list happens when start and end share a block count and the end remainder
            // is 0, e.g. start 130 and end 100; the gauge then drains to f1, and the final
            // callback changes nothing.
            if(co.Count == 0)
            {
                var wt = (v / 100.0f) > 1.0 ? 1f : (v / 100f);
                if (d == 0)
                {
                    DOTween.To(
                        () => ForceP,
                        n => ForceP = n,
                        f1,
                        BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                }
                else
                {
                    DOTween.To(
                        () => ForceE,
                        n => ForceE = n,
                        f1,
                        BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                }
                yield return gauge[d]
                    .GetComponent<UnityEngine.UI.Image>()
                    .DOFillAmount((f1 / 100f), BV.SetMove(wt))
                    .SetEase(Ease.OutExpo)
                    .OnComplete(() => CheckGauge2(d, ref p,  f1, true))
                    .WaitForCompletion();
                yield return new WaitForSeconds(GetWait());
            }
            else
            {
                // When the end remainder is 0, the start was drawn as a full bar, so the label
                // drops one block first; e.g. start 200 and end 100 shows label 2, then 1, before
                // the bar drains to empty.
                if (f1 == 0 && p > 0)
                {
                    p = p - 1;
                    force[d].text = p.ToString();
                }
                // Every step except the last that lands on 0 makes CheckGauge2 lower the label and
                // refill the bar to 99, so the next step drains a full bar; the last step is
                // flagged so it stops at its target.
                foreach (var x in co.Select((Value, Index) => new { Value, Index }))
                {
                    Debug.Log("p="+p+" co["+x.Index+"]=" + co[x.Index]);
                    Debug.Log("ForceP="+ ForceP+ " ForceE=" + ForceE);

                    var wt = (v / 100.0f) > 1.0 ? 1f : (v / 100f);
                    Debug.Log("v="+v+" wt="+wt);

                    if (d == 0)
                    {
                        DOTween.To(
                            () => ForceP,
                            n => ForceP = n,
                            co[x.Index],
                            BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                    }
                    else
                    {
                        DOTween.To(
                            () => ForceE,
                            n => ForceE = n,
                            co[x.Index],
                            BV.SetMove(wt > 1.0f ? 1.0f : wt)).SetEase(Ease.OutExpo);
                    }
                    yield return gauge[d]
                        .GetComponent<UnityEngine.UI.Image>()
                        .DOFillAmount((co[x.Index] / 100f), BV.SetMove(wt))
                        .SetEase(Ease.OutExpo)
                        .OnComplete(() => CheckGauge2(d, ref p, co[x.Index] ,x.Index == co.Count - 1 ? true : false))
                        .WaitForCompletion();
                    yield return new WaitForSeconds(GetWait());
                }
            }
            yield break;
        }
        /// <summary>
        /// ゲージ加算の際にゲージが100まで進んだら、forceを加算する
        /// </summary>
        void CheckGauge1(int d,ref int p,int co)
        {
            // Only a step that reached 100 counts as a completed block: p rises by one, and the
            // gauge and remainder reset to 0 for the next block.
            if (co == 100)
            {
                p = p + 1;
                force[d].text = p.ToString();
                gauge[d].GetComponent<UnityEngine.UI.Image>().fillAmount = 0.0f;
                if (d == 0)
                {
                    ForceP = 0;
                }
                else
                {
                    ForceE = 0;
                }
            }
        }

        void CheckGauge2(int d, ref int p, int co ,bool endflg)
        { 
            Debug.Log("後2 d=" + d + "    co=" + co + "    fillAmount = " + gauge[d].GetComponent<UnityEngine.UI.Image>().fillAmount);
            // Skipped on the final step and when p is already 0, so the label never goes below 0
            // and the last target is left as reached.
            if (!endflg && co == 0 && p > 0 )
            {
                    p = p - 1;
                    force[d].text = p.ToString();
                    gauge[d].GetComponent<UnityEngine.UI.Image>().fillAmount = 1.0f;
                    if (d == 0)
                    {
                        ForceP = 99;
                    }
                    else
                    {
                        ForceE = 99;
                    }
            }
        }

        /// <summary>
        /// Spawns a damage number under basePanel. It is configured while inactive and placed at x
        /// 90 for side 0 or x -90 otherwise, at the same height. It is then played and recorded in
        /// damages for DelDamage.
        /// </summary>
        public void ViewDamage(int value, string font, int d)
        {
            Debug.Log("<color=red><b>バリアダメージ["+d+"]："+value+"</b></color>");
            GameObject obj = Instantiate(fontPrefab) as GameObject;
            obj.gameObject.SetActive(false);
            obj.transform.SetParent(basePanel.transform);
            obj.GetComponent<DamageView>().name = string.Format("FieldDamageView:" + value);
            obj.GetComponent<DamageView>().SetFont(font);
            obj.GetComponent<DamageView>().SetDamage((int)value);
            obj.GetComponent<RectTransform>().anchoredPosition = (d == 0) ? new Vector2(90, -277) : new Vector2(-90, -277);
            
            obj.gameObject.SetActive(true);
            obj.GetComponent<DamageView>().Play(BV.SetMove(2.5f), false, 1, d);

            damages.Add(obj);
        }

        public void DelDamage()
        {
            // Calls Delete on each non-null entry; the list keeps every entry, so a later call
            // reaches the same objects again.
            for (int i = 0; i < damages.Count; i++)
            {
                if (damages[i] != null)
                {
                    damages[i].GetComponent<DamageView>().Delete();
                }
            }
        }

        /// <summary>
        /// Pause between gauge steps, taken from BV.SetWait with a base of 1 and logged before
        /// returning.
        /// </summary>
        float GetWait()
        {
            var f = BV.SetWait(1f, true);
            Debug.Log("最終待機時間：" + f);
            return f;
        }



        // Update is called once per frame
        void Update()
        {

        }
    }

}
