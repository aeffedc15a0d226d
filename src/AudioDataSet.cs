/// <summary>
/// 音量設定 (0..1)
/// </summary>
[System.Serializable]
public class AudioDataSet
{
	public float MasterVolume;
	public float BgmVolume;
	public float SystemVolume;
	public float FxVolume;
	public float VoiceVolume;
	// per-character voices
	public float[] subVoiceVolume;

	/// <summary>
	/// A new instance starts at full volume on every channel, the same state that ResetValue
	/// restores.
	/// </summary>
	public AudioDataSet() {
		ResetValue();
	}

	public void ResetValue() {
		MasterVolume = 1f;
		BgmVolume = 1f;
		SystemVolume = 1f;
		FxVolume = 1f;
		VoiceVolume = 1f;
		// Replaces any earlier per-character array with a fresh one of 20 entries, all at 1.
		subVoiceVolume = new float[20];
		for (int i = 0; i < subVoiceVolume.Length; i++) {
			subVoiceVolume[i] = 1f;
		}
	}
}
