/*
 * Carries the data for a button event: the selected object, an optional drop target, the pointer
 * data and a button number. The three constructors fill none, two or all four fields, and unset
 * fields stay null or 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CoreSystem
{
	/// <summary>
	/// ボタンイベントの引数
	/// </summary>
	[System.Serializable]
	public class coreButtonEventData
	{
		public GameObject selectTarget;
		public GameObject selectTargetDrop;
		public PointerEventData eventData;
		public int buttonIndex;

		public coreButtonEventData()
		{
		}

		public coreButtonEventData(GameObject selectTarget, int buttonIndex)
		{
			this.selectTarget = selectTarget;
			this.buttonIndex = buttonIndex;
		}

		public coreButtonEventData(GameObject selectTarget, GameObject selectTargetDrop, PointerEventData eventData, int buttonIndex)
		{
			this.selectTarget = selectTarget;
			this.selectTargetDrop = selectTargetDrop;
			this.eventData = eventData;
			this.buttonIndex = buttonIndex;
		}
	}
}
