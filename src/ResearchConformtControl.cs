/*
 * Confirmation dialog for a research level-up. SetData puts the target cell index on the OK button
 * and draws the unit info with a message. OnExec stores the OK click event and closes the modal.
 * OnClose plays the close animation and, only after it ends, replays the stored event through
 * _exeButton. OnOpen clears the stored event, so closing by cancel or right-click replays nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class ResearchConformtControl : ControlBaseT<ResearchConformView>
{
    [SerializeField, SetComponent("Stage/info")]
    ResearchUnitInfoHandler _ResearchUnitInfoHandler = null;

    [SerializeField, SetComponent("Stage/info/okButton")]
    coreButtonExpander _okButton = null;

    [SerializeField]
    private coreButtonEvent _exeButton;

    /// <summary>
    /// Pending OK event. It is null unless OnExec ran after the last open, and it is replayed once
    /// the dialog finishes closing.
    /// </summary>
    private coreButtonEventData _onexec;

    [SerializeField]
    private AudioClip _soundCancel;

    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public override void OnOpen()
    {
        _onexec = null;
        // Reopening while shown only unlocks input. A first open queues the open and wait cues and
        // unlocks input once they finish.
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            //表示完了
            isShow = true;

            m_ViewBase.ResetCue();
            //OPEN
            m_ViewBase.AddCue("open");

            //ウエイト
            m_ViewBase.AddCue("wait");

            m_ViewBase.ExecCue(() => {

                OnUnlockInputFirst();

                EndModelEvent();

            });
        }
    }
    public override void OnClose()
    {
        //表示終了
        isShow = false;

        OnlockInput();

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("close");

        //ウエイト
        m_ViewBase.AddCue("wait");

        m_ViewBase.ExecCue(() => {

            EndModelEvent();

            // The replay happens after the close animation and EndModelEvent, so the confirmed
            // action runs once the dialog is gone.
            if(_onexec != null)
            {
                _exeButton.Invoke(_onexec);
            }
        });
    }

    public override void OnKeyUpdate()
    {
        
    }

    public override void OnRightClick()
    {
        // A right-click acts as cancel, using an empty event.
        OnCloseClick(new coreButtonEventData());
    }

    public override void OnClick()
    {
        
    }
    public override void OnAddModal()
    {
        
    }

    public void OnCloseClick(coreButtonEventData ev)
    {
        SoundManager5.Instance.PlaySystem(_soundCancel);

        CoreModalControl.Instance.restorModal(gameObject);
    }

    public void SetData(int n , UnitData u, string m)
    {
        // The OK button carries the cell index, so the event stored by OnExec still holds the cell
        // when it is replayed.
        _okButton.buttonIndex = n;
        _ResearchUnitInfoHandler.DrawData(u,m);
    }

    public void OnExec(coreButtonEventData ev)
    {
        _onexec = ev;
        CoreModalControl.Instance.restorModal(gameObject);
    }
}
