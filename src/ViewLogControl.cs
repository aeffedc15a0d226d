/*
 * Controls the log modal, which lists the active log lines in up to 20 text slots. Start registers
 * the modal and initializes its view. OnOpen fills the text before playing the "open" and "wait"
 * cues, and OnClose locks input and plays "close" and "wait". The HomeMode button, right clicks
 * and close buttons all restore the modal.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewLogControl : ControlBaseT<ViewLogView>
{
	[SerializeField][SetComponent("Panel/log/logText{0}/Text",20)]
	private Text[] _Text;
	
	// Use this for initialization
	void Start ()
	{

		CoreModalControl.Instance.addModal (gameObject);
		
		m_ViewBase.SetInitialize ();
		
	}
	
	public void OnCloseDone (CoreSystem.coreButtonEventData b)
	{
		CoreModalControl.Instance.restorModal (gameObject);
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public override void OnOpen ()
	{
		if (isShow) {
			OnUnlockInput ();
			EndModelEvent ();
		} else {
			
			DrawList ();
			
			isShow = true;

			m_ViewBase.ResetCue ();
			m_ViewBase.AddCue ("open");
			m_ViewBase.AddCue ("wait");
			m_ViewBase.ExecCue (delegate {
				OnUnlockInputFirst ();
				EndModelEvent ();
			});
		}
	}
	
	public override void OnClose ()
	{
		OnlockInput ();
		isShow = false;
		
		m_ViewBase.ResetCue ();
		m_ViewBase.AddCue ("close");
		m_ViewBase.AddCue ("wait");
		m_ViewBase.ExecCue (delegate {
			EndModelEvent ();
		});
	}
	
	public override void OnKeyUpdate ()
	{
		
		if (Input.GetButtonDown ("HomeMode")) {
			// The key follows the same path as a right click.
			OnRightClick ();
		}
		
	}
	
	public override void OnRightClick ()
	{
		CoreModalControl.Instance.restorModal (gameObject);
	}
	
	public override void OnClick ()
	{}
	
	public override void OnAddModal ()
	{
		
	}
	
	private void DrawList ()
	{
		int listMax = _userData.activeLogControl.Count;
		
		for (int k = 0; k < _Text.Length; k++) {
			if (k < listMax) {
				// Slots past the log count are hidden, and log lines past the 20th are not shown.
				_Text [k].text = _userData.activeLogControl.ActiveLog [k];
			}
			
			_Text [k].gameObject.SetActive (k < listMax);
		}
	}
}
