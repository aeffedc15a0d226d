using System.Collections.Generic;

/// <summary>
/// 画面設定
/// screenFlag: names of the screens already visited (first-visit help).
/// </summary>
[System.Serializable]
public class DefaultScreenSet
{
	public List<string> screenFlag = new List<string>();
	public bool toAutoMedalBuy = false;
	// barrack that new units go to
	public int toBarrack = 0;

	public bool IsScreenFlag(string s) {
		return screenFlag.Contains(s);
	}

	public void AddScreenFlag(string s) {
		if (!screenFlag.Contains(s)) {
			screenFlag.Add(s);
		}
	}
}
