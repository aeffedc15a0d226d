/// <summary>
/// ダンジョン設定 (no values yet)
/// </summary>
[System.Serializable]
public class DungeonOptionDataSet
{
	public void ResetValue() {
	}
}
