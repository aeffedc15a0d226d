/*
 * Refreshes the status bar every frame once game, force and field-map data all exist. It shows
 * turn, phase, four resource counts tinted green at their limit, three map override totals, and
 * the memo text set through the static memoText, which InvestmentControl writes on open.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class StatusHandler : ComponentsBase {
	[SerializeField]
	[SetComponent("uiInfo/phase")] public valueControl phase;
	[SerializeField]
	[SetComponent("uiInfo/turn")] valueControl turn;

	[SerializeField]
	[SetComponent("uiInfo/resource{0}",4)] public valueControl[] resource;
	[SerializeField]
	[SetComponent("uiInfo/total{0}",3)] public valueControl[] total;

	[SerializeField]
	[CheckComponent("uiInfo/memoText")] valueControl _memoText;
	public static string memoText;

	DataSet.ForceData forceData {
		get { return GameDatas.Instance.userData.forceData; }
	}
	DataSet.GameData gameData {
		get { return GameDatas.Instance.userData.gameData; }
	}
	DataSet.FieldMapSaveSet fieldMap {
		get { return GameDatas.Instance.userData.fieldMap; }
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(gameData!=null && forceData!=null && fieldMap!=null) {
			// Turn shows turn plus missions, and phase shows missionClear plus one, so zero clears
			// reads 1.
			turn.Check(gameData.turn + gameData.missions);
			phase.Check(gameData.missionClear+1);
			for(int i = 0; i < 4; i ++ ) {
				resource[i].Check(forceData.resource[i].now);
				resource[i].color = forceData.resource[i].isLimit ? Color.green : Color.white;
			}
			total [0].Check (forceData.domestic.mapOverrideCount [0]);
			total [1].Check (forceData.domestic.mapOverrideCount [1]);
			// The third total reads mapOverrideCount index 3 and skips index 2.
			total [2].Check (forceData.domestic.mapOverrideCount [3]);
			// The text is assigned only when memoText differs.
			if (_memoText.text != memoText) {
				_memoText.text = memoText;
			}
		}
	}

	public void OnViewLog(coreButtonEventData e) {
		CoreModalControl.Instance.activeModal ("ViewLog");
	}
}
