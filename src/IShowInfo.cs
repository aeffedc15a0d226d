/// <summary>
/// 情報パネル。データを渡して描画、または直前のデータで再描画する。
/// </summary>
public interface IShowInfo {
	void InfomationDrawData();
	void InfomationDrawData(object u);
}
