/*
 * Lets a UI element be dragged with the left pointer button. On begin drag it records the target's
 * anchored position and the pointer's offset from the target, stops the target blocking raycasts,
 * and reparents it under the object named by the static DrugPlane when one is found. Each drag
 * event moves the target, optionally along one axis only, clamped to the screen. End drag stores
 * the object under the pointer in coreExpanderEventBase.selectTargetDrop, restores the parent,
 * fires listeners and then resets the position. The static coreExpanderEventBase.selectTarget, set
 * in begin drag and cleared in end drag, gates the other two handlers, so they only act inside a
 * started drag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace CoreSystem
{
	/// <summary>
	/// コア共通UI-ドラックエクスパンダーBase 
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class coreDrugExpanderBase<T, X> : UIBehaviour ,IBeginDragHandler, IDragHandler, IEndDragHandler 
	 where T : coreExpanderBase<X> where X : Selectable
	{
		/// <summary>
		/// With none both axes follow the pointer, with vertical only y changes, and with
		/// horizontal only x changes; the other axis keeps the target's current value.
		/// </summary>
		public enum LockType { none, vertical, horizontal };

		/// <summary>
		/// The Selectable inside this expander must be active and interactable, or each drag
		/// handler returns early.
		/// </summary>
		[SerializeField]
		protected T m_ButtonTarget = null;
		
		public T                ButtonTarget        { get { return m_ButtonTarget; } }
	
		/// <summary>
		/// Passed as the index in every coreButtonEventData this component raises.
		/// </summary>
		public int ButtonIndex;

		/// <summary>
		/// The object actually moved; begin and end drag fetch both a RectTransform and a
		/// CanvasGroup from it.
		/// </summary>
		[SerializeField]
		protected GameObject		m_dragTarget	= null;
		public GameObject			dragTarget		{ get { return m_dragTarget; } set { m_dragTarget = value; } }
		/// <summary>
		/// Anchored position at drag start, put back at drag end when retrunPos is true.
		/// </summary>
		protected Vector2			m_startPos;
		protected Vector2			m_ancPos;
		/// <summary>
		/// Press position minus target position, subtracted during drag so the grab point stays
		/// under the pointer: a press at (300, 200) on a target at (280, 190) gives (20, 10), and a
		/// later pointer at (400, 250) puts the target at (380, 240).
		/// </summary>
		protected Vector2			m_pointer;
		[SerializeField]
		protected LockType			m_dragLockType = LockType.none;
		public LockType				dragLockType { get { return m_dragLockType; } set { m_dragLockType = value; } }

		[SerializeField]
		protected coreButtonEvent	m_OnBeginDrag = new coreButtonEvent();
		[SerializeField]
		protected coreButtonEvent	m_OnDrag = new coreButtonEvent();
		[SerializeField]
		protected coreButtonEvent	m_OnEndDrag = new coreButtonEvent();
	
		public void AddBeginDrag(UnityAction<coreButtonEventData> ev) { m_OnBeginDrag.AddListener(ev); }
		public void RemoveBeginDrag(UnityAction<coreButtonEventData> ev) { m_OnBeginDrag.RemoveListener(ev); }
		/// <summary>
		/// Replacing the event object drops any listeners added through AddBeginDrag; the same
		/// holds for SetDrag and SetEndDrag.
		/// </summary>
		public void SetBeginDrag(coreButtonEvent ev) { m_OnBeginDrag = ev; }
	
		public void AddDrag(UnityAction<coreButtonEventData> ev) { m_OnDrag.AddListener(ev); }
		public void RemoveDrag(UnityAction<coreButtonEventData> ev) { m_OnDrag.RemoveListener(ev); }
		public void SetDrag(coreButtonEvent ev) { m_OnDrag = ev; }

		public void AddEndDrag(UnityAction<coreButtonEventData> ev) { m_OnEndDrag.AddListener(ev); }
		public void RemoveEndDrag(UnityAction<coreButtonEventData> ev) { m_OnEndDrag.RemoveListener(ev); }
		public void SetEndDrag(coreButtonEvent ev) { m_OnEndDrag = ev; }

		/// <summary>
		/// No drag starts while this is false.
		/// </summary>
		[SerializeField]
		protected bool        m_enableDrag;
		public bool        enableDrag { get { return m_enableDrag; } set { m_enableDrag = value; } }

		/// <summary>
		/// When false, the anchored position is set to zero after a drop instead of the start
		/// position.
		/// </summary>
		[SerializeField]
		private bool m_retrunPos = true;
		public bool retrunPos      { get { return m_retrunPos; } set { m_retrunPos = value; } }

		/// <summary>
		/// When true, the offset is ignored and the target's position jumps to the pointer.
		/// </summary>
		[SerializeField]
		private bool m_CenterPos = false;
		public bool centerPos      { get { return m_CenterPos; } set { m_CenterPos = value; } }

		/// <summary>
		/// Static fields of a generic class are shared per constructed type, so every instance with
		/// the same T and X reads the same name.
		/// </summary>
		public static string DrugPlane;
		/// <summary>
		/// Parent saved at drag start so end drag can put the target back.
		/// </summary>
		protected Transform m_DrugPlaneBack;

		public void OnBeginDrag(PointerEventData eventData) {
			if(eventData.button != PointerEventData.InputButton.Left) return;
			// If any check fails, selectTarget is not set, so the later drag and end-drag events
			// do nothing but the raycast and selection resets.
			if(m_ButtonTarget.ButtonTarget.IsActive()==false || m_ButtonTarget.ButtonTarget.IsInteractable()==false || enableDrag == false) return;
			if(m_dragTarget.activeSelf == false) return;
			
			coreExpanderEventBase.selectTarget = gameObject;
			
			m_startPos = m_dragTarget.GetComponent<RectTransform>().anchoredPosition;
	        m_pointer.x = eventData.pressPosition.x - m_dragTarget.transform.position.x;
	        m_pointer.y = eventData.pressPosition.y - m_dragTarget.transform.position.y;
			
			// With raycasts passing through the dragged object, pointerCurrentRaycast reports what
			// lies beneath it, which end drag uses as the drop.
			m_dragTarget.GetComponent<CanvasGroup>().blocksRaycasts = false;

			Debug.Log("OnBeginDrag("+m_dragTarget+":"+m_pointer.x+"x"+m_pointer.y);
			
			RectTransform rectTransform = m_dragTarget.GetComponent<RectTransform>();
			// Saved before any reparenting so it is the original parent.
			m_DrugPlaneBack = m_dragTarget.transform.parent;
			// When no object has this name, the target keeps its parent and only its sibling order
			// changes.
			GameObject obj = GameObject.Find(coreDrugExpanderBase<T, X>.DrugPlane);
			if(obj != null) 
			{
				m_dragTarget.transform.SetParent(obj.transform);
			}
			else 
			{
				// Later siblings are drawn over earlier ones, so this raises the target among its
				// siblings.
				m_dragTarget.transform.SetSiblingIndex(99);
			}

			m_OnBeginDrag.Invoke(new coreButtonEventData(gameObject, null, eventData, ButtonIndex));
		}
		
		public void OnEndDrag(PointerEventData eventData) {
			if(eventData.button != PointerEventData.InputButton.Left) return;
			if(m_ButtonTarget.IsActive()==false || m_ButtonTarget.ButtonTarget.IsInteractable()==false || enableDrag == false) return;

			// Only a drag that began through OnBeginDrag gets drop handling.
			if(coreExpanderEventBase.selectTarget != null)
			{
				// Null when nothing under the pointer takes raycasts.
				GameObject tmp = eventData.pointerCurrentRaycast.gameObject;
				
				Debug.Log("OnEndDrag= "+ coreExpanderEventBase.selectTarget + ":" +eventData.position.x + "," + eventData.position.y + "->" + tmp);

				coreExpanderEventBase.selectTargetDrop = tmp;

				// The parent is restored only when a plane name is set; if the lookup failed, the
				// saved parent is already the current one.
				if(!string.IsNullOrEmpty(coreDrugExpanderBase<T, X>.DrugPlane))
				{
					m_dragTarget.transform.SetParent(m_DrugPlaneBack);
				}

				// Listeners run after the parent is restored but before the position reset, so
				// they still see the dropped position.
				m_OnEndDrag.Invoke(new coreButtonEventData(coreExpanderEventBase.selectTarget, coreExpanderEventBase.selectTargetDrop, eventData, ButtonIndex));
				
				if(m_retrunPos)
				{
					m_dragTarget.GetComponent<RectTransform>().anchoredPosition = m_startPos;
				}
				else
				{
					m_dragTarget.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
				}

				// Clearing it ends the drag, so later drag events return early.
				coreExpanderEventBase.selectTarget = null;
			}

			// Re-enables raycasts on the drag target's CanvasGroup, which is the one turned off at
			// drag start.
			m_dragTarget.GetComponent<CanvasGroup>().blocksRaycasts = true; 
			
			// Clears the selection and the button's override sprite so it does not keep a
			// highlighted or pressed look after the drop.
			if(EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(null);
				m_ButtonTarget.ButtonTarget.image.overrideSprite = null;

			}
            
		}


		public void OnDrag(PointerEventData eventData) {
			if(eventData.button != PointerEventData.InputButton.Left) return;
			if(m_ButtonTarget.IsActive()==false || m_ButtonTarget.ButtonTarget.IsInteractable()==false || enableDrag == false) return;
			if(coreExpanderEventBase.selectTarget == null) return;
			

			
			// Starting from the current position keeps the locked axis where it is.
			float px = m_dragTarget.transform.position.x;
			float py = m_dragTarget.transform.position.y;
			
			switch (dragLockType) {
				case LockType.none:
					if(m_CenterPos == true)
					{
						px = eventData.position.x;
						py = eventData.position.y;	
					}
					else
					{
						px = eventData.position.x - m_pointer.x;
						py = eventData.position.y - m_pointer.y;
					}
				break;
				
				case LockType.vertical:
					if(m_CenterPos == true)
					{
						py = eventData.position.y;	
					}
					else
					{
						py = eventData.position.y - m_pointer.y;
					}
				break;
				
				case LockType.horizontal:
					if(m_CenterPos == true)
					{
						px = eventData.position.x;	
					}
					else
					{
						px = eventData.position.x - m_pointer.x;
					}
					break;
				
			}

			// Clamped to the current screen-space area; for example on a 1280 by 720 screen a
			// pointer at (1500, -20) places the target at (1280, 0).
			if(px < 0) px = 0;
			if(px > Screen.width) px = Screen.width;
			if(py < 0) py = 0;
			if(py > Screen.height) py = Screen.height;

			
			// Sets the world position, while the start position was recorded as an anchored
			// position.
			m_dragTarget.transform.position = new Vector2(px, py);

			// Drag listeners get the object currently under the pointer on each move.
			GameObject obj = eventData.pointerCurrentRaycast.gameObject;
			
			m_OnDrag.Invoke(new coreButtonEventData(gameObject, obj, eventData, ButtonIndex));
		}
		
		/// <summary>
		/// Returns the first list entry equal to tar, or null when none matches.
		/// </summary>
		public static GameObject GetDropGameObject(List<GameObject> obj, GameObject tar) {
			return obj.FirstOrDefault(a => a.Equals(tar));
		}
		/// <summary>
		/// Copies the array into a list and searches it the same way.
		/// </summary>
		public static GameObject GetDropGameObject(GameObject[] obj, GameObject tar) {
			return coreDrugExpanderBase<T, X>.GetDropGameObject(new List<GameObject>(obj),tar);
		}
		/// <summary>
		/// Returns obj when it equals tar, otherwise null.
		/// </summary>
		public static GameObject GetDropGameObject(GameObject obj, GameObject tar) {
			bool a = obj.Equals(tar);
			return a ? obj : null;
		}
		/// <summary>
		/// Matches against the drop recorded in the event data, which end drag fills from the
		/// raycast.
		/// </summary>
		public static GameObject GetDropGameObject(List<GameObject> obj, coreButtonEventData ev) {
			return obj.FirstOrDefault(a => a.Equals(ev.selectTargetDrop));
		}
		public static GameObject GetDropGameObject(GameObject obj, coreButtonEventData ev) {
			bool a = obj.Equals(ev.selectTargetDrop);
			return a ? obj : null;
		}
	}
	
		/// <summary>
		/// コア共通UI-ドラッグ可能な表示単位制御スクリプト
		/// </summary>
		[RequireComponent(typeof(Button))]
		public class coreDrugUnitExpander : coreDrugExpander
		{
	}

}
