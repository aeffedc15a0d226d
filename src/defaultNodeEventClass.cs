using RootManagers;

/// <summary>
/// ノードイベント。ノードの options "Method@arg" から名前で呼ばれる。
/// </summary>
public class defaultNodeEventClass : RootManagerEvent {

	/// <summary>
	/// イベントバトルの結果（true:勝利）
	/// </summary>
	public static bool EventBattleRes = false;

	/// <summary>
	/// 回想するシーンのキー
	/// </summary>
	public static string AlbumSceneFlag = string.Empty;

	/// <summary>
	/// イベントバトルの後のノード：勝利なら分岐 "win"、敗北なら "lose" へ進む
	/// </summary>
	public int SetEventBattleResult(){
		return SetGoNode(EventBattleRes ? "win" : "lose");
	}

	/// <summary>
	/// ターン終了の後のノード：作戦の判定（MissionConditions.GetClear）で、敵本拠をすべて占領したら分岐 "clear"、
	/// ターン切れなら "over"、続くなら "next" へ進む
	/// </summary>
	public int SetMissionClearResult(){
		int clear = new Conditions.MissionConditions(GameDatas.Instance).GetClear(m_option[0]);
		return SetGoNode(clear == 1 ? "clear" : clear == -1 ? "over" : "next");
	}

	/// <summary>
	/// 回想ノード：選んだシーン（AlbumSceneFlag）のシナリオを読む（読む位置は OnEventViewShow が初めに戻す）
	/// </summary>
	public int SetAlbumSceneStarter(){
		_avgDataUser.filename = AlbumSceneFlag;
		return NORMAL;
	}

	/// <summary>
	/// Called for every node end, after the node's Post events.
	/// </summary>
	public int OnEndNode(){
		return NORMAL;
	}
}
