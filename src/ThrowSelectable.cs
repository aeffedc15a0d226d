/*
 * A Selectable that, when selected, waits until the end of the frame and then invokes ThrowEvent,
 * so its handlers run after the selection has been handled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

[AddComponentMenu("Core/ThrowSelectable")]
[DisallowMultipleComponent]
public class ThrowSelectable : Selectable
{
	public UnityEvent ThrowEvent;
	
	/// <summary> 選択された際のアクション
	/// </summary>
	public override void OnSelect (BaseEventData eventData)
	{
		base.OnSelect (eventData);

		StartCoroutine (ThrowEventInvoke ());
	}

	public IEnumerator ThrowEventInvoke ()
	{
		yield return new WaitForEndOfFrame ();
		ThrowEvent.Invoke ();
	}
}
