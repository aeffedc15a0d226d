/*
 * Runs the battle command menu: it enables, disables and hides the command buttons, and turns each
 * button click into a numeric commandMode that the rest of the battle code can read. Every click
 * handler disables the buttons, closes any button tooltip and plays a sound. The status list is
 * created empty in Start, but SetTarget and ViewTarget index up to 11, so it needs twelve
 * StatusControl objects before either is called. Entries 0–5 are one side's formations and entries
 * 6–11 the other's.
 */
using UnityEngine;
using CoreSystem;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DataSet;
using System.Linq;
using UnityEngine.EventSystems;

namespace BattleSystem {
    public class BattleUiHandler : ComponentsBase {
        #region Serialize.
        [SerializeField] List<GameObject> buttons;
        [SerializeField] BattleControl m_battleController;
        [SerializeField] BattleCalc bc;
        [SerializeField] AudioClip click;
        [SerializeField] AudioClip cancel;
        [SerializeField] List<GameObject>tacticsHelp;
        GameObject helpView;
        public GameObject buttonHelp;
        public List<GameObject> status;
        GameObject unitViewer;
        #endregion

        #region System.
        /// <summary>
        /// Command chosen by the last click: 0 win skip, 1 escape, 2 information, 3 tactics set, 4
        /// battle start, 5 cancel player tactics, 7 enemy tactics; -1 until a command is picked.
        /// </summary>
        public int commandMode = -1;
        public int target = -1; //標的になった師団
        #endregion

        void Awake(){
            unitViewer = GameObject.Find( "CanvasUnitViewer" );
        }

