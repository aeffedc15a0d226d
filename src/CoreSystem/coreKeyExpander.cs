/*
 * Turns key input on the selected object into events. While this object is selected, holding the
 * HomeMode button fires the home event once per press, and a Submit from the event system fires
 * the submit event. Both events carry this object and the button number of the expander on the
 * same GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CoreSystem
{
	/// <summary>
	/// 選択中のオブジェクトへのキー入力(HomeMode / Submit)をイベントにする
	/// </summary>
	[AddComponentMenu("Core/Expander/coreKeyExpander")]
	[DisallowMultipleComponent]
	public class coreKeyExpander : MonoBehaviour, ISubmitHandler
	{
		[SerializeField]
		protected coreButtonEvent m_OnHome = new coreButtonEvent();
		[SerializeField]
		protected coreButtonEvent m_OnSubmit = new coreButtonEvent();

		/// <summary>
		/// 押しっぱなしで繰り返さない
		/// </summary>
		private bool m_KeyLock;

		public void SetOnHome(coreButtonEvent ev) { m_OnHome = ev; }
		public void SetOnSubmit(coreButtonEvent ev) { m_OnSubmit = ev; }
		public void ResetOnSubmit() { m_OnSubmit = new coreButtonEvent(); }

		private void Update()
		{
			// Only the currently selected object reacts, so several of these components on screen
			// do not all fire at once.
			if(EventSystem.current == null || EventSystem.current.currentSelectedGameObject != gameObject) return;

			if(Input.GetButton("HomeMode"))
			{
				// The lock is set on the first held frame and cleared on the first frame the
				// button is up, so a new event needs a release and a fresh press.
				if(m_KeyLock) return;
				m_KeyLock = true;
				m_OnHome.Invoke(GetEventData());
			}
			else
			{
				m_KeyLock = false;
			}
		}

		public void OnSubmit(BaseEventData eventData)
		{
			m_OnSubmit.Invoke(GetEventData());
		}

		/// <summary>
		/// ボタン番号は同じオブジェクトのエクスパンダーから取る
		/// </summary>
		private coreButtonEventData GetEventData()
		{
			return new coreButtonEventData(gameObject, GetComponent<coreExpanderEventBase>().buttonIndex);
		}
	}
}
