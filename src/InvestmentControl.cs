/*
 * Runs the investment modal. The first open fills the list from the player's domestic data and
 * plays the open and wait cues before unlocking input. Rank-up and limit-up buttons pass a check
 * result, the target record and an exec callback to DialogFunction. Each check returns
 * string.Empty when every condition passes and a message text otherwise. Each exec deducts the
 * cost, applies the change, redraws the list and raises the modal redraw event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DataSet;

using CoreSystem;

public class InvestmentControl : ControlBaseT<InvestmentView> {

	[SerializeField]
	[SetComponent("Stage/List")]
	InvestmentListHandler _investmentListHandler;
	[SerializeField]
	AudioClip _soundSetClick;
	[SerializeField]
	AudioClip _soundCancel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void OnOpen()
	{
		StatusHandler.memoText = TextResource.Get ("scene_investment", "help01");
		// A repeated OnOpen while already shown only unlocks input and ends the event, with no
		// redraw or animation.
		if (isShow) 
		{
			OnUnlockInput ();
			EndModelEvent();
		}
		else 
		{
			_investmentListHandler.DataDaraw (_userData.forceData.domestic);
			isShow = true;
			m_ViewBase.ResetCue ();
			m_ViewBase.AddCue ("open");
			m_ViewBase.AddCue ("wait");
			// Input unlocks only after both the open and wait cues complete.
			m_ViewBase.ExecCue (() => {
				OnUnlockInputFirst();
				EndModelEvent();
				});
		}
	}

	// Override the OnClose Function
	public override void OnClose()
	{
		isShow = false;
		OnlockInput ();
		m_ViewBase.ResetCue ();
		m_ViewBase.AddCue ("close");
		m_ViewBase.AddCue ("wait");
		m_ViewBase.ExecCue (EndModelEvent);
	}
	// Override the OnKeyUpdate Function
	public override void OnKeyUpdate()
	{
	}
	public override void OnRightClick() {
		OnCloseClick (new coreButtonEventData ());
	}

	// Override the OnClick Function
	public override void OnClick() {
	}

	// Override the OnAddModal Function
	public override void OnAddModal() {
	}

	public void OnCloseClick(coreButtonEventData ev) {
		SoundManager5.Instance.PlaySystem (_soundCancel);
		CoreModalControl.Instance.restorModal (this.gameObject);
	}

	public void OnRankUp(coreButtonEventData e)
	{
		DataSet.BaseInfo mb = _userData.forceData.domestic.city [e.buttonIndex];
		SoundManager5.Instance.PlaySystem (_soundSetClick);
		DialogFunction (OnRankUpCheck(mb),mb , OnRankUpExec, "投資しますか？");
	}
	private string OnRankUpCheck(object obj)
	{
		DataSet.BaseInfo mb = (DataSet.BaseInfo)obj;
		// Example: rank 5 with rankLimit 5 fails, since 5 < 6.
		if (mb.rankLimit < mb.rank + 1) {
			return TextResource.Get ("scene_investment", "dialog001");
		}

		if( _userData.forceData.resource[mb.type[0]].now < mb.next) {
			return TextResource.Get ("scene_investment", "dialog002");
		}
		// Categories 4 and above must also hold next units of the second resource type.
		if(mb.category >= 4) {
			if( _userData.forceData.resource[mb.type[1]].now < mb.next) {
				return TextResource.Get ("scene_investment", "dialog002");
			}
		}
		return string.Empty;
	}

	void OnRankUpExec(object obj)
	{
		DataSet.BaseInfo mb = (DataSet.BaseInfo)obj;
		_userData.forceData.resource[mb.type[0]].now -= mb.next;
		if (mb.category >= 4) {
			_userData.forceData.resource [mb.type [1]].now -= mb.next;
		}
		// Rank rises only while below rankLimit, so it never passes the cap.
		if (mb.rank < mb.rankLimit)
			mb.rank ++;
		_investmentListHandler.DataDaraw (_userData.forceData.domestic);
		CoreModalControl.Instance.CallUpdateDrawEvent ();
	}

	public void OnLimitUp(coreButtonEventData e)
	{
		DataSet.ResourceData rd = _userData.forceData.resource [e.buttonIndex];
		SoundManager5.Instance.PlaySystem (_soundSetClick);
		DialogFunction (OnLimitUpCheck(rd), rd, OnLimitUpExec, TextResource.Get ("scene_investment", "dialog003"));
	}

	string OnLimitUpCheck(object obj)
	{
		DataSet.ResourceData rd = (DataSet.ResourceData)obj;
		if (rd.isLimitMax) {
			return TextResource.Get ("scene_investment", "dialog001");
		}
		// Limit raises are always paid from resource index 2, priced by the resource's current
		// limit.
		if( _userData.forceData.resource[2].now < HDDataSetDef.GetResouceLimitCost(rd.limit)) {
			return TextResource.Get ("scene_investment", "dialog002");
		}
		return string.Empty;
	}

	void OnLimitUpExec(object obj)
	{
		DataSet.ResourceData rd = (DataSet.ResourceData)obj;
		// The cost is read before SetLimitUp, so the price matches the limit the check used.
		_userData.forceData.resource [2].now -= HDDataSetDef.GetResouceLimitCost (rd.limit);
		rd.SetLimitUp ();
		_investmentListHandler.DataDaraw (_userData.forceData.domestic);
		CoreModalControl.Instance.CallUpdateDrawEvent ();
	}
}
