/*
 * Plays a scenario one cut at a time, driving the stage images, camera, lights, sound, text window
 * and choice menu from each cut's data. cutsStart loads a scenario file and hands over to
 * cutsNext, which resolves calls, returns, label and file jumps and then starts execSceneView for
 * the cut at controlData.indexNum, or cutsEnd when none is left. execSceneView applies the cut and
 * ends by setting the static AvgDataControl.stageStatus to a waiting state. UpdateLoop, run each
 * frame by the owner, reads that state and moves on through onNexts, onCutsEnd and cutsNext, which
 * increments the index and repeats the cycle. SetControl must be called first, because every stage
 * and UI handler property reads the AvgDataControl it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace AvgSystem
{
    //AVG制御用の外部パブリック変数とモジュールの公開
    public class AvgDataModel : MonoBehaviour
    {
        /// <summary>
        /// Created anew in onStartAvg and used by executeEvent and cutsStart to call scenario event
        /// functions by name, so onStartAvg must run before any cut is played.
        /// </summary>
        AvgEventUser m_avgEventUser;

        /// <summary>
        /// Overlay used for transitions: the previous frame is copied into its texture and then
        /// faded out. Its texture is cast to RenderTexture in several places, so the assigned
        /// texture must be one.
        /// </summary>
        [SerializeField]
        [SetComponent(@"./avgPrefab/Stage/FrontRawImage")]
        private RawImage m_fontRawTexture;

        private RenderTexture m_fontRenderTexture;

        /// <summary>
        /// Source of the snapshot that snapScreen2 copies into the front image before the new cut's
        /// images are set.
        /// </summary>
        [SerializeField]
        [SetComponent(@"./avgPrefab/Stage/BackRawImage")]
        private RawImage m_backRawTexture;

        /// <summary>
        /// 編集モードかどうか
        /// </summary>
        public bool editmode = false;

        
        /// <summary>
        /// Load type passed to the face and window image setters in setViewDataExec.
        /// </summary>
        public BinaryLoad.LoadType imagemode = BinaryLoad.LoadType.Resources;

        public BinaryLoad.LoadType scenariomode = BinaryLoad.LoadType.Resources;

        // 現在の行制御データ
        [NonSerialized]
        public avgViewControlData stage;

        // 現在のシナリオデータ
        [NonSerialized]
        public avgViewControlRoot cutdata;

        public bool m_isTextView = false; //メッセージ描写中

        public bool m_onAnimePlay_skip = false; //演出スキップ.m_SkipSnapで強制的にスキップとなる

        /// <summary>
        /// Also the loop condition of execViewTxt's typing wait, so clearing it through onSkipText
        /// or onStopMode ends the typing at once.
        /// </summary>
        public bool m_onTextView_skip = false; //文章スキップ.メッセージ描写中にクリック検出でスキップ

        /// <summary>
        /// Set in execSceneView before the images change and checked afterwards, so the fade
        /// transition only runs when the front overlay was armed for this cut.
        /// </summary>
        bool m_isShot = false; //画面切り取り
        bool m_cutsStartCall = false; //処理終了後の効果発動
        bool m_cutsNextCall = false; //処理終了後の次処理実行
        /// <summary>
        /// 有効になっているselector
        /// </summary>
        [NonSerialized]
        public List<avgViewSelectData>  enableSelectors;

        /// <summary>
        /// Accumulated by UpdateLoop while in autoWaits. The auto bar fill is this count divided by
        /// m_autoModeExecTime, so 0.5 s into a 2 s wait gives 0.25.
        /// </summary>
        float m_autoModeWaitStartCount = 0f ;//autoModeでの待ち時間カウント
        /// <summary>
        /// Loaded from options.autoModeTime by every execViewTxt call and zeroed by
        /// onResetAutoMode.
        /// </summary>
        float m_autoModeExecTime = 0f; //autoModeでの処理時間
        /// <summary>
        /// When true, UpdateLoop waits for the voice to stop playing instead of counting time. Only
        /// a voice started without the next flag sets it.
        /// </summary>
        bool m_autoModeIsVoice = false; //音声再生中のautoModeかどうか

        /// <summary>
        /// Copied from AvgDataControl.isSkipModes at the start of each execSceneView. While set,
        /// voice, typing, sound, move tweens and transitions are bypassed.
        /// </summary>
        bool m_SkipSnap =false ; //前回と今回を比較して一致する場合演出をスキップ.簡単に言うと、今回表示時に以前の演出をキャンセル。強制スキップはこれ.
        /// <summary>
        /// False when the index is past the last cut or the scene is skipped, which stops
        /// setViewDataExec from running. It is reset to true for each cut.
        /// </summary>
        bool m_stageDraws =false; //描画の可否
        /// <summary>
        /// True for control cuts and for scene skips. Such cuts draw and play nothing and advance
        /// as soon as they have been processed.
        /// </summary>
        bool m_stageSkip =false; 

        /// <summary>
        /// Filled by SetControl. The four handler properties below read through it on every access.
        /// </summary>
        AvgDataControl _avgDataControl = null;
        public AvgBackStageHandler BackStage { get { return _avgDataControl.BackStage; } }
        public AvgCharsStageHandler CharsStage { get { return _avgDataControl.CharsStage; } }
        public AvgMainCameraHandler MainCamera { get { return _avgDataControl.MainCamera; } }
        public AvgUiControl avgUiBase { get { return _avgDataControl.avgUiBase; } }

        /// <summary>
        /// These three read the GameDatas singleton on each access, so they follow whatever data it
        /// currently holds.
        /// </summary>
        public avgDataControlUser controlData { get { return GameDatas.Instance.avgDataUser; } }
        public avgDataControlSystem systemData { get { return GameDatas.Instance.systemData.avgDataControl; } }
        public AvgOptionDataSet options { get { return GameDatas.Instance.optionData.avgOption; } }

        /// <summary>
        /// Holds the last non-empty fileTag. It carries over cuts with empty tags and is what
        /// sceneSkipCheck receives.
        /// </summary>
        private string _tagBuff = string.Empty;

        public bool TextReadMode =false;

        private IEnumerator coroutineMethod;

        /// <summary>
        /// Result of SetReadLog for the current text or selector cut. It drives the window colour
        /// and TestSkipMode.
        /// </summary>
        private bool m_logSetter;

        /// <summary>
        /// Window text colour used for cuts whose SetReadLog result is true while
        /// options.skipModeColor is on.
        /// </summary>
        [SerializeField]
        private Color tagdColor;

        #region LifeCycle

        void Awake()
        {
        }
        
        //-------------------------------
        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Must be called before any handler property is read; until then _avgDataControl is null.
        /// </summary>
        public void SetControl(AvgDataControl a)
        {
            _avgDataControl = a;
        }

        //-------------------------------
        // Update is called once per frame
        void Update()
        {
         
        }

        void LateUpdate()
        {
        }

        /// <summary>
        /// Advances the scenario from outside the coroutines. Each call in clickSkip advances once.
        /// StartCoroutine runs execSceneView up to its first yield immediately, and
        /// setViewDataInitExec changes stageStatus there, so the next call does not advance a
        /// second time.
        /// </summary>
        public void UpdateLoop()
        {
            switch (AvgDataControl.stageStatus) {

                case AvgDataControl.StageStatus.autoWaits:
                    // Voice-driven auto wait: the cut advances once the voice has stopped, and the
                    // timer is not used.
                    if (m_autoModeIsVoice) {
                        if (!CoreSystem.SoundManager5.Instance.IsVoicePlay()) {
                            onResetAutoMode();
                            onNexts();
                        }
                    }
                    else {

                        // Time-driven auto wait. The bar shows progress, and the cut advances once
                        // the count reaches the time set in execViewTxt.
                        m_autoModeWaitStartCount += Time.deltaTime;
                        avgUiBase.autoBarFillAmount = m_autoModeWaitStartCount / m_autoModeExecTime;

                        if (m_autoModeWaitStartCount >= m_autoModeExecTime) {
                            // Resetting before onNexts lets the next cut start its auto wait from
                            // zero.
                            onResetAutoMode();

                            onNexts();
                        }
                    }
                    break;
                case AvgDataControl.StageStatus.clickSkip:
                    onNexts();
                    break;
                default:
                    break;

            }
        }

        void OnDisable()
        {
        }


        #endregion

        #region 公開メソッド

        //AVGスタート場所
        public void onStartAvg()
        {
            Debug.Log("onStartAvg.jumplabel= " + controlData.jumplabel);
            // A new event user per start, used for every event call until the next start.
            m_avgEventUser = new AvgEventUser();
            StartCoroutine(cutsStart());
        }

        /// <summary>
        /// Reports whether the volume for this voice file's channel is non-zero. An empty name
        /// gives false, so nothing is played.
        /// </summary>
        public bool GetVolPlayVoice(string fn)
        {
            if (string.IsNullOrEmpty(fn))
                return false;

            AudioDataSet d = GameDatas.Instance.optionData.audioOption;
            string dir = Path.GetDirectoryName(fn);
            // A directory of exactly five characters uses the main voice volume. For "voice/a01",
            // GetDirectoryName gives "voice", length 5.
            if (dir.Length==5) //voiceの直下のディレクトリ
                return d.VoiceVolume == 0f ? false : true;
            else
            {
                // The characters after the first five are parsed as a channel number from 1. For
                // "voice2/a01" the directory is "voice2", n = 2, and subVoiceVolume[1] is checked.
                int n = int.Parse(dir.Substring(5));
                return d.subVoiceVolume[n - 1] == 0f ? false : true;
            }
        }


        /// <summary>
        /// Shows the cut's window text. It plays the voice and types the text over time unless
        /// skipping, and always leaves the full text in the window. m_isTextView stays true only
        /// while this runs.
        /// </summary>
        IEnumerator execViewTxt()
        {

            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execViewTxt;

            m_isTextView = true;
            m_onTextView_skip = false;

            // The auto-mode wait length is taken fresh for each text cut, because onResetAutoMode
            // zeroes it.
            m_autoModeExecTime = options.autoModeTime;

            if (stage.window_enable)
            {
                avgUiBase.windowShow();

                avgUiBase.SetWindowAlpha(options.windowAlpha);
                avgUiBase.CanvasWindow.CanvasText.fontSize = stage.window.textsize;
                avgUiBase.CanvasWindow.CanvasText.text = string.Empty;
                avgUiBase.CanvasWindow.SetName(stage.window.name);

                //スキップ判定
                m_logSetter = systemData.SetReadLog(controlData.filename, controlData.indexNum);
                // Sets the window colour from the SetReadLog result: tagdColor only when it is
                // true and skipModeColor is on, white otherwise.
                if (m_logSetter)
                {
                    if (options.skipModeColor)
                    {
                        avgUiBase.CanvasWindow.SetColor(tagdColor);
                    }
                    else
                    {
                        avgUiBase.CanvasWindow.SetColor(Color.white);
                    }
                }
                else
                {
                    avgUiBase.CanvasWindow.SetColor(Color.white);
                }

                // The log entry gets the voice file only when the voice is not flagged next, so
                // such background voices are not offered for replay from the log.
                if (stage.audio.voice.next) {
                    avgUiBase.AvgCanvasLogHandler.SetLog(stage.window.name, stage.window.text, string.Empty); 
                }
                else {
                    avgUiBase.AvgCanvasLogHandler.SetLog(stage.window.name, stage.window.text, stage.audio.voice.file);
                }
                
                // A ';' in scenario text becomes a line break, so "Hello;World" shows on two
                // lines. Empty text stays empty.
                string texts = string.Empty;
                if (stage.window.text.Length>0) {
                    texts = stage.window.text.Replace(";","\n");
                }

                // When skipping, the voice and typing block is bypassed and the text is set all at
                // once below.
                if (!m_SkipSnap) {

                    //音声ファイルを設定
                    if (stage.audio.voice.CheckStop()) {
                        CoreSystem.SoundManager5.Instance.StopVoice();
                    }
                    else if (!stage.audio.voice.isEmpty()) {
                        if (GetVolPlayVoice(stage.audio.voice.file))
                        {
                            // A voice flagged next plays only with backVoiceEnable. It does not
                            // set m_autoModeIsVoice, so auto mode still uses its timer for it.
                            if (stage.audio.voice.next) {
                                if (options.backVoiceEnable) {
                                    CoreSystem.SoundManager5.Instance.PlayVoice(stage.audio.voice.file, stage.audio.voice.next, true );
                                }
                            }

                            else {
                                CoreSystem.SoundManager5.Instance.PlayVoice(stage.audio.voice.file, stage.audio.voice.next, true);

                                // Auto mode for this cut now waits for this voice to end instead
                                // of the timer.
                                m_autoModeIsVoice = true;
                            }
                        }
                    }
                    else if (options.VoiceCutEnable)
                    {
                        CoreSystem.SoundManager5.Instance.StopVoice();
                    }

                    // A textSpeeds of 0 or less skips typing, and the full text is shown at once.
                    if (options.textSpeeds > 0)
                    {
                        m_onTextView_skip = true;
                        // Typing time is length × (1/30) × textSpeeds × 0.1 seconds. With
                        // textSpeeds 10, each character takes 1/30 s, so 60 characters type in 2
                        // s.
                        float kt = 1f / 30f;
                        kt *= options.textSpeeds * 0.1f;
                        float tm = (float)stage.window.text.Length * kt;

                        // DOTween types the text linearly over tm seconds. The loop below only
                        // waits and can end the wait early.
                        avgUiBase.CanvasWindow.CanvasText.DOText(texts, tm).SetEase(Ease.Linear);

                        float wtm = 0f;
                        // The wait ends when the time runs out, when m_onTextView_skip is cleared
                        // by a click, onSkipText or onStopMode, or when skip mode is active.
                        while ((wtm < tm) && m_onTextView_skip && !m_SkipSnap)
                        {
                            wtm += Time.deltaTime;
                            yield return null;
                        }
                        // Completes the typing tween at once, so an early exit shows the whole
                        // text.
                        avgUiBase.CanvasWindow.CanvasText.DOComplete();
                    }
                    m_onTextView_skip = false;
                }

                // Sets the final text on every path, including skip mode and zero text speed.
                avgUiBase.CanvasWindow.CanvasText.text=texts;

                m_isTextView = false;
            }
            else
            {
                // A cut without a window hides it. There is no text to wait on, so the flag is
                // cleared at once.
                avgUiBase.windowHide();

                m_isTextView = false;
            }
        }

        /// <summary>
        /// Shows the cut's window text with the choice menu as a modal. It returns right away, and
        /// the choice arrives later through onSelected.
        /// </summary>
        IEnumerator execViewSelector()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execViewSelector;
            m_isTextView = true;
            m_onTextView_skip = false;

            avgUiBase.windowShow();

            //スキップ判定
            m_logSetter = systemData.SetReadLog(controlData.filename, controlData.indexNum);

            if (m_logSetter)
            {
                if (options.skipModeColor)
                {
                    avgUiBase.CanvasWindow.SetColor(tagdColor);
                }
                else
                {
                    avgUiBase.CanvasWindow.SetColor(Color.white);
                }
            }
            else
            {
                avgUiBase.CanvasWindow.SetColor(Color.white);
            }

            avgUiBase.CanvasWindow.SetTexts(stage.window);

            // The list is reused between selector cuts: created once, then cleared.
            if (enableSelectors == null )
            {
                enableSelectors = new List<avgViewSelectData>();
            }
            else
            {
                enableSelectors.Clear();
            }

            // Null and disabled entries are dropped, so menu index i and onSelected's n refer to
            // this filtered list and not to stage.select.
            foreach (avgViewSelectData es in stage.select)
            {
                if (( es != null ) && ( es.enable ))
                {
                    enableSelectors.Add(es);
                }
            }

            avgUiBase.CanvasSelect.selectReset();

            for (int i = 0; i < enableSelectors.Count; i++)
            {
                avgUiBase.CanvasSelect.selectSet(i, enableSelectors[i].text);
            }

            // The menu is opened through the modal controller, and execSceneView then sets the
            // select wait on the UI.
            CoreModalControl.Instance.activeModal(avgUiBase.CanvasSelect.gameObject);


            m_isTextView = false;
            yield break;
        }


        /// <summary>
        /// n is an index into enableSelectors. The chosen jump label is set before the Select event
        /// and before onCutsEnd, whose cutsNext turns it into the next index.
        /// </summary>
        public void onSelected(int n)
        {
            if (enableSelectors[n] != null)
            {
                avgUiBase.CanvasSelect.selectShow(false);

                controlData.jumplabel = enableSelectors[n].jumplabel;

                if (stage.preEvent != null)
                {
                    // The chosen index goes to the event as sel. When the event's testMode is
                    // above -1, executeEvent replaces sel with it.
                    executeEvent(stage.preEvent, coreEventClassBase.EventType.Select,n);
                }

                onCutsEnd(); 
            }

        }

        /// <summary>
        /// カメラ移動演出
        /// </summary>
        /// <returns>The move play.</returns>
        IEnumerator execAnimePlay()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execAnimePlay;

            Animation cam = MainCamera.gameObject.GetComponent<Animation>();
            Animation bg = BackStage.gameObject.GetComponent<Animation>();
            Animation cha = CharsStage.gameObject.GetComponent<Animation>();

            cam.Stop();
            bg.Stop();
            cha.Stop();

            if (!string.IsNullOrEmpty(stage.anime.camera_anime)
               ||
               !string.IsNullOrEmpty(stage.anime.bg_anime)
               ||
               !string.IsNullOrEmpty(stage.anime.sprite_anime))
            {

                //カメラ
                if (!string.IsNullOrEmpty(stage.anime.camera_anime) && !cam.isPlaying)
                {
                    cam.Play(stage.anime.camera_anime);
                }
                //画像
                if (!string.IsNullOrEmpty(stage.anime.bg_anime) && !bg.isPlaying)
                {
                    bg.Play(stage.anime.bg_anime);
                }
                //キャラ
                if (!string.IsNullOrEmpty(stage.anime.sprite_anime) && !cha.isPlaying)
                {
                    cha.Play(stage.anime.sprite_anime);
                }

                //待ち時間があればウェイト
                if (stage.anime.anime_wait > 0)
                {
                    float waitLength = 0;
                    switch (stage.anime.anime_wait)
                    {
                        //カメラ
                        case 1:
                            waitLength = cam[stage.anime.camera_anime].clip.length;
                            break;

                        //画像
                        case 2:
                            waitLength = bg[stage.anime.bg_anime].clip.length;
                            break;

                        //キャラ
                        case 3:
                            waitLength = cha[stage.anime.sprite_anime].clip.length;
                            break;
                        default:
                            waitLength = 0;
                            break;
                    }
                    yield return new WaitForSeconds(waitLength);
                }

            }

        }


        /// <summary>
        /// 移動演出
        /// </summary>
        IEnumerator execMovePlay()
        {
            // Starts move tweens only for images and the camera whose first move step has a
            // positive moveTime, and returns without waiting for them. Entries without moves were
            // already placed by setViewDataExec.
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execMovePlay;

            avgViewImageData st;
            //背景
            for (int i = 0; i < stage.bgimage.Count; i++ )
            {
                st=stage.bgimage[i];
                if (st == null) continue;

                if (stage.bgimage[i].moveData.Count > 0)
                {
                    if (st.moveData[0].moveTime > 0.0f)
                    {
                        // st.id selects the stage slot, so it must be a valid index into
                        // bgSprites.
                        BackStage.bgSprites[st.id].setMoveTween(st);
                    }
                }
            }
            //キャラ
            for (int i = 0; i < stage.mainimage.Count; i++)
            {
                if (stage.mainimage[i] == null) continue;
                if (stage.mainimage[i].moveData.Count > 0)
                {
                    st = stage.mainimage[i];
                    if (st.moveData[0].moveTime > 0.0f)
                    {
                        // A character with a move also gets a colour tween on the sub sprite at
                        // the same id.
                        CharsStage.Sprites[st.id].setMoveTween(st);
                        CharsStage.subSprites[st.id].setColorTween(st);
                    }
                }
            }

            //カメラ
            if (( stage.camrrapos.moveData !=null )&&
                ( stage.camrrapos.moveData.Count > 0) &&
               (stage.camrrapos.moveData[0].moveTime > 0.0f)
               )
            {
                MainCamera.moveControl.setCamMoveTween(stage.camrrapos);
                Debug.Log("stage.camrrapos.moveData.Count= " + stage.camrrapos.moveData.Count);
            }

            yield break;
        }


        //音声演出
        IEnumerator execSoundPlay(bool s)
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execMovePlay;

            for (int i = 0; i < stage.audio.sound.Count; i++)
            {
                if (!stage.audio.sound[i].isEmpty())
                {
                    // A stop marker in any slot stops sound playback instead of playing a file.
                    if (stage.audio.sound[i].CheckStop())
                    {
                        CoreSystem.SoundManager5.Instance.StopSound();
                    }
                    else
                    {
                        Debug.LogFormat("execSoundPlay({0}/{1})= {2}", s, stage.audio.sound[i].file, stage.audio.sound[i].delay);
                        if (!s)
                        {
                            if (stage.audio.sound[i].delay == 0f)
                            {
                                CoreSystem.SoundManager5.Instance.PlaySound("sfx" + i, stage.audio.sound[i].file, 0f);
                            }
                        }
                        else
                        {
                            CoreSystem.SoundManager5.Instance.PlaySound("sfx" + i, stage.audio.sound[i].file, stage.audio.sound[i].delay);
                        }
                    }
                }
            }
            // With a file set, the ambient track is played or stopped by its own data. Otherwise it
            // is always stopped.
            if (!stage.audio.atoms.isEmpty()) {
                if (stage.audio.atoms.CheckStop())
                {
                    CoreSystem.SoundManager5.Instance.StopAtoms();
                }
                else
                {
                    CoreSystem.SoundManager5.Instance.PlayAtoms(stage.audio.atoms.file);
                }
            }
            else {
                CoreSystem.SoundManager5.Instance.StopAtoms();
            }

            yield break;
        }
        
        /// <summary>
        /// Hides the fix-effect overlay once a transition fade has finished.
        /// </summary>
        private void execTransSceneEnd() {
            avgUiBase.CanvasFixEffect.enabled=false;
        }

        
        //制御モデルからシーン移動
        IEnumerator execTransSceneLoad()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execTransScene;

            RawImage fixe = avgUiBase.CanvasFixEffect;

            if (controlData.onLoaded)
			{
				m_fontRawTexture.color = new Color(1f, 1f, 1f, 1f);
				m_fontRawTexture.enabled = true;
				m_fontRawTexture.DOFade(0f, 1f)
					.SetEase(Ease.Linear)
					.OnComplete(execTransSceneEnd);
            
                yield return new WaitForSeconds(1.1f);
				
				m_fontRawTexture.enabled = false;
            }

            yield break;
        }

        /// <summary>
        /// Fades the captured previous frame away over the cut's fixdis_time, revealing the new
        /// images beneath. With fixdis_time 0.5 the wait is 0.6 s, so the fade has finished before
        /// the overlay is disabled.
        /// </summary>
        IEnumerator execTransScene()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.execTransScene;

            // Kills any tweens still running on the fix-effect overlay's transform before the new
            // fade starts.
            avgUiBase.CanvasFixEffect.transform.DOKill();

            ((RenderTexture)m_fontRawTexture.texture).DiscardContents();
            RawImage fixe = avgUiBase.CanvasFixEffect;
            m_fontRawTexture.color = new Color(1f, 1f, 1f, 1f);
            m_fontRawTexture.enabled = true;
            m_fontRawTexture.DOFade(0f, stage.effect.fixdis_time)
                .SetEase(Ease.Linear);
            yield return new WaitForSeconds(stage.effect.fixdis_time+0.1f);
            m_fontRawTexture.enabled = false;

            execTransSceneEnd();
        }

        IEnumerator snapScreen()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.snapScreen;

            yield return new WaitForEndOfFrame();

            RawImage fixe = avgUiBase.CanvasFixEffect;

            if (string.IsNullOrEmpty(stage.effect.fixeffect))
            {
                Camera sc = MainCamera.GetComponent<Camera>();
                Graphics.Blit(m_backRawTexture.texture, (RenderTexture)m_fontRawTexture.texture);
            }
            m_fontRawTexture.color = new Color(1f, 1f, 1f, 1f);
            m_fontRawTexture.enabled = true;
        }


        /// <summary>
        /// Copies the back image into the front render texture, capturing the stage as it is before
        /// this cut's images are applied. It copies only when the cut names no fixed effect.
        /// </summary>
        void snapScreen2() {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.snapScreen;

            RawImage fixe = avgUiBase.CanvasFixEffect;

            if (string.IsNullOrEmpty(stage.effect.fixeffect))
            {
                Graphics.Blit(m_backRawTexture.texture, (RenderTexture)m_fontRawTexture.texture);
            }
        }

        /// <summary>
        /// AVG再生.非同期処理用
        /// </summary>
        IEnumerator execSceneView()
        {
            //初期化処理
            setViewDataInitExec();
            //１フレーム進める
            yield return 0;

            // A CheckKeys result of true stops skip or auto mode before this cut reads the mode.
            if (avgUiBase.CheckKeys())
            {
                onStopMode();
            }

            m_SkipSnap = AvgDataControl.isSkipModes;

            // Skip mode also silences voice, ambient and sound at each cut. Both skip and auto
            // show the skip wait UI, and the default shows none.
            switch (AvgDataControl.skipModes)
            {
                case AvgDataControl.skipModeStatus.skiping:
                    CoreSystem.SoundManager5.Instance.StopVoice();
                    CoreSystem.SoundManager5.Instance.StopAtoms();
                    CoreSystem.SoundManager5.Instance.StopSound();

                    avgUiBase.onClickSkipWait();
                    break;

                case AvgDataControl.skipModeStatus.auting:
                    avgUiBase.onClickSkipWait();
                    break;
                default:
                    avgUiBase.NoneWaits();
                    break;
            }

            // The snapshot is taken on every cut. The overlay is shown at full opacity only when a
            // fade will follow, hiding the image change underneath.
            snapScreen2();
            if (stage.effect.fixdis_enabled && !m_SkipSnap && !m_stageSkip && options.MoveActionEnable)
            {
                Debug.Log(AvgDataControl.stageStatus);
                m_isShot = true;
                m_fontRawTexture.color = new Color(1f, 1f, 1f, 1f);
                m_fontRawTexture.enabled = true;
            }
            else
            {
                m_isShot = false;
            }

                    // Images, camera, lights and window are applied only for cuts that draw and
                    // are not skipped.
                    if (m_stageDraws && !m_stageSkip)
                    {
                        yield return StartCoroutine(setViewDataExec());

                        Debug.Log("setViewDataExec=> " + AvgDataControl.stageStatus);
                    }

            // A fresh load takes priority over the cut's own transition. Otherwise the fade runs
            // only if the overlay was armed above and the cut still draws.
            if (controlData.onLoaded)
            {
                yield return StartCoroutine(execTransSceneLoad());

                Debug.Log(AvgDataControl.stageStatus);
            }
            else
            if (stage.effect.fixdis_enabled && m_stageDraws && !m_stageSkip && !m_SkipSnap && options.MoveActionEnable && m_isShot)
            {
                yield return StartCoroutine(execTransScene());
                Debug.Log("----->" + AvgDataControl.stageStatus);
            }
            else
            {
                // With no transition, both overlays are made clear and disabled so nothing from
                // earlier cuts covers the stage.
                m_fontRawTexture.color = new Color(0f, 0f, 0f, 0f);
                m_fontRawTexture.enabled = false;
                avgUiBase.CanvasFixEffect.color = new Color(0f, 0f, 0f, 0f);
                avgUiBase.CanvasFixEffect.enabled=false;
                Debug.Log("=====>"+AvgDataControl.stageStatus);
            }

            // Sound is not played while skipping or on skipped cuts.
            if (!m_SkipSnap && !m_stageSkip)
            {
                yield return  StartCoroutine(execSoundPlay(options.MoveActionEnable));
            }

            //描写テーブルから演出テーブル 
            if (!m_SkipSnap && !m_stageSkip && options.MoveActionEnable)
            {
                yield return StartCoroutine(execMovePlay());
                yield return new WaitForSeconds(stage.preWait);
                Debug.Log("execMovePlay=> "+AvgDataControl.stageStatus);
            }

            // Cleared here so the load fade runs only for the first cut after loading.
            controlData.onLoaded = false;
            
            // Clears auto state left from the previous cut before execViewTxt sets new values.
            onResetAutoMode();

            // A choice cut stops skipping when skipModeSelect is on, then waits for onSelected
            // instead of a click.
            if (stage.select_enable)
            {
                //スキップで選択肢
                if (options.skipModeSelect) {
                    onStopMode();
                }

                yield return StartCoroutine(execViewSelector());
                
                Debug.Log(AvgDataControl.stageStatus);
                avgUiBase.onClickSelectWait();
            }
            else
            {

                // Cuts with no window, no text or marked skipped advance at once. The next
                // execSceneView starts with a one-frame yield.
                if (!stage.window_enable || string.IsNullOrEmpty(stage.window.text) || m_stageSkip)
                {
                    onNexts();
                    yield break;
                }

                if (!m_SkipSnap)
                {
                    if (AvgDataControl.isAutoModes)
                    {
                        avgUiBase.onClickAutoWait();
                    }
                    else
                    {
                        avgUiBase.onClickTextWait();
                    }
                }

                // Guards against starting a second typing coroutine while one is running.
                if (!m_isTextView)
                {
                    coroutineMethod = execViewTxt();
                    yield return StartCoroutine(coroutineMethod);
                    coroutineMethod = null;
                    Debug.Log("execViewTxt=> " + AvgDataControl.stageStatus);
                }

                // Chooses how the cut is left: skip advances on the next UpdateLoop, auto starts
                // the timer or voice wait, and otherwise the cut waits for a click.
                if (AvgDataControl.isSkipModes)
                {
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickSkip;
                }
                else
                if (AvgDataControl.isAutoModes)
                {
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.autoWaits;
                    onStartAutoMode();
                }
                else
                {
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                    avgUiBase.onClickWait();
                }
            }
        }

        /// <summary>
        /// AutoModeの際にnext()を発行する
        /// </summary>
        /// <returns>The timeout.</returns>
        IEnumerator automodeTimeout()
        {
            m_autoModeWaitStartCount = 0f;

            yield return new WaitForSeconds(m_autoModeExecTime);
            
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.automodeTimeout;
            onNexts();
        }
        
        /// <summary>
        /// 初期設定
        /// </summary>
        private void setViewDataInitExec()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.setViewDataInitExec;

            m_stageSkip = false;
            m_stageDraws = true;

            if (cutdata.cuts.Count > controlData.indexNum)
            {
                stage = cutdata.cuts[controlData.indexNum];

                // Only a non-empty tag replaces the stored one, so untagged cuts keep the last
                // scene tag for skip checks.
                if (!string.IsNullOrEmpty(stage.fileTag) && _tagBuff != stage.fileTag)
                {
                    _tagBuff = stage.fileTag;
                }

                // A control cut is skipped regardless of its content. setViewDataInitExecNormal
                // can also set the skip flag.
                m_stageSkip = stage.controlCut;

                m_stageDraws = setViewDataInitExecNormal(stage);
            }
            else
            {
                m_stageDraws = false;
                m_stageSkip = false;
            }
        }

        /// <summary>
        /// Copies the cut's subtitle and jump targets into the shared data, runs its Pre event, and
        /// checks for a scene skip. It returns false when the scene is skipped, so nothing is
        /// drawn.
        /// </summary>
        private bool setViewDataInitExecNormal(avgViewControlData st)
        {
            bool flag = true;

            GameDatas.Instance.rootManagerSave.SaveSubName = st.subTitle;
            // These overwrite any earlier jump, and cutsNext acts on them after this cut ends.
            controlData.jumplabel = st.jumplabel;
            controlData.jumpfile = st.jumpfile;

            //jumpラベルが乗っている事が多いので先に行う
            if (st.preEvent != null)
            {
                // The Pre event's result picks a jump label from the event's label list. -1 or any
                // value outside the list keeps the cut's own label.
                int n = executeEvent(st.preEvent, coreEventClassBase.EventType.Pre,-1);
                if ((n > -1) && (n < st.preEvent.label.Count))
                {
                    controlData.jumplabel = st.preEvent.label[n];
                }
            }

            if (!string.IsNullOrEmpty(controlData.jumplabel))
            {
                Debug.Log("setViewDataExec.controlData.jumplabel= " + controlData.jumplabel);
            }

            // A scene is skipped when sceneSkipCheck returns true for the current tag, unless the
            // cut is a choice or recollection mode is on. All audio stops and the jump notice is
            // shown.
            if (systemData.sceneSkipCheck(_tagBuff, options) && !st.select_enable && !AvgDataControl.sceneRecollectionMode)
            {
                flag = false;
                m_stageSkip = true;

                CoreSystem.SoundManager5.Instance.StopAll();

                string wk = string.Empty;
                // The notice reads save name, a space, then subtitle when a subtitle exists, and
                // is empty otherwise.
                if (GameDatas.Instance.rootManagerSave.SaveSubName != string.Empty)
                {
                    wk = "" + GameDatas.Instance.rootManagerSave.SaveName + " " + GameDatas.Instance.rootManagerSave.SaveSubName;
                }

                avgUiBase.ShowSceneJump(true,wk);

                AvgDataControl.stageStatus = AvgDataControl.StageStatus.sceneSkip;
            }
            else
            {
                avgUiBase.ShowSceneJump(false, string.Empty);
            }


            // Skip mode stops at a windowed text line whose GetReadLog is false, when skipping is
            // active and skipModeType is off.
            if (st.window != null
                && st.window_enable 
                && !string.IsNullOrEmpty(st.window.text)
                && !systemData.GetReadLog(controlData.filename, controlData.indexNum)
                && !options.skipModeType
                && AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.skiping)
            ) {
                //余計なスキップを中断させる
                onStopMode();
            } 
			
			return flag;
        }
        /// <summary>
        /// 当該AVGデータをもとに画像を設定
        /// </summary>
        IEnumerator setViewDataExec()
        {
            AvgDataControl.stageStatus = AvgDataControl.StageStatus.setViewDataExec;

            bool isA = m_SkipSnap || !options.MoveActionEnable;
            if (stage != null)
            {
                for (int i = 0; i < stage.bgimage.Count; i++)
                {
                    // Backgrounds whose path contains savedImageDir are logged by file name
                    // without extension, so ".../saved/room01.png" is logged as "room01" when
                    // savedImageDir is "saved".
                    if (stage.bgimage[i].image.IndexOf(options.savedImageDir) != -1)
                    {
                        systemData.SetImageLog(Path.GetFileNameWithoutExtension(stage.bgimage[i].image));
                    }
                }

                BackStage.SetBGSprite(stage.bgimage,false, isA);
                CharsStage.SetSubSprite(stage.subimage, false, isA);
                CharsStage.SetSprite(stage.mainimage, false, isA);
                // With move actions on and no skip, the camera goes through updateCam2Transform.
                // Otherwise setData2Transform applies the data.
                if (!isA)
                {
                    MainCamera.moveControl.updateCam2Transform(stage.camrrapos);
                }
                else
                {
                    MainCamera.moveControl.setData2Transform(stage.camrrapos);
                }
                
                // Passing null when the cut has no camera effect clears any effect from earlier
                // cuts.
                if (stage.effect.cam_efx_enable)
                {
                    MainCamera.SetCameraEfx(stage.effect);
                }
                else
                {
                    MainCamera.SetCameraEfx(null);
                }

                //ライト系

                //ポイント
                if (BackStage.Pointlight != null) {
                    BackStage.Pointlight.lights.enabled = stage.lights.point.enable;
                    if (stage.lights.point.enable) {
                        BackStage.SetPointlight(stage.lights.point);
                    }
                }
                //spotL
                if (BackStage.SpotlightL != null) {
                    BackStage.SpotlightL.lights.enabled = stage.lights.spotL.enable;
                    if (stage.lights.spotL.enable) {
                        BackStage.SetSpotlight(SpotSide.Left,stage.lights.spotL);
                    }
                }
                //spotR
                if (BackStage.SpotlightR != null) {
                    BackStage.SpotlightR.lights.enabled = stage.lights.spotR.enable;
                    if (stage.lights.spotR.enable) {
                        BackStage.SetSpotlight(SpotSide.Right, stage.lights.spotR);
                    }
                }
                //direct
                if (BackStage.DirectLight != null) {
                    BackStage.DirectLight.lights.enabled = stage.lights.direct.enable;
                    if (stage.lights.direct.enable) {
                        BackStage.SetDirectLight(stage.lights.direct);
                    }
                }

                //UI系
                if (stage.window != null)
                {
                    avgUiBase.CanvasFixImage.enabled=stage.window.fiximage_enable;
                    avgUiBase.CanvasWindow.SetFaceImage(stage.window.faceimage, imagemode, stage.window.faceimage_enable);

                    if (stage.window_enable)
                    {
                        avgUiBase.windowShow();
                        avgUiBase.CanvasWindow.SetWindowImage(stage.window.windowimage, imagemode);
                    }
                    else
                    {
                        avgUiBase.windowHide();
                    }
                }
                else
                {
                    avgUiBase.windowHide();
                }
            }
            //BGMどちらもこっちにする

            if (m_SkipSnap)
            {
                CoreSystem.SoundManager5.Instance.StopPlayBgmSkip(stage.audio.bgm.file);
            }
            else
            {
                CoreSystem.SoundManager5.Instance.StopPlayBgm(stage.audio.bgm.file);
            }

            // Applies a voice stop marker here as well, so it takes effect on cuts whose text is
            // never shown.
            if (stage.audio.voice.CheckStop())
            {
                CoreSystem.SoundManager5.Instance.StopVoice();
            }


            yield break;
        }

        /// <summary>
        /// Starts the auto wait count from zero. UpdateLoop then times it against
        /// m_autoModeExecTime.
        /// </summary>
        public void onStartAutoMode()
        {
            m_autoModeWaitStartCount = 0f;

            AvgDataControl.stageStatus = AvgDataControl.StageStatus.autoWaits;
        }

        /// <summary>
        /// Also zeroes the wait time and the voice flag, so each text cut must set them again in
        /// execViewTxt.
        /// </summary>
        public void onResetAutoMode()
        {
            m_autoModeWaitStartCount = 0f;

            m_autoModeExecTime = 0f;

            m_autoModeIsVoice = false;
        }

        /// <summary>
        /// True only when skipModeType is off and the current cut's SetReadLog result was false.
        /// </summary>
        public bool TestSkipMode()
        {
            return !options.skipModeType && !m_logSetter;
        }

        /// <summary>
        /// Turns on skip mode and silences voice, ambient and sound. A cut waiting for a click is
        /// moved to clickSkip so UpdateLoop advances it, and text being typed is finished. It
        /// always returns true.
        /// </summary>
        public bool onSkipMode()
        {
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.start);

            //音声ストップ
            CoreSystem.SoundManager5.Instance.StopVoice();
            CoreSystem.SoundManager5.Instance.StopAtoms();
            CoreSystem.SoundManager5.Instance.StopSound();


            avgUiBase.onClickSkipWait();


            if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickWaits)
            {
                AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickSkip;
            }

            else if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.execViewTxt)
            {
                onSkipText();
            }
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.skiping);
            return true;
        }
        
        /// <summary>
        /// Enters auto mode by advancing past the current cut right away. The mode becomes auting
        /// before execSceneView reads it after its one-frame yield. It always returns true.
        /// </summary>
        public bool onAutoMode()
        {
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.start);
            avgUiBase.onClickAutoWait();

            onNexts();

            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.auting);
            return true;
        }

        

        /// <summary>
        /// Leaves skip or auto mode, returning the current cut to waiting for a click, and ends
        /// with the mode reset to stndby. It does nothing when the mode is stop or stndby.
        /// </summary>
        public void onStopMode()
        {
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stop) || AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.stndby))
            {
                return;
            }

            avgUiBase.resetAutoSkip();
            Debug.Log("AvgDataControl.skipModeControlStatus.onStopMode");
            // In auto mode, text being typed finishes at once and the cut then waits for a click.
            // A cut already in its auto wait is switched to a click wait.
            if (AvgDataControl.TestSkipModes(AvgDataControl.skipModeStatus.auting))
            {

                AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stop);
                onResetAutoMode();

                if (m_isTextView)
                {
                    avgUiBase.onClickTextWait();
                    m_onTextView_skip = false;
                }
                else
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.autoWaits)
                {
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                    avgUiBase.onClickWait();
                }
            }
            else
            {
                // In skip mode, only a cut about to be skipped is turned back into a click wait.
                if (AvgDataControl.stageStatus == AvgDataControl.StageStatus.clickSkip)
                {
                    AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stop);
                    AvgDataControl.stageStatus = AvgDataControl.StageStatus.clickWaits;
                    avgUiBase.onClickWait();
                }
            }
            //フラグデータリセット
            AvgDataControl.SetSkipModes(AvgDataControl.skipModeStatus.stndby);
        }

        /// <summary>
        /// Ends execViewTxt's typing wait, which then completes the text at once.
        /// </summary>
        public void onSkipText()
        {
            m_onTextView_skip = false;
        }

        /// <summary>
        /// Returns testMode without calling anything for Pre and Post events whose testMode is
        /// above -1. Otherwise it calls the named function with the cut data, stage, sel, option
        /// and type. The result is -1 when no function name is set.
        /// </summary>
        public int executeEvent( avgViewCallbackEventData ev, coreEventClassBase.EventType tp,int sel)
        {
            //再生タイミング
            int retNum= -1;

            if( tp != coreEventClassBase.EventType.Select && ev.testMode> -1 ) {
                retNum = ev.testMode;
            }
            else {
                if( !string.IsNullOrEmpty(stage.preEvent.func) ) {
                    Debug.Log("executeEvent(" + ev.func + "[" + ev.option + "])= " + retNum);
                    if( tp==coreEventClassBase.EventType.Select ) {
                        if( ev.testMode>-1 ) {
                            sel = ev.testMode;
                        }
                    }
                    retNum = m_avgEventUser.callFunction(ev.func, new object[] { cutdata, stage, sel , ev.option , tp}, null );
                }
            }
            return retNum;
        }

        /// <summary>
        /// 演出をスキップして次の文章へ送る
        /// </summary>
        public void onNexts()
        {
            if (!options.MoveActionEnable)
            {
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTweenNext();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTweenNext();
                }

                MainCamera.moveControl.stopTweenNext();
            }
            else
            {
                for (int i = 0; i < BackStage.bgSprites.Length; i++)
                {
                    BackStage.bgSprites[i].stopTween();
                }
                for (int i = 0; i < CharsStage.Sprites.Length; i++)
                {
                    CharsStage.Sprites[i].stopTween();
                }

                MainCamera.moveControl.stopTween();
            }

            onCutsEnd();


        }


        /// <summary>
        /// Avg再生の終了
        /// </summary>
        public void onCutsEnd()
        {
            if (stage != null && stage.preEvent != null)
            {
                executeEvent(stage.preEvent, coreEventClassBase.EventType.Post, -1);
            }

            controlData.indexNum++;
            cutsNext();
        }


        #endregion

        /// <summary>
        /// Avgの開始
        /// </summary>
        IEnumerator cutsStart()
        {
            Debug.Log("cutsStart");
            CoreSystem.SoundManager5.Instance.StopVoice();

            CoreSystem.SoundManager5.Instance.StopAtoms();

            CoreSystem.SoundManager5.Instance.StopSound();
            
            //シーン開始前スキップ解除。ジャンプ禁止場所なので
            if (options.skipModeScene)
            {
                onStopMode();
            }

            switch (AvgDataControl.skipModes)
            {
                case AvgDataControl.skipModeStatus.skiping:
                    avgUiBase.onClickSkipWait();
                    
                    break;
                case AvgDataControl.skipModeStatus.auting:
                    avgUiBase.onClickSkipWait();
                    break;
                default:
                    avgUiBase.NoneWaits();
                break;
            }


            //RootManager　が該当シーンだったらロードSceneで移動
            if (controlData.jumplabel == "scene")
            {
                SceneManager.LoadScene(controlData.filename);
                yield break;
            }

            // With r18mode 1, the "_@" variant is tried first, so "ch01" loads "ch01_@". The plain
            // file is the fallback when that gives null.
            cutdata = null;
            //R18モードでロード
            if (GameDatas.Instance.userData.r18mode == 1)
            {
                Debug.Log("拡張シナリオの読み込み= " + controlData.filename);
                string fn = controlData.filename;
                if (!fn.Contains("_@")) {
                    fn += "_@";
                }
                cutdata = onLoadBytes(fn, scenariomode);
            }

            if (cutdata == null)
            { 
                cutdata = onLoadBytes(controlData.filename, scenariomode);
            }
            
            if (cutdata == null)
            {
                Debug.LogError(controlData.filename + "が読み込めなかったか他の原因");
                yield break;
            }


            Debug.Log("スタートインデックス= " + controlData.indexNum);
            Debug.Log("cutsStart.jumplabel= " + controlData.jumplabel);

            // A start index past the end is clamped to the last cut, so 10 cuts and index 12 give
            // 9.
            controlData.indexMax = cutdata.cuts.Count;

            if (controlData.indexNum >= controlData.indexMax)
            {
                controlData.indexNum = controlData.indexMax - 1;
            }

            Debug.Log("OnLoadEvent= " + cutdata.fileEvent);
            // The file's Load event runs before the first cut, with no stage and sel -1.
            if (!string.IsNullOrEmpty(cutdata.fileEvent))
            {
                m_avgEventUser.callFunction(cutdata.fileEvent, new object[] { cutdata, null, -1, null, coreEventClassBase.EventType.Load }, null);
            }

            cutsNext();
        }

        /// <summary>
        /// Decides what follows the current cut. It handles the save tag, QUIT, call and return,
        /// then resolves a label or file jump. It starts the next cut, or ends playback when the
        /// index runs past the cuts.
        /// </summary>
        public void cutsNext()
        {
            CoreSystem.SoundManager5.Instance.StopVoiceCheck(options.VoiceCutEnable);

            Debug.Log("cutsNext= " + controlData.indexNum + " / " + cutdata.count);
            // Empties the window so the previous line does not show while the next cut sets up.
            avgUiBase.CanvasWindow.SetText(string.Empty, string.Empty);
            Debug.Log("controlData.jumpfile= " + controlData.jumpfile);
            Debug.Log("controlData.jumplabel= " + controlData.jumplabel);
            // A cut whose fileTag contains "saveTagControl;" updates the scene skip record.
            if( stage != null && stage.fileTag.IndexOf("saveTagControl;")!= -1) {
                //セーブポイント更新
                systemData.sceneSkipSave(stage.fileTag, options);
            }

            // QUIT clears the label and ends playback through cutsEnd.
            if (controlData.jumplabel == "QUIT")
            {
                controlData.jumplabel = string.Empty;
                cutsEnd();
                return;
            }

            if (stage != null)
            {
                // Call 1 pushes the file and the already incremented index, so a return resumes
                // after the calling cut. Call 2 pops a frame and jumps there through a file jump.
                // The marker is set back to 0 on the cut data in memory.
                if (stage.controlCall == 1)
                {
                    controlData.stackCall(controlData.filename, controlData.indexNum);
                    stage.controlCall = 0;
                }
                else if (stage.controlCall == 2)
                {
                    avgDataControlUser.CALLSTACKS sta = controlData.returnCall();
                    controlData.jumpfile = sta.file;
                    controlData.indexNum = sta.index;
                    stage.controlCall = 0;
                }
            }

            // The label is looked up in the cut data currently loaded. With a file jump pending, it
            // is kept and looked up once the new file is loaded.
            if (!string.IsNullOrEmpty(controlData.jumplabel) && string.IsNullOrEmpty(controlData.jumpfile))
            {
                controlData.indexNum = seekLabelIndex(controlData.jumplabel);
                controlData.jumplabel = string.Empty;
            }

            if (!string.IsNullOrEmpty(controlData.jumpfile))
            {
                controlData.filename = controlData.jumpfile;
                controlData.jumpfile=string.Empty;

                // The new file starts at its jump label if one is set, else at the indexNum above.
                StartCoroutine(cutsStart());
            }
            else
            { 
                // Plays the next cut while the index is in range. Otherwise playback ends.
                if (cutdata.cuts.Count > controlData.indexNum)
                {
                    StartCoroutine(execSceneView());
                }
                else
                {
                    cutsEnd();
                }
            }
            
        }

        /// <summary>
        /// Fades the BGM over 1 s and hands control to the root manager with the last cut's jump
        /// option.
        /// </summary>
        public void cutsEnd()
        {
            Debug.Log("RootManagerEnd -> " + stage.jumpOtption);
            CoreSystem.SoundManager5.Instance.StopBgmFadeCut(1f);
            RootManagers.RootManager.nextRootNode(stage.jumpOtption);
            RootManagers.RootManager.GoRootNode();
        }
        
        /// <summary>
        /// Any label starting with "Begin" maps to cut 0, so "Begin2" gives 0. Other labels give
        /// the first cut with that labelname, or 0 when none matches.
        /// </summary>
        public int seekLabelIndex(string l)
        {
            if (l.IndexOf("Begin")==0) {
                return 0;
            } else {

                int numBuff = cutdata.cuts.FindIndex(a => a.labelname == l);
                if (numBuff == -1)
                {
                    numBuff = 0;
                }
                Debug.Log("seekLabelIndex(" + l + ")=" + numBuff);
                return numBuff;
            }
        }

        #region Resouces Checker

        /// <summary>
        /// Loads "scenario/" plus the name from Resources. An empty name returns null.
        /// </summary>
        public avgViewControlRoot onLoadResBytes(string fn)
        {
            if (!string.IsNullOrEmpty(fn))
            {
                string resFn = "scenario/" + fn;

                avgViewControlRoot aa = BinaryLoad.LoadFromBinaryResources<avgViewControlRoot>(resFn);

                Debug.Log("onLoadResBytes(" + aa.cuts.Count + ")=" + resFn);
                return aa;
            }
            Debug.Log("onLoadResBytes.unloding");
            return null;
        }

        /// <summary>
        /// シナリオのロード処理： 外部設定をロード開始 ＞＞ Resourcesロード では無くなった
        /// </summary>
        /// <returns>The load bytes.</returns>
        /// <param name="fn">Fn.</param>
        public avgViewControlRoot onLoadBytes(string fn,BinaryLoad.LoadType md)
        {
            if (!string.IsNullOrEmpty(fn))
            {
                string fn2 = fn + ".bytes";

                string dir0 = options.loadDataDir + "/" + fn2;

                avgViewControlRoot aa = null;
                Debug.Log("onLoadBytes.シナリオロード開始= " + fn2);

                string dir1;
                dir1 = Application.streamingAssetsPath + "/"+ dir0;

                aa = BinaryLoad.LoadFromBinaryFileZip<avgViewControlRoot>(dir1);

                if (aa != null) {
                    Debug.Log("StreamingAssets.ロード= "+dir1 + "->" +aa.cuts.Count);
                } else {
                    Debug.Log("シナリオがロードできませんでした= " + dir0+aa);
                }

                return aa;

            }

            return null;
        }


        #endregion
    }
}
