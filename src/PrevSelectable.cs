/*
 * A Selectable that, on each selection, runs the base handling and then invokes ThrowEvent at the
 * end of that frame through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("Core/ThrowSelectable")]
[DisallowMultipleComponent]
public class PrevSelectable : Selectable
{
    public static Selectable PrevSelect;

    public UnityEvent ThrowEvent;



    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnSelect(eventData);
        StartCoroutine(ThrowEventInvoke());
    }

    public IEnumerator ThrowEventInvoke()
    {
        yield return new WaitForEndOfFrame();
        ThrowEvent.Invoke();
    }
}
