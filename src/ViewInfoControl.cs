/*
 * Controls the info modal that shows the clear list, unit rankings and mission summary. Start
 * registers it with CoreModalControl and initializes the view. OnOpen fills the three panels, then
 * plays the "open" and "wait" cues before unlocking input; OnClose locks input and plays "close"
 * and "wait". Close buttons and right clicks both call restorModal.
 */
using UnityEngine;

public class ViewInfoControl : ControlBaseT<ViewInfoView>
{
	[SerializeField][SetComponent("Panel/clear")]
	private ViewClearListHandler m_ViewClearListHandler;
	[SerializeField][SetComponent("Panel/ranking")]
	private ViewRankHandler m_ViewRankHandler;
	[SerializeField][SetComponent("Panel/infomini")]
	private MissionInfoHandler m_MissionInfoHandler;
	
	[SerializeField]
	private AudioClip _soundCancel;
	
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
		// A panel that is already shown skips the redraw and the animation and only ends the
		// event.
		if (isShow) {
			OnUnlockInput ();
			EndModelEvent ();
		} else {
			isShow = true;
			
			m_ViewClearListHandler.DrawList ();
			m_ViewRankHandler.DrawList ();
			
			m_MissionInfoHandler.DrawList (GameDatas.Instance.userData.gameData.missionData);
			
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
		
		CoreSystem.SoundManager5.Instance.PlaySystem(_soundCancel);
		
		// Input is locked before the close cues run, and their callback only ends the event.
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
	{}
	
	public override void OnRightClick ()
	{
		CoreModalControl.Instance.restorModal (gameObject);
	}
	
	public override void OnClick ()
	{}
	
	public override void OnAddModal ()
	{
		
	}
	
}
