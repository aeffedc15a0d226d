using System.Collections.Generic;

/// <summary>
/// マップのお知らせカットイン。QueueInfo で userData.DialogQueue に積み、isDialog が表示の許可。
/// </summary>
public class InformationCutinControl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// true の間だけお知らせを出してよい（マップの準備と会話が済んだ後）。
	/// </summary>
	public static bool isDialog = false;

	/// <summary>
	/// お知らせ 1 件。text は "文,秒,アイコン,効果音"、message は記録用の文、mode はカットインの種類（cut2, cut3）。
	/// </summary>
	[System.Serializable]
	public class CutinQueueData
	{
		public string text;
		public string message;
		public string mode;

		public CutinQueueData(string t, string m, string md)
		{
			text = t;
			message = m;
			mode = md;
		}
	}

	public static void QueueInfo(string text, string message, string mode)
	{
		GameDatas.Instance.userData.DialogQueue.Enqueue(new CutinQueueData(text, message, mode));
	}
}
