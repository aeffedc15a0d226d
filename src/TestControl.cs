/*
 * Drives TestView through scripted cue lists. Each test clears the queue, adds text cues and runs
 * them with a completion callback. OnTest1 locks input until the end, while OnTest2 and OnTest3
 * activate the SubCanvas1 modal first and restore the previous modal when finished. OnNext
 * releases the view's current wait. OnOpen plays the open cue only the first time.
 */
using AvgSystem;
using UnityEngine;
using UnityEngine.UI;


public class TestControl : ControlBase
{
    [SerializeField]
    private TestView m_ViewBase = null;
	void Start ()
    {
        modalControl.activeModal(gameObject);
    }
	
	void Update ()
    {
        
    }

    public void OnTest1()
    {
        // Input stays locked until ExecCue calls OnUnlockInputFirst at the end.
        OnlockInput();
        
        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("init");
        // Starts TestView's per-frame counter at 99.
        m_ViewBase.AddCue("testtime 99");
        // Test cues read "test <block> <x> <seconds>", so this moves block1 to x -300 over 1 s.
        m_ViewBase.AddCue("test block1 -300 1");
        m_ViewBase.AddCue("test block3 300 1");
        m_ViewBase.AddCue("wait");
        m_ViewBase.AddCue("test block1 300 1");
        m_ViewBase.AddCue("test block3 -300 1");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(OnUnlockInputFirst);
    }

    public void OnTest2()
    {
        // The sub-canvas modal is active while these cues run and is restored in the completion
        // callback.
        CoreModalControl.Instance.activeModal("SubCanvas1");

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("init");
        m_ViewBase.AddCue("test block1 -300 1");
        m_ViewBase.AddCue("test block3 300 1");
        m_ViewBase.AddCue("waitunlock pause");
        m_ViewBase.AddCue("test block1 300 1");
        m_ViewBase.AddCue("test block3 -300 1");
        m_ViewBase.AddCue("wait");
        m_ViewBase.ExecCue(()=> 
        {
            CoreModalControl.Instance.restorModal();
        });
    }

    public void OnTest3()
    {
        CoreModalControl.Instance.activeModal("SubCanvas1");

        m_ViewBase.ResetCue();
        m_ViewBase.AddCue("init");
        // Each testtime2 cue restarts the elapsed-time display from zero.
        m_ViewBase.AddCue("testtime2");
        m_ViewBase.AddCue("test block1 -300 1");
        m_ViewBase.AddCue("test block3 300 1");
        m_ViewBase.AddCue("wait 3");
        m_ViewBase.AddCue("testtime2");
        // Ten-second moves, so these blocks can still be in motion when the following waitunlock
        // cue is reached.
        m_ViewBase.AddCue("test block1 300 10");
        m_ViewBase.AddCue("test block3 -300 10");
        m_ViewBase.AddCue("waitunlock 10");
        m_ViewBase.AddCue("testtime2");
        m_ViewBase.AddCue("test block1 -300 10");
        m_ViewBase.AddCue("test block3 300 10");
        m_ViewBase.AddCue("waitunlock 10");
        // testend jumps the named block's tweens straight to their end positions.
        m_ViewBase.AddCue("testend block1");
        m_ViewBase.AddCue("testend block3");
        m_ViewBase.AddCue("waitunlock pause");
        m_ViewBase.AddCue("testtime2");
        m_ViewBase.AddCue("test block1 300 2");
        m_ViewBase.AddCue("test block3 -300 2");
        m_ViewBase.AddCue("wait 4");
        m_ViewBase.ExecCue(() =>
        {
            CoreModalControl.Instance.restorModal();
        });
    }

    public void OnNext()
    {
        m_ViewBase.WaitReleaser();
    }

    public override void OnOpen()
    {
        // If already shown, input is unlocked and the event ended without replaying the open
        // animation.
        if (isShow)
        {
            OnUnlockInput();
            EndModelEvent();
        }
        else
        {
            isShow = true;

            m_ViewBase.ResetCue();
            m_ViewBase.AddCue("open");
            m_ViewBase.AddCue("wait");
            m_ViewBase.ExecCue(()=>
            {
                // Input unlock and event end wait for the open animation and its wait cue to
                // finish.
                OnUnlockInputFirst();
                EndModelEvent();
            });
        }

        
    }

    public override void OnClose()
    {
        isShow = false;
        EndModelEvent();
    }

    public override void OnKeyUpdate()
    {

    }

    public override void OnRightClick()
    {

    }
}
