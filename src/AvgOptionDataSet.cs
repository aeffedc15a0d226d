/// <summary>
/// ADV設定
/// </summary>
[System.Serializable]
public class AvgOptionDataSet
{
	// 0 = text at once
	public float textSpeeds;
	// seconds
	public float autoModeTime;
	public float windowAlpha;
	// skip unread text too
	public bool skipModeType;
	// tint read text
	public bool skipModeColor;
	// stop skip/auto at a choice
	public bool skipModeSelect;
	// stop skip/auto at a scene start
	public bool skipModeScene;
	public int sceneSkipS;
	public int sceneSkipH;
	public bool sceneSkipT;
	public bool VoiceCutEnable;
	public bool backVoiceEnable;
	public bool MoveActionEnable;
	public bool skipSwap;
	// StreamingAssets folder of the scenario files
	public string loadDataDir;
	// image folder whose backgrounds go to the CG log
	public string savedImageDir;

	public AvgOptionDataSet() {
		ResetValue();
	}

	public void ResetValue() {
		textSpeeds = 5f;
		autoModeTime = 2f;
		windowAlpha = 0.8f;
		skipModeType = false;
		skipModeColor = true;
		skipModeSelect = true;
		skipModeScene = false;
		sceneSkipS = 0;
		sceneSkipH = 0;
		sceneSkipT = false;
		VoiceCutEnable = true;
		backVoiceEnable = true;
		MoveActionEnable = true;
		skipSwap = false;
		loadDataDir = "scenario";
		savedImageDir = "advEvents";
	}
}
