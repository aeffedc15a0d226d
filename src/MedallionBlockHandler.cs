/*
 * Drives one medal entry in a list. DrawData shows or hides the panel, keeps the medal record and
 * fills in its count and image. OnInfoShow passes that kept record to the info window, and the
 * left and right handlers pass on clicks tagged with this block's button index.
 */
using UnityEngine;
using CoreSystem;
using DataSet;
using UnityEngine.UI;

public class MedallionBlockHandler : ComponentsBase {

	[SerializeField, SetComponent("this")]
	private valueControl _count;
	[SerializeField, SetComponent("panel")]
	private GameObject _panel;
	[SerializeField, SetComponent("this")]
	private coreToggleExpander _toggle;

	[SerializeField, SetComponent("panel/ButtonL")]
	private Toggle _ButtonL;
	[SerializeField, SetComponent("panel/ButtonR")]
	private Toggle _ButtonR;

	[SerializeField]
	private GameObject _infoCallback;

	private MedalDataSet _data;

	[SerializeField]
	private coreButtonEvent _leftButton;
	[SerializeField]
	private coreButtonEvent _rightButton;

	void Start () {
	}

	void Update () {
	}

	public bool isActive() {
		return _panel.activeSelf;
	}

	public void SetActive(bool b) {
		_panel.SetActive (b);
	}

	/// <summary>
	/// b shows the panel and gives the toggle index n, or -1 when hidden; co picks a white or gray
	/// image. A null d still changes the panel state but keeps the earlier record and count.
	/// </summary>
	public void DrawData(int n, MedalDataSet d, int c, bool b, bool co)
	{
		SetActive (b);
		if (d == null)
			return;

		_data = d;
		_count.value1 = c;
		_count.SetImage ("mdr_" + TextResource.mode, d.image);
		if (_count.targetImage != null)
			_count.targetImage.color = co ? Color.white : Color.gray;

		if (_toggle != null)
			_toggle.buttonIndex = b ? n : -1;
	}


	public void OnInfoShow(coreButtonEventData ev)
	{
		// DrawData gives a hidden block's toggle index -1, and events carrying -1 show nothing.
		if (ev.buttonIndex == -1)
			return;
		var window = _infoCallback.GetComponent<IShowInfo>();
		if(window != null)
			window.InfomationDrawData(_data);
		
	}

	public void OnLeftButton(coreButtonEventData ev)
	{
		ev.buttonIndex = GetComponent<coreButtonExpander> ().buttonIndex;
		_leftButton.Invoke (ev);
	}
	public void OnRightButton(coreButtonEventData ev)
	{
		ev.buttonIndex = GetComponent<coreButtonExpander> ().buttonIndex;
		_rightButton.Invoke (ev);
	}

	public void SetLRReset()
	{
		_ButtonL.isOn = false;
		_ButtonR.isOn = false;
	}
}