        /// Use this for initialization
        void Start(){
            status = new List<GameObject>();
            SetMenu();
        }
        /// <summary>
        /// On difficulty above 1 outside debug level 0, buttons[0] is hidden and buttons[3] and
        /// buttons[6] are linked left and right to each other, so navigation steps over the hidden
        /// button. The menu always ends non-interactive.
        /// </summary>
        void SetMenu(){
            if(GameDatas.Instance.userData.gameData.difficulty>1&&GameDatas.debugLevel==0){
                buttons[0].SetActive( false );
                Navigation nav = buttons[3].GetComponent<Button>().navigation;
                nav.selectOnLeft = buttons[6].GetComponent<Button>();
                buttons[3].GetComponent<Button>().navigation = nav;
                nav = buttons[6].GetComponent<Button>().navigation;
                nav.selectOnRight = buttons[3].GetComponent<Button>();
                buttons[6].GetComponent<Button>().navigation = nav;
            }
            ButtonInteractive( false );
        }
        /// Update is called once per frame
        void Update(){
        }
        /// <summary>
        /// Activates every button, then reruns SetMenu so the difficulty rule hides buttons[0]
        /// again.
        /// </summary>
        public void Show(){
            foreach( GameObject b in buttons ){
                 b.SetActive( true );
            }
            SetMenu();
        }
        public void Hide(){
            foreach( GameObject b in buttons ){
                 b.SetActive( false );
            }
        }
        /// <summary>
        /// Clears the marker on entries 6–11 and marks only status[target+6]; for example, target 2
        /// marks status[8]. The index is then passed on to the battle controller.
        /// </summary>
        public void SetTarget(){
            for( int i = 6; i < 12; i++ ){
                 status[i].GetComponent<StatusControl>().OffTarget();
            }
            status[target+6].GetComponent<StatusControl>().OnTarget();
            m_battleController.SetInputTarget(target);
        }
        /// <summary>
        /// e2p indexes entries 0–5 directly and p2e is shifted into 6–11. Every cursor is reset to
        /// -1 first, so only these two stay highlighted.
        /// </summary>
        public void ViewTarget( int p2e, int e2p ){ //標的になっている編成をブリンクさせる。
            for( int i = 0; i < 12; i++ ){
                 status[i].GetComponent<StatusControl>().OffTarget();
                 status[i].GetComponent<StatusControl>().SetBattleCursor(-1);
            }
            status[e2p].GetComponent<StatusControl>().OnTarget();
            status[p2e+6].GetComponent<StatusControl>().OnTarget();
        }
        /// <summary>
        /// Hiding is applied again after the interactable change because Show activates all
        /// buttons. buttons[0] is hidden under the difficulty rule and buttons[6] when the atheist
        /// flag is set.
        /// </summary>
        public void ButtonInteractive( bool sw ){
            foreach( GameObject button in buttons ){
                button.GetComponent<Button>().interactable = sw;
            }
            foreach( GameObject s in status ){
                s.GetComponent<StatusControl>().ButtonInteractive( sw );
            }
            if(GameDatas.Instance.userData.gameData.difficulty>1&&GameDatas.debugLevel==0)buttons[0].SetActive(false);
            if(GameDatas.Instance.userData.gameData.atheist)buttons[6].SetActive(false);
        }
        public void Encount(){
            Hide();
        }
        public void OnExit(coreButtonEventData b){
            if( unitViewer && unitViewer.GetComponent<UnitViewerControl>().isShow )unitViewer.GetComponent<UnitViewerControl>().HidePanel();
        }
        public void WinSkip( coreButtonEventData b ){
            Debug.Log( "勝利スキップ" );
            ButtonInteractive( false );
            commandMode = 0;
            HideButtonHelp();
            ClickSound();
            GameDatas.Instance.userData.gameData.SetWinSkip();
        }
        public void Escape( coreButtonEventData b ){
            Debug.Log( "撤退" );
            ButtonInteractive( false );
            commandMode = 1;
            HideButtonHelp();
            ClickSound();
        }
        public void Information( coreButtonEventData b ){
            Debug.Log( "師団効果情報" );
            ButtonInteractive( false );
            commandMode = 2;
            HideButtonHelp();
            ClickSound();
        }
        /// <summary>
        /// The endTacticsShow flag allows only one opening of the enemy tactics modal. Later clicks
        /// return at once, leaving the buttons as they are, until that flag is cleared.
        /// </summary>
        public void SkillEnemy( coreButtonEventData b ){ //戦術スキル
            if(m_battleController.endTacticsShow)return;
            Debug.Log( "敵戦術スキル確認" );
            ButtonInteractive( false );
            m_battleController.endTacticsShow = true;
            commandMode = 7;
            CoreModalControl.Instance.activeModal("CanvasTactics");
            HideButtonHelp();
            ClickSound();
        }
        public void SkillSet( coreButtonEventData b ){ //戦術スキル
            Debug.Log( "戦術スキル" );
            ButtonInteractive( false );
            HideButtonHelp();
            // When the Operation modal is not found, the buttons stay disabled while commandMode
            // and the sound are left unchanged.
            GameObject operation = CoreModalControl.Instance.GetModal("Operation");
            if( operation != null ){
                operation.GetComponent<OperationControl>().SetDraw(bc.battleDivision[0]);
                CoreModalControl.Instance.activeModal(operation);
                commandMode = 3;
                ClickSound();
            }
        }
        /// <summary>
        /// The battle controller's input is locked and bc.unLockFlag cleared before commandMode
        /// becomes 4.
        /// </summary>
        public void BattleStart( coreButtonEventData b ){ //戦闘開始
            m_battleController.inputMode = false;
            m_battleController.InputLock();
            Debug.Log( "戦闘開始" );
            bc.unLockFlag = false;
            ButtonInteractive( false );
            commandMode = 4;
            HideButtonHelp();
            ClickSound();
        }
        public void TacticsPlayer( coreButtonEventData b ){ //自軍側戦術スキル取り消し
            Debug.Log( "自軍側戦術スキル取り消し" );
            ButtonInteractive( false );
            commandMode = 5;
            HideTacticsHelp(0);
            CancelSound();
        }
        /// <summary>
        /// Builds the help text for formation i from the tactics entry its division points to. The
        /// first line is "Lv.", cost/100 and the name, then the comment with each ';' turned into a
        /// line break.
        /// </summary>
        public void ShowTacticsHelp(int i){
            TacticsDataSet td = GameDatas.Instance.userData.tacticsDatas[bc.battleDivision[i].tactics.index];
            string setText = string.Concat( "Lv.", td.cost/100, td.name, "\n" );
            setText += td.comment.Replace(';', '\n');
            (tacticsHelp[i].transform.Find("Text")).GetComponent<Text>().text = setText;
            tacticsHelp[i].SetActive( true );
        }
        public void HideTacticsHelp(int i){
            tacticsHelp[i].SetActive( false );
        }
        /// <summary>
        /// Creates a fresh tooltip under this object each call; HideButtonHelp destroys only the
        /// one most recently created.
        /// </summary>
        public void ShowButtonHelp(string text){
            Vector3 origin = Input.mousePosition;
            helpView = (GameObject)Instantiate(buttonHelp);
            helpView.transform.SetParent(transform);
            // The mouse x is shifted by 640 and the height is fixed at 50; for example, a mouse x
            // of 900 gives an anchored position of (260, 50).
            origin.x = (origin.x-640.0f)/10.0f * 10.0f;
            origin.y = 50.0f;
            helpView.transform.GetComponent<RectTransform>().anchoredPosition = origin;
            (helpView.transform.Find("Text")).GetComponent<Text>().text = text;
        }
        /// <summary>
        /// Unity's overloaded bool check on helpView skips Destroy when no tooltip exists or it has
        /// already been destroyed.
        /// </summary>
        public void HideButtonHelp(){
            if(helpView){
                Destroy(helpView);
            }
        }
        /// <summary>
        /// Plays only when a clip is assigned; CancelSound follows the same rule for the cancel
        /// clip.
        /// </summary>
        public void ClickSound(){
            if(click != null)SoundManager5.Instance.PlaySystem( string.Empty, click, 0.0f);
        }
        void CancelSound(){
            if(cancel != null)SoundManager5.Instance.PlaySystem( string.Empty, cancel, 0.0f);
        }
        public void TacticsEnemy( coreButtonEventData b ){ //敵の戦術Help
        }
        public override void ResetControlComponents(){
        }

        public override void SetControlComponents(){
        }
    }
}
