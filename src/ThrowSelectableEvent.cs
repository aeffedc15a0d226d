/*
 * When selected, and when selectDirection isn't none, waits until the end of the frame and then
 * selects the neighbour set in this object's Selectable navigation for that direction, passing the
 * selection on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

[AddComponentMenu("Core/ThrowSelectableEvent")]
[DisallowMultipleComponent]
public class ThrowSelectableEvent: MonoBehaviour, ISelectHandler
{
	// Selectで次ターゲットかイベントを起動する
	// これを使用する場合はIDの間隔を一つだけにすること
	public enum SelectDirect{
		none,
		up,
		down,
		left,
		right,
	}
	public SelectDirect selectDirection = SelectDirect.none;

	public void OnSelect (BaseEventData eventData)
	{
		// With none, the object keeps the selection and nothing is started.
		if (selectDirection != SelectDirect.none) {
			StartCoroutine (ThrowEventInvoke ());
		}
	}

	private IEnumerator ThrowEventInvoke ()
	{
		// Waiting lets the current select event finish before another object is selected.
		yield return new WaitForEndOfFrame ();
		
		Debug.Log ("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);

		Selectable s = gameObject.GetComponent <Selectable>();

		// Without a Selectable nothing happens. A direction with no navigation target set throws.
		if (s != null) {
			switch (selectDirection) {
			case SelectDirect.up:
				Debug.Log ("ThrowEventInvoke.selectOnUp= " + s.navigation.selectOnUp);
				Debug.Log ("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);
				s.navigation.selectOnUp.Select ();
				Debug.Log ("ThrowEventInvoke.currentSelectedGameObject= " + EventSystem.current.currentSelectedGameObject);
				break;
			case SelectDirect.down:
				s.navigation.selectOnDown.Select ();
				break;
			case SelectDirect.left:
				s.navigation.selectOnLeft.Select ();
				break;
			case SelectDirect.right:
				s.navigation.selectOnRight.Select ();
				break;
			}
		}
	}
}
