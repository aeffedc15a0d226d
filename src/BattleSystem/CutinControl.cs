/*
 * Plays battle skill cut-ins on a UI overlay in three forms: one unit portrait with a sliding
 * script line, a trick form with one portrait and caption per file entry, and a full-screen
 * graphic. For each form, an Init method loads sprites, places objects and sets isPlay, and the
 * matching coroutine then builds DOTween sequences whose timings pass through BV.SetMove. isPlay
 * goes false when a closing callback runs, or when ClickSkip sees a key press and completes every
 * tween. CutInWait lets callers wait for that moment. Close restores the objects the Init methods
 * hid, destroys the trick instances and hides the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;

namespace BattleSystem
{
    public class CutinControl : MonoBehaviour
    {
        public GameObject cutinBG;
        public GameObject line;
        public GameObject image;
        public GameObject title;
        public GameObject text;
        public GameObject graphic;
        public BattleView BV;
        public GameObject trickTitle;
        public GameObject trickImagePrefab;
        public GameObject trickScriptPrefab;
        [HideInInspector]
        public List<GameObject> images;
        public List<GameObject> scripts;
        /// <summary>
        /// Needs at least two textures: index 0 is used by InitTrick and index 1 by InitUnit.
        /// </summary>
        public List<Texture> cutinBGTexture;

        /// <summary>
        /// Set by each Init method; CutInWait and ClickSkip both loop on it, so it must be cleared
        /// on every path or callers wait forever.
        /// </summary>
        public bool isPlay = false;

        int yoffset = 0; //縦オフセット設定用
        /// <summary>
        /// Voice clip name taken from data[2]; PlayVoice does nothing when it is null or empty.
        /// </summary>
        string voice=null;
        CutinScriptData script;
        CutinUnitData unit;
        /// <summary>
        /// Positions for each trick entry, kept at the same index as images and scripts.
        /// </summary>
        List<CutinUnitData> trick;

        /// <summary>
        /// d == 0 gives the player-side layout and any other value the mirrored one. data needs at
        /// least four entries: [1] sprite name, [2] voice, [3] script text.
        /// </summary>
        public void InitUnit(int d, List<string> data)
        {
            Debug.Log("戦術スキルカットイン(Unit)準備：" + d);
            // skipFlag is cleared so a skip left over from an earlier cut-in does not suppress
            // this one's title exit in PlayUnit.
            BV.skipFlag = false;
            isPlay = true;
            string title = data[0];
            string img = data[1];
            yoffset = CutinOffset.GetY(img);
            string script = data[3];
            voice = data[2];

            // The voice starts here at setup, before PlayUnit's half-second wait.
            PlayVoice();

            //カットイン設定
            cutinBG.GetComponent<RawImage>().texture = cutinBGTexture[1];
            // For d = 0 and a Y offset of Y, the portrait starts at (896, Y), moves to middle
            // (384, Y) and leaves to (-896, Y) with flip 1. Any other d mirrors these X values and
            // sets flip to -1.
            unit = new CutinUnitData(img, d, yoffset);

            // A flip of -1 mirrors the portrait horizontally for the opposite side.
            image.transform.localScale = new Vector3(unit.flip, 1f, 1f);
            image.GetComponent<RectTransform>().anchoredPosition = unit.start;
            image.GetComponent<Image>().sprite = BinaryLoad.LoadSprite(unit.unit, 0.5f, 0.5f, BinaryLoad.LoadType.Auto);
            this.script = new CutinScriptData(script, d);
            this.text.GetComponent<Text>().text = this.script.script;
            this.text.GetComponent<RectTransform>().anchoredPosition = this.script.start;

            // Only the unit-style elements stay visible; the graphic and the trick title are
            // hidden.
            cutinBG.SetActive(true);
            graphic.SetActive(false);
            trickTitle.SetActive(false);
        }
        /// <summary>
        /// txt and file are parallel lists, and txt must have at least file.Count entries. Each
        /// entry gets its own portrait and caption instance.
        /// </summary>
        public void InitTrick(int d, List<string> txt, List<string> file)
        {
            Debug.Log("工作スキルカットイン(Unit)準備：" + d);
            BV.skipFlag = false;
            isPlay = true;

            //元の画像、スクリプトは非表示にして、個別の配列を生成
            image.SetActive(false);
            text.SetActive(false);

            trick = new List<CutinUnitData>();
            // Clearing only drops the references; destroying the instances is left to Close.
            images.Clear();
            scripts.Clear();


            //カットイン設定
            cutinBG.GetComponent<RawImage>().texture = cutinBGTexture[0];

            for (int count = 0; count < file.Count; count++)
            {
                yoffset = CutinOffset.GetY(file[count]);
                CutinUnitData unit = new CutinUnitData(file[count], d, yoffset);
                GameObject image = Instantiate(trickImagePrefab) as GameObject;
                GameObject text = Instantiate(trickScriptPrefab) as GameObject;
                // Parenting to cutinBG makes the instances follow the background's Y-scale open
                // and close tweens.
                image.transform.SetParent(cutinBG.transform);
                text.transform.SetParent(cutinBG.transform);
                image.transform.localScale = new Vector3(unit.flip, 1f, 1f);
                image.GetComponent<RectTransform>().anchoredPosition = unit.start;
                image.GetComponent<Image>().sprite = BinaryLoad.LoadSprite(unit.unit, 0.5f, 0.5f, BinaryLoad.LoadType.Auto);
                // Underscores in the caption are shown as spaces.
                text.GetComponent<Text>().text = txt[count].Replace('_',' ');
                // The caption shares the portrait's starting X but sits at y -88, the same line
                // height CutinScriptData uses.
                text.GetComponent<RectTransform>().anchoredPosition = new Vector2(unit.start.x, -88);
                images.Add(image);
                scripts.Add(text);
                this.trick.Add(unit);
            }

            graphic.SetActive(false);
            title.SetActive(false);
        }
        /// <summary>
        /// data[1] names a sprite under advEvents/ and data[2] is the voice.
        /// </summary>
        public void InitGraphic(int d, List<string> data)
        {
            Debug.Log("戦術スキルカットイン(Grap)準備：" + d);
            BV.skipFlag = false;
            isPlay = true;

            string graphic = data[0];
            voice = data[2];

            PlayVoice();

            //カットイン設定
            this.graphic.transform.localScale = new Vector3(1f,1f,1f);
            this.graphic.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            this.graphic.GetComponent<Image>().sprite = BinaryLoad.LoadSprite("advEvents/" + data[1], 0.5f, 0.5f, BinaryLoad.LoadType.Auto,100);

            cutinBG.SetActive(false);
            text.SetActive(false);
            trickTitle.SetActive(false);
        }

        /// <summary>
        /// Waits half a second, then runs two parallel sequences. For d = 0, the portrait goes from
        /// 896 to 384, drifts to 256 and then exits to -896. The text sequence runs the script line
        /// in, closes the background and clears isPlay, so it is the one that ends the cut-in.
        /// </summary>
        public IEnumerator PlayUnit(int d)
        {
            Debug.Log("戦術スキルカットイン(Unit)開始：" + d);
            yield return new WaitForSeconds(0.5f);
            cutinBG.GetComponent<UVScroll>().Play(d);
            gameObject.SetActive(true);
            title.SetActive(true);
            image.SetActive(true);

            // The title needs at least two TypefaceAnimator components: [0] is the entry animation
            // started here and [1] is the exit played by TitleEnd.
            title.GetComponents<TypefaceAnimator>()[0].duration = BV.SetMove(1.5f, true);
            title.GetComponents<TypefaceAnimator>()[0].delay = BV.SetMove(0.5f, false);
            title.GetComponents<TypefaceAnimator>()[0].Play();

            SoundManager5.Instance.PlaySound(string.Empty, "se/SE0045_armshoot_sword02");

            Sequence img = DOTween.Sequence();
            // From() opens the background by scaling Y from 0 up to its current scale.
            img.Append(cutinBG.GetComponent<RectTransform>().DOScaleY(0f, BV.SetMove(0.5f, true)).From())
                .Append(image.GetComponent<RectTransform>().DOAnchorPosX(unit.middle.x, BV.SetMove(0.5f, true)))
                .Join(image.GetComponent<RectTransform>().DOAnchorPosX(unit.xoffset, BV.SetMove(2f, true)).SetDelay(0.4f))
                .Append(image.GetComponent<RectTransform>().DOAnchorPosX(unit.end.x, BV.SetMove(0.75f, true)).SetEase(Ease.InExpo))
                .AppendInterval(0.2f);
            Sequence text = DOTween.Sequence();
            text.Append(this.text.GetComponent<RectTransform>().DOAnchorPosX(this.script.middle.x, BV.SetMove(0.5f, true)).SetDelay(BV.SetMove(1f, true)))
                .Join(this.text.GetComponent<RectTransform>().DOAnchorPosX(this.script.xoffset, BV.SetMove(2f, true)).SetDelay(BV.SetMove(0.4f, true)))
                .Append(this.text.GetComponent<RectTransform>().DOAnchorPosX(this.script.end.x, BV.SetMove(0.75f, true)).SetEase(Ease.InExpo))
                .Append(cutinBG.GetComponent<RectTransform>().DOScaleY(0f, BV.SetMove(0.5f, true)))
                .AppendCallback(()=>
                {
                    isPlay = false;
                });

            // ClickSkip only starts once the title animator reports playing, so key presses before
            // that are ignored.
            while (true)
            {
                if(title.GetComponents<TypefaceAnimator>()[0].isPlaying)
                {
                    StartCoroutine("ClickSkip");
                    break;
                }
                yield return null;
            }

            while (true)
            {
                // Waits until the player skips or the title's entry animation finishes.
                if (BV.skipFlag || !title.GetComponents<TypefaceAnimator>()[0].isPlaying)
                {
                    break;
                }
                yield return null;
            }

            // On a skip, ClickSkip has already set both title animators to full progress, so the
            // exit animation is not played.
            if (!BV.skipFlag)
            {
                TitleEnd(title);
            }
        }
        /// <summary>
        /// Unlike PlayUnit there is no initial wait, and ClickSkip starts at once. Entry n starts
        /// 0.5 × n seconds in, for example 1 s for index 2. That stagger is not passed through
        /// SetMove.
        /// </summary>
        public IEnumerator PlayTrick(int d)
        {
            Debug.Log("工作スキルカットイン開始：" + d);
            cutinBG.GetComponent<UVScroll>().Play(d);
            gameObject.SetActive(true);
            trickTitle.GetComponents<TypefaceAnimator>()[0].duration = BV.SetMove(1.5f, true);
            trickTitle.GetComponents<TypefaceAnimator>()[0].Play();
            SoundManager5.Instance.PlaySound(string.Empty, "se/SE0045_armshoot_sword02");
            StartCoroutine("ClickSkip");

            cutinBG.GetComponent<RectTransform>().DOScaleY(0f, BV.SetMove(0.5f, true)).From();

            // Starts with one "True" per image; it is overwritten on every pass of the polling
            // loop below.
            List<string> comp = HDDataSetDef.SetInitialize(images.Count, "True");


            List<Sequence> _img = new List<Sequence>();
            List<Sequence> _txt = new List<Sequence>();
            for(int count = 0;count < images.Count;count++)
            {
                images[count].SetActive(true);
                scripts[count].SetActive(true);
                _img.Add(DOTween.Sequence());
                _txt.Add(DOTween.Sequence());
                // Each portrait slides to middle, then drifts to xoffset from 0.1 s later over
                // 0.75 s, then exits with InExpo. The caption sequence below has the same timing.
                _img[count].AppendInterval(0.5f * count).Append(images[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].middle.x, BV.SetMove(0.5f, true)))
                .Join(images[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].xoffset, BV.SetMove(0.75f, true)).SetDelay(0.1f))
                .Append(images[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].end.x, BV.SetMove(1f, true)).SetEase(Ease.InExpo));
                _txt[count].AppendInterval(0.5f * count).Append(scripts[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].middle.x, BV.SetMove(0.5f, true)))
                .Join(scripts[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].xoffset, BV.SetMove(0.75f, true)).SetDelay(0.1f))
                .Append(scripts[count].GetComponent<RectTransform>().DOAnchorPosX(trick[count].end.x, BV.SetMove(1f, true)).SetEase(Ease.InExpo));

            }

            while (true)
            {
                // Only the portrait sequences are polled, since the captions share their timing.
                // With no entries, the list is empty and the loop ends at once.
                comp = _img.ConvertAll(a=>a.IsPlaying().ToString());
                if (comp.Contains("True"))
                {
                    yield return 0;
                }else
                {
                    break;
                }
            }

            // Without a skip, the trick title plays its exit, then the background closes and
            // clears isPlay. On a skip, ClickSkip has already cleared it.
            if (!BV.skipFlag)
            {
                TitleEnd(trickTitle);
                yield return new WaitForSeconds(BV.SetMove(0.5f, true));
                cutinBG.GetComponent<RectTransform>().DOScaleY(0f, BV.SetMove(0.5f, true)).OnComplete(()=>
                {
                    isPlay = false;
                    Debug.Log ("工作スキルカットイン.localScale="+cutinBG.GetComponent<RectTransform>().localScale);
                });
            }
        }
        /// <summary>
        /// The graphic fades in from transparent while rising to y 34, holds for 0.2 s and fades
        /// out, and then isPlay clears. The coroutine itself ends immediately, so completion is
        /// seen only through isPlay.
        /// </summary>
        public IEnumerator playGraphic(int d)
        {
            Debug.Log("戦術スキルカットイン(Graphic)開始：" + d);
            gameObject.SetActive(true);
            title.SetActive(true);
            StartCoroutine("ClickSkip");

            SoundManager5.Instance.PlaySound(string.Empty, "se/SE0045_armshoot_sword02");
            Sequence img = DOTween.Sequence();
            img.Append(graphic.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), BV.SetMove(0.5f, true)).SetEase(Ease.InExpo).From())
                .Join(graphic.GetComponent<RectTransform>().DOAnchorPosY(34f, BV.SetMove(2.5f, true)).SetEase(Ease.OutExpo))
                .AppendInterval(0.2f)
                .Append(graphic.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 0f), BV.SetMove(1.5f, true)).SetEase(Ease.OutExpo))
                .AppendCallback(() =>
                {
                    isPlay = false;
                }); ;

            yield break;
        }
        /// <summary>
        /// Voice clips are looked up under the voice20/ folder.
        /// </summary>
        void PlayVoice()
        {
            if (!string.IsNullOrEmpty(voice))
            {
                SoundManager5.Instance.PlayVoice("voice20/" + voice);
            }
        }
        /// <summary>
        /// Does nothing for a null or inactive object. Otherwise it sets the duration on animator
        /// [0] and plays animator [1].
        /// </summary>
        void TitleEnd(GameObject obj)
        {
            Debug.Log("タイトルエンド処理:="+obj);
            if (obj != null)
            {
                if (obj.activeSelf)
                {
                    obj.GetComponents<TypefaceAnimator>()[0].duration = BV.SetMove(0.75f, true);
                    obj.GetComponents<TypefaceAnimator>()[1].Play();
                }
            }
        }
        /// <summary>
        /// Turns back on the objects the Init methods hide and resets colours, the background scale
        /// and all four title animators to progress 0. It then destroys the trick instances, stops
        /// the skip watcher, clears skipFlag and hides the controller.
        /// </summary>
        public void Close()
        {
            Debug.Log ("クローズ処理");
            cutinBG.SetActive(true);
            text.SetActive(true);
            graphic.SetActive(true);
            trickTitle.SetActive(true);
            title.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            title.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);
            // The closing tweens leave the background at Y scale 0, so it is set back to 1 for the
            // next cut-in.
            cutinBG.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
            // The graphic's fade-out leaves its alpha at 0.
            graphic.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            title.GetComponents<TypefaceAnimator>()[0].progress = 0f;
            title.GetComponents<TypefaceAnimator>()[1].progress = 0f;
            trickTitle.GetComponents<TypefaceAnimator>()[0].progress = 0f;
            trickTitle.GetComponents<TypefaceAnimator>()[1].progress = 0f;

            if (images != null)
            {
                foreach (GameObject obj in images)
                {
                    // The Unity object test skips entries that are already destroyed.
                    if (obj)
                    {
                        Destroy(obj);
                    }
                }
            }
            if (scripts != null)
            {
                foreach (GameObject obj in scripts)
                {
                    if (obj)
                    {
                        Destroy(obj);
                    }
                }
            }
            // Stopped by its string name, which matches the StartCoroutine("ClickSkip") calls;
            // only coroutines started that way can be stopped like this.
            StopCoroutine("ClickSkip");
            BV.skipFlag = false;
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Callers yield on this to hold until the current cut-in finishes or is skipped.
        /// </summary>
        public IEnumerator CutInWait()
        {
            while (isPlay)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Polls once per frame while isPlay holds. After a key press it does not yield, and the
        /// loop exits because isPlay is now false.
        /// </summary>
        IEnumerator ClickSkip()
        {
            while (isPlay)
            {
                if (Input.anyKeyDown)
                {
                    Debug.Log("カットインクリックスキップ");
                    // Completes every active DOTween tween, not just this cut-in's, and with false
                    // the callbacks do not run. That is why isPlay is cleared by hand below.
                    DOTween.CompleteAll(false);
                    if (title.activeSelf)
                    {
                        title.GetComponents<TypefaceAnimator>()[0].progress = 1f;
                        title.GetComponents<TypefaceAnimator>()[1].progress = 1f;
                    }
                    if (trickTitle.activeSelf)
                    {
                        trickTitle.GetComponents<TypefaceAnimator>()[0].progress = 1f;
                        trickTitle.GetComponents<TypefaceAnimator>()[1].progress = 1f;
                    }
                    isPlay = false;
                    BV.skipFlag = true;
                }
                else
                {
                    yield return null;
                }

            }
        }

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// Positions for the script line, always at y -88. For d = 0 it enters from x 1280, stops
        /// at 200 and leaves to -1280; other sides mirror this. xoffset is 0 for both, so the drift
        /// tween returns the line to the centre.
        /// </summary>
        private class CutinScriptData
        {
            public string script;
            public Vector2 start;
            public Vector2 middle;
            public Vector2 end;
            public int xoffset;

            public CutinScriptData(string s, int d)
            {

                script = s;
                if (d == 0) //Player
                {
                    start = new Vector2(1280f, -88f);
                    middle = new Vector2(200f, -88f);
                    end = new Vector2(-1280f, -88f);
                    xoffset = 0;
                }
                else
                {
                    start = new Vector2(-1280f, -88f);
                    middle = new Vector2(-200f, -88f);
                    end = new Vector2(1280f, -88f);
                    xoffset = 0;
                }
            }
        }
        /// <summary>
        /// Sprite path under unit/ and side-dependent positions for one portrait, with the Y offset
        /// applied to all three points.
        /// </summary>
        private class CutinUnitData
        {
            public string unit;
            public int flip;
            public Vector2 start;
            public Vector2 middle;
            public Vector2 end;
            public int xoffset;
            public CutinUnitData(string s, int d, int y)
            {
                unit = "unit/" + s;
                SetPosition(d, y);
            }
            /// <summary>
            /// For d = 0 the drift target xoffset is 256, which lies between the middle X of 384
            /// and the centre. The mirrored side uses -256.
            /// </summary>
            void SetPosition(int d, int yo)
            {
                if (d == 0)
                {
                    flip = 1;
                    start = new Vector2(896f, yo);
                    middle = new Vector2(384f, yo);
                    end = new Vector2(-896f, yo);
                    xoffset = 256;
                }
                else
                {
                    flip = -1;
                    start = new Vector2(-896f, yo);
                    middle = new Vector2(-384f, yo);
                    end = new Vector2(896f, yo);
                    xoffset = -256;
                }
            }
        }
    }

}
