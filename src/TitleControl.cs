/*
 * Title screen control. Each menu handler locks input. Most then play a close cue and, in the
 * completion callback, set AvgDataControl.sceneRecollectionMode and load a scene or start game
 * loading. The debug object is visible only in debug builds. OnOpen plays the open animation only
 * on the first open. OnAddModal turns off the home buttons of the option and save/load modals
 * before activating this modal, and OnLoadShow opens the save/load modal in Load mode.
 */
using AvgSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleControl : ControlBaseT<TitleView>
{
    [SerializeField,SetComponent("Debug")]
    private GameObject _Debug = null;

    public override void ResetControlComponents()
    {
        SetControlComponents();
    }

    public override void SetControlComponents()
    {
    }

    #region Callback
    void Awake()
    {
        // Set in Awake, so debug visibility is decided before the first frame.
        _Debug.SetActive(Debug.isDebugBuild);
    }

    void Start ()
    {

    }

    void Update ()
    {
    }

    public void onInitStart()
    {
        OnlockInput();
        m_ViewBase.ResetCue();
        // Plays start, wait and stop, and only then starts game loading with recollection mode
        // off.
        m_ViewBase.AddCue(new string[] { "start", "wait", "stop" });
        m_ViewBase.ExecCue(()=>{
            Debug.Log("start.root");
            AvgDataControl.sceneRecollectionMode = false;
            GameDatas.Instance.loadProcessStart();
        });
    }

    public void onDebugStart()
    {
        OnlockInput();
        Debug.Log("start.root");
        AvgDataControl.sceneRecollectionMode = false;
        // The node id is written before the scene load, so RootManagerStart starts from node 3.
        GameDatas.Instance.rootManagerSave.currentNode.id = 3;
        SceneManager.LoadScene("RootManagerStart");
    }

    public void onDebugEdit()
    {
        OnlockInput();
        Debug.Log("debug.root");
        AvgDataControl.sceneRecollectionMode = false;
        SceneManager.LoadScene("DebugScene");
    }

    public void onSceneRecollection()
    {
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            Debug.Log("start.root");
            // Recollection mode is switched on only by this path and the tutorial path. The other
            // starts switch it off.
            AvgDataControl.sceneRecollectionMode = true;
            SceneManager.LoadScene("ExtraCgScene");
        });
    }

    public void onSceneTutorial()
    {
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            Debug.Log("start.root");
            AvgDataControl.sceneRecollectionMode = true;
            // The tutorial runs with recollection mode on, starting RootManagerStart from node
            // 410.
            GameDatas.Instance.rootManagerSave.currentNode.id = 410;
            SceneManager.LoadScene("RootManagerStart");
        });
    }
    public void onSceneTrophy()
    {
        OnlockInput();
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(() => {
            SceneManager.LoadScene("TrophyScene");
        });
    }

    public void onQuit()
    {
        Application.Quit();
    }
	#endregion

    public void Show()
    {

    }

    protected void ShowEnd()
    {

    }

    public void Hide()
    {

    }

    protected void HideEnd()
    {

    }

    /// <summary>
    /// ユーザープリセットをロード
    /// </summary>
    public void OnInitSaveSave()
    {
        Debug.Log("init Save...startuser");
        // User data is reset before the initial save, so the save writes the reset values.
        GameDatas.Instance.userData.OnDataReset();
        GameDatas.Instance.saveInitUserDatas();
    }

    public override void OnOpen()
    {
        // Pages are reset on every open, including when the screen is already shown.
        ExtraSceneControl.ResetPages();

        if (isShow)
        {
            // Already shown: input is unlocked and the event ended without replaying the open cue.
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            isShow = true;
            m_ViewBase.ResetCue();
            m_ViewBase.AddCue(new string[] { "open", "wait" });
            m_ViewBase.ExecCue(()=> {
                OnUnlockInputFirst();
                EndModelEvent();
            });
        }
        
        
    }

    public override void OnClose()
    {
        isShow = false;
        // Input stays locked after closing, and OnOpen's unlock calls release it again.
        OnlockInput();
        EndModelEvent();
    }
    
    public override void OnKeyUpdate()
    {
    }

    public override void OnRightClick()
    {
    }

    public override void OnClick()
    {
    }

    public override void OnAddModal()
    {
        AvgDataControl.sceneRecollectionMode = false;
        GameObject modal = CoreModalControl.Instance.GetModal("OptionScene");
        // GetModal may return null. Each modal whose GetModal result is null is skipped.
        if(modal!= null)
        {
            modal.GetComponent<OptionControl>().SetHomeButton(false);
        }
        modal= CoreModalControl.Instance.GetModal("SaveLoad");
        if (modal != null)
        {
            modal.GetComponent<SaveLoadControl>().SetHomeButton(false);
        }
        m_ViewBase.SetInitialize(null);
        CoreModalControl.Instance.activeModal(gameObject);
    }
    public void OnLoadShow(CoreSystem.coreButtonEventData ev)
    {
        GameObject modal = CoreModalControl.Instance.GetModal("SaveLoad");
        if (modal != null)
        {
            // The mode is set before activation, so the save/load modal opens in Load mode.
            modal.GetComponent<SaveLoadControl>().setMode(SaveLoadControl.ModeType.Load);
            CoreModalControl.Instance.activeModal(modal);
        }
    }

}
