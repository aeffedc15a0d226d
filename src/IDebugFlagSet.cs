/// <summary>
/// デバッグ用フラグ設定の行
/// </summary>
public interface IDebugFlagSet
{
    void SetInit(string s);
    void OnChange();
}
