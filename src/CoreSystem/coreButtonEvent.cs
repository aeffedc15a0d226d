using UnityEngine.Events;

namespace CoreSystem
{
	/// <summary>
	/// coreButtonEventData を渡すイベント
	/// </summary>
	[System.Serializable]
	public class coreButtonEvent : UnityEvent<coreButtonEventData>
	{
	}
}
