/// <summary>
/// 戦闘設定
/// </summary>
[System.Serializable]
public class BattleOptionDataSet
{
	public bool clickWait;
	public float batttleSpeed;
	public float batttleMoved;
	public bool voice;
	public bool cutIn;
	public bool particle;
	// 0 = always, 1 = skip seen, 2 = never
	public int script;

	/// <summary>
	/// A new instance starts from ResetValue: speeds at 1, voice, cut-ins and particles on, click
	/// wait off, and battle scripts shown always (0).
	/// </summary>
	public BattleOptionDataSet() {
		ResetValue();
	}

	public void ResetValue() {
		clickWait = false;
		batttleSpeed = 1f;
		batttleMoved = 1f;
		voice = true;
		cutIn = true;
		particle = true;
		script = 0;
	}
}
