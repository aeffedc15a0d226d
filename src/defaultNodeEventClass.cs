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
	/// Called for every node end, after the node's Post events.
	/// </summary>
	public int OnEndNode(){
		return NORMAL;
	}
}
