/// <summary>
/// 再描画の通知を受ける(ControlBase.CallUpdateDrawEvent から呼ばれる)。
/// </summary>
public interface ICallUpdareDraw {
	void OnCallUpdareDraw();
}
