/*
 * Modal control for the panel used alongside TestView's cues. Opening shows the panel and unlocks
 * input, and closing hides it. OnNext releases the view's wait, and right-click clicks the panel's
 * wait button.
 */
using AvgSystem;
using UnityEngine;
using UnityEngine.UI;


public class SubTestControl : ControlBase
{
    [SerializeField]
    private TestView m_ViewBase = null;
    [SerializeField, CheckComponent("Panel")]
    private GameObject m_Panel = null;

    void Start ()
    {
        // The panel starts hidden until OnOpen.
        m_Panel.SetActive(false);
    }
	
	void Update ()
    {
        
    }

    public void OnNext()
    {
        m_ViewBase.WaitReleaser();
    }

    public override void OnOpen()
    {
        isShow = true;

        m_Panel.SetActive(true);
        OnUnlockInputFirst();

        // The open event ends only after the panel is shown and input is unlocked.
        EndModelEvent();
    }

    public override void OnClose()
    {
        isShow = false;
        m_Panel.SetActive(false);
        EndModelEvent();
    }

    public override void OnKeyUpdate()
    {
        
    }

    public override void OnRightClick()
    {
        CoreModalControl.ExecuteEventClick("Panel/WaitButton");
    }
}
