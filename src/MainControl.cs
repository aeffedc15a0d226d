/*
 * Controls the main screen. On Start it initializes the view and activates itself as a modal. The
 * mission button plays the close cue and then returns to the root node, while the map button also
 * waits before loading the map scene. OnOpen plays the open and wait cues before unlocking input,
 * and OnClose ends the event at once without animating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using CoreSystem;
using RootManagers;

public class MainControl : ControlBase {

	[SerializeField]
	MainView				m_ViewBase;               

	public override void ResetControlComponents() {
		SetControlComponents ();
	}
	public override void SetControlComponents() {
	}
	// Use this for initialization
	void Start () {
		m_ViewBase.SetInitialize ();
		CoreModalControl.Instance.activeModal (this.gameObject);
	}
	public void onMissionDone(coreButtonEventData b) {
		m_ViewBase.ResetCue ();
		m_ViewBase.AddCue ("close");
		
		// Only the close cue is queued, so the root node is entered right after the close motion,
		// with no wait cue.
		m_ViewBase.ExecCue (onMissionDoneCallback);

	}
	public void onMissionDoneCallback() {
		RootManager.GoRootNode ();
	}
	public void onMapDone(coreButtonEventData b) {
		m_ViewBase.ResetCue ();
		m_ViewBase.AddCue ("close");
		m_ViewBase.AddCue ("wait");
		m_ViewBase.ExecCue (onMapDoneCallback);
	}
	public void onMapDoneCallback() {
		SceneManager.LoadScene ("MapScene");
	}
	
	// Update is called once per frame
	void Update () {
	}


	public override void OnOpen()
	{
		if (isShow) 
		{
			OnUnlockInput ();
			EndModelEvent();
		}
		else 
		{
			isShow = true;
			m_ViewBase.ResetCue ();
			m_ViewBase.AddCue ("open");
			m_ViewBase.AddCue ("wait");
			m_ViewBase.ExecCue (() => {
				OnUnlockInputFirst();
				EndModelEvent();
				});
		}
	}
	public override void OnClose()
	{
		isShow = false;
		EndModelEvent ();
	}
	public override void OnKeyUpdate()
	{
	}
	public override void OnRightClick() {
	}

	// Override the OnClick Function
	public override void OnClick() {
	}

	// Override the OnAddModal Function
	public override void OnAddModal() {
	}
}
