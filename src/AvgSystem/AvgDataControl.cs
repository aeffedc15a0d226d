/*
 * Acts as the top-level scenario controller. It holds the background, character, camera, UI and
 * data-model components, and it exposes static flags that other scripts read, such as the stage
 * status, the skip and auto control flags and the scene recollection flag. Awake puts up an opaque
 * black overlay, clears every stage to a blank state and then registers itself with the data
 * model; StartAvg later applies the window alpha and starts playback. The skip state lives in a
 * private static field that only SetSkipModes writes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AvgSystem
{
    //シナリオ全体を管理するクラス

    public class AvgDataControl : ComponentsBase
    {
        [SetComponent("BackStageHandler")]
        public AvgBackStageHandler BackStage ;
        [SetComponent("CharsStageHandler")]
        public AvgCharsStageHandler CharsStage ;
        [SetComponent("MainCameraHandler")]
        public AvgMainCameraHandler MainCamera ;
        [SetComponent("UiControl")]
        public AvgUiControl avgUiBase ;

        //イベント状況を各スクリプトが参照可能にする
        public enum StageStatus{
            //--------------------------------------------
            start,
            //--------------------------------------------
            //プレイヤー入力待ちの状態
            clickWaits,
            //--------------------------------------------
            //txtタグのDrowExecが実行中の状態
            execViewTxt,
            //--------------------------------------------
            //Selectorタグの選択肢が画面に表示された状態
            execViewSelector,
            //--------------------------------------------
            //animeタグの処理実行中の状態
            execAnimePlay,
            //--------------------------------------------
            //moveタグの処理実行中の状態
            execMovePlay,
            //--------------------------------------------
            //あるシーンから他のシーンへのトランジション中の状態
            execTransScene,
            //--------------------------------------------
            //シーン停止中のスナップ状態
            //UI画面がシーン上に固定される状態
            snapScreen,
            //--------------------------------------------
            //自動送り実行中のタイムアウトイベントが待っている状態
            automodeTimeout,
            //--------------------------------------------
            setViewDataInitExec,
            //--------------------------------------------
            setViewDataExec,
            //--------------------------------------------
            //スキップ実行中にシーンが変わる状態
            sceneSkip,
            //--------------------------------------------
            //スキップ実行中にユーザがクリックした状態
            clickSkip,
            //--------------------------------------------
            //自動送り実行中にユーザがクリックした状態
            autoWaits,
        };

        public enum skipModeControlStatus{
            stndby,
            auto,
            skip,
            stop,
            exec,
        };

        public enum skipModeStatus{
            stndby,
            start,
            starting,
            auting,
            skiping,
            stop,
            stoping,
            init,
        };

        /// <summary>
        /// Because it is static, one status is shared by all scripts and by every instance of this
        /// class.
        /// </summary>
        public static StageStatus stageStatus = StageStatus.start;

        public StageStatus v_stageStatus = StageStatus.start;

        public AvgOptionDataSet options;

        public static bool skipMode;
        private static skipModeStatus _skipModes;
        public static bool skipModeControls;
        public static bool autoModeControls;
        public static bool sceneRecollectionMode;

        public bool v_skipMode;
        public skipModeStatus v_skipModes;
        public skipModeControlStatus v_autoMode;
        public bool v_sceneRecollectionMode;

        [SetComponent("avgPlayer")]
        public AvgDataModel avgDataModel;

        public static skipModeStatus skipModes{
            get{return _skipModes;}
        }

        /// <summary>
        /// isSkipModes and isAutoModes are true only for skiping and auting; starting, stoping and
        /// the other states count as neither.
        /// </summary>
        public static bool TestSkipModes(skipModeStatus s){
            return _skipModes == s;
        }

        public static void SetSkipModes(skipModeStatus s){
            _skipModes = s;
        }

        public static bool isSkipModes{
            get{return _skipModes == skipModeStatus.skiping;}
        }

        public static bool isAutoModes{
            get{return _skipModes == skipModeStatus.auting;}
        }

        public override void ResetControlComponents(){
            SetControlComponents();
        }

        public override void SetControlComponents(){
        }

        /// <summary>
        /// The overlay color is made opaque black and enabled before the stages are cleared.
        /// SetControl runs last, so the data model receives a controller whose stages are already
        /// blank.
        /// </summary>
        void Awake(){
            avgUiBase.CanvasFixEffect.color = new Color(0f, 0f, 0f, 1f);
            avgUiBase.CanvasFixEffect.enabled = true;
            BackStage.SetClear();
            CharsStage.SetClear();
            MainCamera.SetClear();
            avgUiBase.SetClear();
            avgUiBase.NoneWaits();
            avgUiBase.windowHide();
            avgDataModel.SetControl(this);
        }

        void Start () {
        
        }

        void Update () {
        
        }

        /// <summary>
        /// Overwrites every pixel with black, and Apply uploads the change; GetPixels needs a
        /// readable texture.
        /// </summary>
        public void FillColor (Texture2D t) {
            Color[] cl = t.GetPixels ();
            for(int i = 0; i < cl.Length; i++) {
                cl [i] = Color.black;
            }
            t.SetPixels (cl);
            t.Apply ();
        }

        /// <summary>
        /// Reads windowAlpha from the data model's options, not from this component's options
        /// field, and applies it before playback begins.
        /// </summary>
        public void StartAvg(){
            avgUiBase.SetWindowAlpha(avgDataModel.options.windowAlpha);
            avgDataModel.onStartAvg();
        }

        /// <summary>
        /// Clears only the two control flags; the skip state tested by isSkipModes and isAutoModes
        /// is left as it is.
        /// </summary>
        public static void ResetAutoSkip(){
            autoModeControls = false;
            skipModeControls = false;
        }
    }
}
