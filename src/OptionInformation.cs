/// <summary>
/// オプション設定
/// Saved with the system data.
/// </summary>
[System.Serializable]
public class OptionInformation
{
	/// <summary>
	/// Values of defaultOption.controlerMode (0 = mouse).
	/// </summary>
	public static class keyMode
	{
		public const int Controler = 1;
	}

	public DefaultDataSet defaultOption = new DefaultDataSet();
	public AvgOptionDataSet avgOption = new AvgOptionDataSet();
	public AudioDataSet audioOption = new AudioDataSet();
	public BattleOptionDataSet battleOption = new BattleOptionDataSet();
	public DungeonOptionDataSet dungeonOption = new DungeonOptionDataSet();
}
