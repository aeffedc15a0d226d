/*
 * Redraws 41 medal slots from the user's force data on each redraw call. Each slot gets its medal
 * count and a sprite chosen by medal symbol and text mode, and is shown only when IsMedals reports
 * that medal.
 */
using UnityEngine;
using CoreSystem;
using DataSet;

public class MedalionListUseHandler : ComponentsBase, ICallUpdareDraw {

	//メダルリスト
	[SerializeField, SetComponent("meda{0}", 41)]
	private valueControl[] _meda;
	public GameObject ShowInfo;

	private int _standby;

	void Start () {
	}

	void Update () {
	}

	public void DataDaraw()
	{
		// Assumes _meda, medals and medalData each hold at least 41 entries.
		for (int i = 0; i < 41; i++) {
			_meda[i].value1 = _userData.forceData.medals[i];
			_meda[i].text2 = string.Empty;
			var sh = "medalion_" + TextResource.mode;
			var sp = "medalion_" + _userData.medalData[i].symbol + "_" + TextResource.mode;
			_meda[i].targetImage.sprite = BinaryLoad.LoadSpriteMultiple (sh, sp);
			_meda[i].gameObject.SetActive (_userData.forceData.IsMedals (i));
		}
	}

	public void OnCallUpdareDraw()
	{
		DataDaraw();
	}
}
