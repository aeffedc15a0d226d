/// <summary>
/// システム設定
/// </summary>
[System.Serializable]
public class DefaultDataSet
{
	// index into GameDatas.ScreenSizeValue
	public int windowSize;
	public int targetFrameRate;
	// OptionInformation.keyMode
	public int controlerMode;
	// confirmation dialogs
	public bool quickLoadDialog;
	public bool quickSaveDialog;
	public bool quitDialog;
	public bool sleepDialog;
	public bool battleStartDialog;
	// map drag speed
	public float movespeed;

	/// <summary>
	/// The constructor calls ResetValue, so a new instance holds the same defaults as a reset one.
	/// </summary>
	public DefaultDataSet() {
		ResetValue();
	}

	/// <summary>
	/// Defaults: index 0 and rate 0, every confirmation dialog on, and drag speed 1.
	/// </summary>
	public void ResetValue() {
		windowSize = 0;
		targetFrameRate = 0;
		controlerMode = 0;
		quickLoadDialog = true;
		quickSaveDialog = true;
		quitDialog = true;
		sleepDialog = true;
		battleStartDialog = true;
		movespeed = 1f;
	}
}
