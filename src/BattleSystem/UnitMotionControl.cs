/*
 * Drives the look of one battle unit's sprite: idle bobbing, shaking when hit, dodging, parrying,
 * a heal pulse, death and revival, plus a particle and a looping colour tint for each status code.
 * Start stores the starting position, scale, sorting order and material, and finds the BattleView
 * whose SetMove, miniWait, waitTime and particle values set motion lengths and whether particles
 * appear. The hit, dodge and parry motions set isShake, and the PlayAilment and StopAilment
 * coroutines wait until EndColor or a skipped motion clears it. HeelMotion, Death and Revive set
 * isMove and yield every frame until their tween sequence clears it. A status code is used as the
 * index into ailment, isAilment, particle and ailmentPrefab.
 */
using CoreSystem;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem
{
   
    /// <summary>
    /// Needs a SpriteRenderer on the same GameObject and a parent with a UnitControl, because
    /// several methods read its divi and unit values.
    /// </summary>
    public class UnitMotionControl : MonoBehaviour
    {
        private Vector3 vec3;
        //ユニットの初期位置
        private Vector3 scale;
        //ユニットの初期サイズ
        //ユニットの状態異常のエフェクトのプレハブ
        public List<GameObject> ailmentPrefab;
        //ユニットの状態異常のプレハブが入るやつ
        private Material normal;
        //通常時のマテリアル
        private int oderInLayer;
        //ユニットの描画優先度
        private Color normalColor;
        //正常時の色
        public Material grayscale, nega;
        //オブジェを0にするためのやつ、ねがためのやつ

        private BattleView BV;
        //バトルビュー

        //状態異常の管理番号　0状態異常なしかつ行動阻害無し、1毒、2火傷、3麻痺、4睡眠、5混乱、6恐れ、7スタン
        public bool[] isAilment = new bool[12];
        //状態異常の管理ナンバー

        //エフェクトのプレハブ
        //0毒
        public GameObject[] particle = new GameObject[12];
        //状態異常のパーティクルが入る場所
        [HideInInspector]
        public List<int> ailment = HDDataSetDef.SetInitialize<int>(12, 0);
        //0行動阻害無し状態異常なし正常状態、1毒、2火傷、3麻痺、4睡眠、5混乱、6恐れ、7スタン、8爆裂 9再生 10祝福 11抵抗凍結
        //↑ナンバーを入れとく

        private bool isMove;    //回復演出用

        /// <summary>
        /// ShakeMotion, AvoidMotion and ParryingMotion set this. EndColor clears it, and so does a
        /// motion that is skipped. PlayAilment and StopAilment wait frame by frame while it is
        /// true.
        /// </summary>
        private bool isShake;   //攻撃演出、回避の途中か

        //開始
        void Start()
        {
            // Recorded before any tween runs, so DefaultPostion can undo Idle's scale and Y drift.
            vec3 = transform.localPosition;
            scale = transform.localScale;
            //位置、サイズ、描画優先度を入れる
            oderInLayer = GetComponent<SpriteRenderer>().sortingOrder;
            //オブジェの色を0にするやつ
            normal = GetComponent<SpriteRenderer>().material;
            // The scene must have an object named CanvasUi with a BattleView, or this line throws
            // and BV stays null for every later motion.
            BV = GameObject.Find("CanvasUi").GetComponent<BattleView>();
            // White is the neutral tint that EndColor, EndAilment and DefaultPostion all return
            // to.
            normalColor = new Color(1, 1, 1);
        }

        //もともとの位置、サイズ、色に戻すやつ
        public void DefaultPostion()
        {
            // Tweens are not killed here, so a running Idle loop keeps going from the restored
            // values.
            transform.localPosition = vec3;
            transform.localScale = scale;
            GetComponent<SpriteRenderer>().sortingOrder = oderInLayer;
            GetComponent<SpriteRenderer>().color = normalColor;
        }

        //待機
        public void Idle()
        {
            // Completes the transform's running tweens so they end at their final values. Without
            // this, each Idle call would stack another endless loop.
            transform.DOKill(true);
            //拡大して上下に揺らす
            transform.DOScale(new Vector3(1.01f, 1.02f, 1f), UnityEngine.Random.Range(3f, 3.5f)).SetDelay(UnityEngine.Random.Range(0,0.25f)).SetLoops(-1, LoopType.Yoyo);
            // Moves 0.001 up from the current Y and back, forever. The random lengths and delays
            // keep units out of step with each other.
            transform.DOMoveY(0.001f, UnityEngine.Random.Range(4, 4.5f), false).SetRelative().SetDelay(UnityEngine.Random.Range(0, 0.25f)).SetLoops(-1, LoopType.Yoyo);
            // Starts the tint loop again for every index whose entry is above zero. Example:
            // entries 1 and 3 set starts two colour loops, and code 3 also switches to the nega
            // material.
            for (int i=0; i<ailment.Count;i++)
            {
                if(ailment[i] > 0)
                {
                    PlayAilmentColor(i);
                }
            }
        }

        //攻撃なわ揺れ------------------------------------
        public void ShakeMotion(float duration,float magnitude,int vector)
        {
            isShake = true;
            // SetMove may shorten or zero the duration; at or below miniWait no shake or tint
            // plays and isShake is cleared at once, so PlayAilment or StopAilment can proceed.
            duration = BV.SetMove(duration,false);
            // Vector 0 shakes both axes, 1 shakes only Y and 2 only X, always with z set to 1. For
            // any other value vec stays zero, but the red tint and the isShake handling still
            // happen. Example: magnitude 0.2 with vector 1 gives (0, 0.2, 1).
            Vector3 vec = Vector3.zero;
            switch (vector)
            {
                //未定用　攻撃演出
                case 0:
                    vec = new Vector3(magnitude, magnitude, 1);
                    break;
                case 1:
                    vec = new Vector3( 0,magnitude, 1);
                    break;
                case 2:
                    vec = new Vector3(magnitude, 0, 1);
                    break;
            }
            Debug.Log("UMC.揺らし[" + gameObject.transform.parent.name + ":" + duration + "]" + vec);
            // The red tint loops forever. Only EndColor, run when the shake completes, stops it
            // and clears isShake.
            if (duration > BV.miniWait) {
                transform.DOShakePosition(duration, vec, 60, 60f, false, true).SetEase(Ease.Linear).OnComplete(() => {
                    EndColor();
                });
                //色変えとく
                GetComponent<SpriteRenderer>().DOColor(new Color(0.5f, 0, 0), 0.1f).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                isShake = false;
            }
        }
        //回復
        public IEnumerator  HeelMotion()
        {
            isMove = true;
            Debug.Log("UMC.回復[" + gameObject.transform.parent.name + "]");
            // Decides from BV.waitTime rather than SetMove. At or below miniWait nothing plays and
            // the coroutine ends at once.
            if (BV.waitTime > BV.miniWait)
            {
                // Half a cycle of the green loop takes SetMove(0.05f) seconds. It runs until
                // EndColor in the final callback.
                GetComponent<SpriteRenderer>().DOColor(new Color(0, 0.5f, 0), BV.SetMove(0.05f, false)).SetLoops(-1, LoopType.Yoyo);
                var _seq = DOTween.Sequence();
                // Each round is four 0.1 s steps, and each Append runs together with the Join
                // after it. The total is 8 × 4 × 0.1 = 3.2 s no matter what SetMove returns. The
                // targets are absolute, so X and Y scale finish at 1.
                for (int i = 0; i < 8; i++)
                {
                    _seq
                    .Append(transform.DOScaleX(0.95f, 0.1f).SetEase(Ease.Linear))
                    .Join(transform.DOScaleY(1.05f, 0.1f).SetEase(Ease.Linear))
                    .Append(transform.DOScaleY(1f, 0.1f).SetEase(Ease.Linear))
                    .Join(transform.DOScaleX(1f, 0.1f).SetEase(Ease.Linear))
                    .Append(transform.DOScaleY(0.95f, 0.1f).SetEase(Ease.Linear))
                    .Join(transform.DOScaleX(1.05f, 0.1f).SetEase(Ease.Linear))
                    .Append(transform.DOScaleY(1f, 0.1f).SetEase(Ease.Linear))
                    .Join(transform.DOScaleX(1f, 0.1f).SetEase(Ease.Linear));


                }
                // Clears the tint and isMove. The loop below yields every frame until then, so a
                // caller that yields on this coroutine waits the whole 3.2 s.
                _seq.AppendCallback(() => {
                    EndColor();
                    isMove = false;
                });
                while (isMove)
                {
                    yield return 0;
                }
                yield break;
            }
        }
        //回避----------------------------

        public void AvoidMotion()
        {
            // isShake is set before the duration check; a skipped motion clears it at once, so
            // ailment coroutines that wait on it can run.
            isShake = true;
            //もう一つ左のユニットが中心から離れていて、
            //中心に近いユニットは中心から近いので、元に戻ろうとする力が強く、
            //更に回避してくる、、、みたいな現象起こしてたので
            //時間短しといた
            float duration = BV.SetMove(1f, true);
            Debug.Log("UMC.回避[" + gameObject.transform.parent.name +":"+ duration + "]");
            // A punch moves out along X and returns to its start, so no reset is needed.
            if (duration > BV.miniWait) {
                transform.DOPunchPosition(new Vector3(0.5f, 0, 0), duration, 10, 1).SetEase(Ease.OutQuad)
                    .OnComplete(() => {
                        EndColor();
                    });
            }
            else
            {
                isShake = false;
            }
        }

        //防御-------------------------------------------------------

        public void ParryingMotion()
        {
            isShake = true;
            float duration = BV.SetMove(1f, true);
            Debug.Log("UMC.防御[" + gameObject.transform.parent.name + ":" + duration + "]");
            // Units with divi 0 move 0.15 along +X and the others move 0.15 along −X. The move is
            // relative and in world space, and nothing here moves the unit back.
            float pos = transform.parent.gameObject.GetComponent<UnitControl>().divi == 0 ? 0.15f : -0.15f;
            //今の位置を確認する
            if (duration > BV.miniWait) {
                transform.DOMoveX(pos, duration, false).SetRelative().SetEase(Ease.OutQuad)
                .OnComplete(() => {
                    EndColor();
                });
            }
            else
            {
                isShake = false;
            }
        }


        //パーティクル再生-------------------------------------------------------

        //状態異常のパーティクルを流すも
        private void SetParticle(int n)
        {
            // Skips codes that have no prefab or already have a particle showing, so repeated
            // calls do not stack instances.
            if (ailmentPrefab[n] == null || isAilment[n])
            {
                return;
            }
            isAilment[n] = true;
            particle[n] = Instantiate(ailmentPrefab[n]) as GameObject;
            particle[n].transform.SetParent(gameObject.transform);
            particle[n].transform.localPosition = new Vector3(0f, 1.5f, 0f);
            particle[n].transform.localScale = new Vector3(1f, 1f, 1f);
            // The key passed is divi × 6 + unit. For example, divi 1 and unit 2 gives 8.
            UnitControl.SetSortingOrder(transform.parent.GetComponent<UnitControl>().divi * 6 + transform.parent.GetComponent<UnitControl>().unit, particle[n]);
        }

        //-------------------------------マテリアル変更

        //マテリアルを変更する
        void ChangeMaterial(Material mat)
        {
            // Compares references, so the material is only assigned when a different one is given.
            if(GetComponent<SpriteRenderer>().material != mat)
            {
                GetComponent<SpriteRenderer>().material = mat;
            }
        }

        //--------------------------------状態異常解除

        //指定した状態異常を解除する
        public IEnumerator StopAilment(int n)
        {
            //揺れが終わるのを待つ
            while (isShake)
            {
                yield return null;
            }
            // Only the particle and its flag are cleared; the tint and material stay until
            // EndColor or EndAilment. When no particle exists for n, isAilment[n] is left
            // unchanged.
            if (particle[n] != null)
            {
                particle[n].GetComponent<ParticleSystem>().Stop();
                Destroy(particle[n]);
                isAilment[n] = false;
            }
            yield break;
        }

        //対象の状態異常のエフェクトを再生する
        private void PlayAilmentColor(int n)
        {
            // Codes 1 to 10 set a material and start a one-second yoyo loop toward a colour given
            // as RGB over 255. Only code 3 uses nega. Code 0 and codes above 11 do nothing.
            switch (n)
            {
                case 1:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(20f / 255f, 128f / 255, 38f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 2:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(156f / 255f, 145f / 255, 19f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 3:
                    ChangeMaterial(nega);
                    GetComponent<SpriteRenderer>().DOColor(new Color(40f / 255f, 255f / 255, 240f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 4:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(163f / 255f, 114f / 255, 163f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 5:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(186f / 255f, 186f / 255, 186f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 6:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 96f / 255, 96f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 7:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 64f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 8:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 92f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 9:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(64f / 255f, 128f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 10:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(64f / 255f, 128f / 255, 128f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 11:
                    // Code 11 has no tint. Setting its flag also makes SetParticle skip it
                    // afterwards.
                    isAilment[n] = true;
                    break;
            }
        }

        //指定した状態異常のエフェクトを再生する
        public IEnumerator PlayAilment(int n)
        {
            //揺れが終わるのを待つ
            while (isShake)
            {
                yield return null;
            }
            Debug.Log("異常再生開始（" + n + "）");
            // With BV.particle off, no particle is made and isAilment[n] stays unset for codes 1
            // to 10.
            if (BV.particle)
            {
                SetParticle(n);
            }
            // This table matches PlayAilmentColor case for case, which Idle uses to reapply tints.
            // A change to one should be made in the other too.
            switch (n)
            {
                case 1:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(20f / 255f, 128f / 255, 38f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 2:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(156f / 255f, 145f / 255, 19f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 3:
                    ChangeMaterial(nega);
                    GetComponent<SpriteRenderer>().DOColor(new Color(40f / 255f, 255f / 255, 240f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 4:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(163f / 255f, 114f / 255, 163f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 5:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(186f / 255f, 186f / 255, 186f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 6:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 96f / 255, 96f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 7:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 64f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 8:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(128f / 255f, 92f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 9:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(64f / 255f, 128f / 255, 64f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 10:
                    ChangeMaterial(normal);
                    GetComponent<SpriteRenderer>().DOColor(new Color(64f / 255f, 128f / 255, 128f / 255), 1f).SetLoops(-1, LoopType.Yoyo);
                    break;
                case 11:
                    isAilment[n] = true;
                    break;
            }
            yield break;
        }


        //状態異常を解除する
        public void EndAilment()
        {
            // The isAilment flags and the ailment list are not reset here. So SetParticle skips
            // those codes on later calls, and the Idle call below restarts tints for any entry
            // still above zero.
            foreach (GameObject p in particle)
            {
                if (p != null)
                {
                    p.GetComponent<ParticleSystem>().Stop();
                    Destroy(p);
                }
            }
            ChangeMaterial(normal);
            // Kills the renderer's tint loops before setting white, so no running loop paints over
            // it.
            GetComponent<SpriteRenderer>().DOKill(true);
            GetComponent<SpriteRenderer>().color = normalColor;
            Idle();
        }


        //------------
        //色とそのほかの色々を直す	(0421臨時対応）
        private void EndColor()
        {
            // Only the renderer's tweens are stopped; transform tweens such as Idle keep running.
            // Clearing isShake lets any waiting ailment coroutine continue.
            GetComponent<SpriteRenderer>().DOKill(true);
            GetComponent<SpriteRenderer>().color = normalColor;
            isShake = false;
        }
        //-------------------------------
        //死亡演出
        public IEnumerator Death(int no, float wait, string scream)
        {
            isMove = true;
            // SetMove turns the requested wait into the actual length, which is used for both the
            // shrink and the shake.
            float duration = BV.SetMove(wait,true);
            Debug.Log("-死亡演出(" + duration + ")-");
            //ブルーがすごいスピードで
            if (BV.particle)
            {
                // The effect is played through the parent UnitControl only when BV.particle is on.
                transform.parent.GetComponent<UnitControl>().PlayEffect(1, 48, string.Empty, new int[1] { no });
            }

            //モノクロになって
            GetComponent<SpriteRenderer>().material = grayscale;

            SoundManager5.Instance.PlaySound(String.Empty, "se/SE0003_explosion_minimum", 0f);

            //溶けるように消えてく
            var _seq = DOTween.Sequence();
            // Y scale falls to 0 with InExpo while the unit shakes along X. Only the scale tween's
            // OnComplete clears isMove and ends the wait below.
            _seq
              .Append(transform.DOScaleY(0f, duration).SetEase(Ease.InExpo).OnComplete(() =>
              {
                  isMove = false;
              }))
              .Join(transform.DOShakePosition(duration, new Vector3(0.5f, 0, 0), 30, 30, false, true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart));
            while(isMove)
            {
                yield return 0;
            }
            // The renderer's GameObject is this same object, so the unit is hidden once it has
            // shrunk. Because of this, Revive has to be started from a MonoBehaviour on an object
            // that is still active.
            GetComponent<SpriteRenderer>().gameObject.SetActive(false);
            Debug.Log("+死亡演出終了+");
        }

        //蘇生
        public IEnumerator Revive(int no, float wait)
        {
            isMove = true;
            float duration = BV.SetMove(wait, true);
            Debug.Log("-蘇生演出(" + duration + ")-");
            //なんかエフェクトとか

            SoundManager5.Instance.PlaySound(String.Empty, "se/SE0342_light.magic08", 0f);
            //色戻しといて
            GetComponent<SpriteRenderer>().material = normal;

            if (BV.particle)
            {
                transform.parent.GetComponent<UnitControl>().PlayEffect(1, 26, string.Empty, new int[1] { no });
            }
            GetComponent<SpriteRenderer>().gameObject.SetActive(true);
            //現れてくる
            var _seq = DOTween.Sequence();
            _seq
              .Append(transform.DOScaleY(0f, duration).From().SetEase(Ease.OutExpo).OnComplete(() =>
              {
                  isMove = false;
              }))
              .Join(transform.DOShakePosition(duration, new Vector3(0.5f, 0, 0), 30, 30, false, true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo))
              ;
            // Yields one frame at a time until the grow tween clears isMove, so a caller that
            // yields on Revive waits the full duration.
            while (isMove)
            {
                yield return 0;
            }
            Debug.Log("+蘇生演出終了+");
        }
    }
}
