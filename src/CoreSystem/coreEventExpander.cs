/*
 * Forwards click, enter, exit, select and deselect on its object to five separate inspector-set
 * events, each carrying the object, no drop target and buttonIndex, with pointer data only for the
 * pointer events. Clicks and selects are also passed on to a second object, m_Throw. A coroutine
 * waits for the end of the frame and then runs the matching handler there through ExecuteEvents,
 * so that object reacts after this frame's other handlers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;
 
namespace CoreSystem
{
    // コア共通Expander(※勝手に命名しているので正しい言い方ではない)
    // 色々なイベントを登録できる拡張UIクラス
    [AddComponentMenu("Core/Expander/coreEventExpander")]
    [DisallowMultipleComponent]
    public class coreEventExpander : MonoBehaviour,
			IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler,
			ISelectHandler, IDeselectHandler 
	{

        // インデックスの番号を登録可能
	    public int buttonIndex;

		/// <summary>
		/// Receives the re-sent click and select events.
		/// </summary>
		[SerializeField]
		private GameObject m_Throw;

		[SerializeField]
		private coreButtonEvent m_OnClick;
		[SerializeField]
		private coreButtonEvent m_OnEnter;
		[SerializeField]
		private coreButtonEvent m_OnExit;
		[SerializeField]
		private coreButtonEvent m_OnSelect;
		[SerializeField]
		private coreButtonEvent m_OnDeselect;

        void Update() {
        }
		
		public void OnPointerClick(PointerEventData eventData) {
            Debug.Log("OnPointerClick");
			m_OnClick.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));

			StartCoroutine(ThrowEventInvoke<IPointerClickHandler>(m_Throw, 
												eventData, ExecuteEvents.pointerClickHandler));

		}

		public void OnPointerEnter(PointerEventData eventData) {
			m_OnEnter.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
		}

		public void OnPointerExit(PointerEventData eventData) {
			m_OnExit.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
		}

		public void OnSelect(BaseEventData eventData) {
			m_OnSelect.Invoke(new coreButtonEventData(gameObject, null, null, buttonIndex));

			// The handler on m_Throw receives null event data.
			StartCoroutine(ThrowEventInvoke<ISelectHandler>(m_Throw, null, ExecuteEvents.selectHandler));
		}

		public void OnDeselect(BaseEventData eventData) {
			m_OnDeselect.Invoke(new coreButtonEventData(gameObject, null, null, buttonIndex));
		}

		public IEnumerator ThrowEventInvoke<T>(GameObject g, PointerEventData p, ExecuteEvents.EventFunction<T> f) where T: IEventSystemHandler
		{
			// Defers the re-sent event until the current frame has finished rendering.
			yield return new UnityEngine.WaitForEndOfFrame();
			
			ExecuteEvents.Execute(g, p, f);

			Debug.Log("OnPointerClick.ThrowEventInvoke");
		}

	}


}
