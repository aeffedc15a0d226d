using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using System.Linq;
using DG.Tweening;

namespace CoreSystem
{
  /// <summary>
  /// core drug expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreDrugExpander")]
  [DisallowMultipleComponent]
  public class coreDrugExpander: MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
  {
    #region enum

    /// <summary>
    /// Lock type.
    /// </summary>
    public enum LockType{
      /// <summary>
      /// The none.
      /// </summary>
      none,
      /// <summary>
      /// The vertical.
      /// </summary>
      vertical,
      /// <summary>
      /// The horizontal.
      /// </summary>
      horizontal,
    }


    #endregion

    /// <summary>
    /// マウスドラッグの判定を行うボタンTarget.
    /// </summary>
    [SerializeField] private Selectable m_ButtonTarget;

    /// <summary>
    /// 初期座標.
    /// </summary>
    private Vector2 m_startPos;
    /// <summary>
    /// マウス座標.
    /// </summary>
    private Vector2 m_pointer;
    /// <summary>
    /// True while a drag accepted by OnBeginDrag is in progress.
    /// </summary>
    private bool m_dragging;
    /// <summary>
    /// 元の親.
    /// </summary>
    Transform _ParentBack;

    //　拖拽の制限条件
    [SerializeField] private LockType m_dragLockType;

    /// <summary>
    /// While this area is active, no new drag can start. The dragged object is reparented under it
    /// and kept within its bounds. It must carry coreDropMasterReciever.
    /// </summary>
    [SerializeField] private GameObject _DropTarget;

    /// <summary>
    /// When true, the object's position snaps to the pointer instead of keeping the offset from
    /// where it was grabbed.
    /// </summary>
    [SerializeField] private bool m_CenterPos;

    [SerializeField]
    private coreButtonEvent m_OnBeginDrag = new coreButtonEvent();

    [SerializeField]
    private coreButtonEvent m_OnDrag = new coreButtonEvent();

    [SerializeField]
    private coreButtonEvent m_OnEndDrag = new coreButtonEvent();

    [SerializeField]
    private bool m_enableDrag = true;


    /// <summary>
    /// When true, the object returns to the recorded start position. When false, it goes to
    /// anchoredPosition zero under the restored parent.
    /// </summary>
    [SerializeField]
    private bool m_retrunPos = true;

    public LockType dragLockType
    {
      get{return m_dragLockType;}
      set{ m_dragLockType = value ;}
    }


    //////////////////////////////////////////////////
    /// アクセス準備
    //////////////////////////////////////////////////

    /// <summary>
    /// Adds the begin drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void AddBeginDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnBeginDrag.AddListener(ev);
    }

    /// <summary>
    /// Removes the begin drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void RemoveBeginDrag( UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnBeginDrag.RemoveListener(ev);
    }

    /// <summary>
    /// Sets the begin drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetBeginDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnBeginDrag.RemoveAllListeners();
      m_OnBeginDrag.AddListener(ev);
    }

    /// <summary>
    /// Sets the begin drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetBeginDrag( coreButtonEvent ev)
    {
      m_OnBeginDrag = ev;
    }

    //////////////////////////////////////////////////
    /// アクセス準備
    //////////////////////////////////////////////////

    /// <summary>
    /// Adds the drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void AddDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnDrag.AddListener(ev);
    }

    /// <summary>
    /// Removes the drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void RemoveDrag( UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnDrag.RemoveListener(ev);
    }

    /// <summary>
    /// Sets the drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnDrag.RemoveAllListeners();
      m_OnDrag.AddListener(ev);
    }

    /// <summary>
    /// Sets the drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetDrag( coreButtonEvent ev)
    {
      m_OnDrag = ev;
    }

    //////////////////////////////////////////////////
    /// アクセス準備
    //////////////////////////////////////////////////

    /// <summary>
    /// Adds the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void AddEndDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnEndDrag.AddListener(ev);
    }

    /// <summary>
    /// Removes the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void RemoveEndDrag( UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnEndDrag.RemoveListener(ev);
    }

    /// <summary>
    /// Sets the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetEndDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnEndDrag.RemoveAllListeners();
      m_OnEndDrag.AddListener(ev);
    }

    /// <summary>
    /// Sets the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetEndDrag( coreButtonEvent ev)
    {
      m_OnEndDrag = ev;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CoreSystem.coreDrugExpander"/> enable drag.
    /// </summary>
    /// <value><c>true</c> if enable drag; otherwise, <c>false</c>.</value>
    public bool enableDrag
    {
      get{return m_enableDrag;}
      set{ m_enableDrag = value ;}
    }

    public bool retrunPos
    {
      get{return m_retrunPos;}
      set{ m_retrunPos = value ;}
    }

    public bool centerPos
    {
      get{return m_CenterPos;}
      set{ m_CenterPos = value ;}
    }

    /// <summary>
    /// Both the start of a drag and each drag step stop when the target is inactive or not
    /// interactable.
    /// </summary>
    public bool GetTargetEnabled()
    {
      return m_ButtonTarget.IsActive() && m_ButtonTarget.IsInteractable();
    }

    #region IBeginDragHandler implementation

    /// <summary>
    /// Raises the begin drag event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
      if(!enableDrag)
      {
        return;
      }

      // Refuses to start while the drop area is already active.
      if(_DropTarget!=null && _DropTarget.activeSelf)
      {
        return;
      }

      Debug.Log("eventData.button= "+ eventData.button);

      if(eventData.button != PointerEventData.InputButton.Left)
        return;

      if(!GetTargetEnabled())
      {
        return;
      }

      CoreModalControl.SetTouch();
      m_dragging = true;

      if(_DropTarget!=null)
      {
        _DropTarget.SetActive(true);
        _DropTarget.GetComponent<coreDropMasterReciever>().SetDrugTarget(this.gameObject);
      }
      m_pointer = new Vector2();

      // Grab offset. Pressed at (500,300) with the object at (480,310) gives (20,-10), so the
      // object does not jump to the pointer. Pointer positions are in screen pixels.
      m_pointer.x = eventData.pressPosition.x - transform.position.x;
      m_pointer.y = eventData.pressPosition.y - transform.position.y;

      // Lets raycasts pass through the dragged object, so a receiver underneath gets OnDrop and
      // the end event can see it. ResetPosision turns this back on.
      GetComponent<CanvasGroup>().blocksRaycasts = false;

      RectTransform targetPos = GetComponent<RectTransform>();

      if(_DropTarget!=null)
      {
        // Moving the object under the drop area draws it over the area's contents. _ParentBack is
        // where it is restored to afterwards.
        transform.SetParent(_DropTarget.transform);
      }
      else
      {
        // A high sibling index puts the object last among its siblings when there are fewer than
        // 100, so it draws over them.
        transform.SetSiblingIndex(99);
      }

      m_OnBeginDrag.Invoke(new coreButtonEventData(this.gameObject,null ,eventData,-1));
    }

    #endregion

    #region IEndDragHandler implementation

    /// <summary>
    /// Raises the end drag event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEndDrag(PointerEventData eventData)
    {
      if(!enableDrag)
      {
        return;
      }

      if(eventData.button != PointerEventData.InputButton.Left)
        return;

      if(!m_dragging)
      {
        return;
      }
      m_dragging = false;

      // The target is whatever the pointer's raycast hit, and may be null. Listeners run before
      // the reset, so they still see the dropped position.
      m_OnEndDrag.Invoke(new coreButtonEventData(this.gameObject,eventData.pointerCurrentRaycast.gameObject,eventData,-1));

      ResetPosision();
    }

    /// <summary>
    /// Resets the posision.
    /// </summary>
    public void ResetPosision()
    {
      // Returns the object to the parent recorded in Awake or by SetPrentTarget, then overwrites
      // its position.
      transform.SetParent(_ParentBack);
      if(m_retrunPos)
      {
        GetComponent<RectTransform>().anchoredPosition = m_startPos;
      }
      else
      {
        GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
      }
      GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    #endregion

    #region IDragHandler implementation

    /// <summary>
    /// Raises the drag event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrag(PointerEventData eventData)
    {

      if(!enableDrag)
      {
        return;
      }

      if(eventData.button != PointerEventData.InputButton.Left)
        return;

      if(!GetTargetEnabled())
      {
        return;
      }

      if(!m_dragging)
      {
        return;
      }

      //  拖拽位置調整
      Vector3 m_pos = transform.position;
      // A locked axis keeps its current value: vertical moves only y, horizontal moves only x.
      // With no lock and offset (20,-10), a pointer at (600,400) gives (580,410).
      switch(dragLockType)
      {
        case LockType.none:
        {
          if(m_CenterPos)
          {
            m_pos.x = eventData.position.x;
            m_pos.y = eventData.position.y;
          }
          else
          {
            m_pos.x = eventData.position.x - m_pointer.x;
            m_pos.y = eventData.position.y - m_pointer.y;
          }
        }
          break;
        case LockType.vertical:
        {
          if(m_CenterPos)
          {
            m_pos.y = eventData.position.y;
          }
          else
          {
            m_pos.y = eventData.position.y - m_pointer.y;
          }
        }
          break;
        case LockType.horizontal:
        {
          if(m_CenterPos)
          {
            m_pos.x = eventData.position.x;
          }
          else
          {
            m_pos.x = eventData.position.x - m_pointer.x;
          }
        }
          break;
      }

      // Applied before clamping, so the clamp corrects the pointer-following position.
      transform.position = m_pos;

      // パレットの可動範囲調整
      if(_DropTarget != null)
      {
        // Clamps the object inside the drop area. If the object is larger than the area on an
        // axis, both corrections apply and partly cancel each other.
        Vector3 p = transform.position;

        //「パレットの四隅の座標」を取得
        Vector3[] penC = new Vector3[4];
        GetComponent<RectTransform>().GetWorldCorners(penC);

        Vector3[] dropC = new Vector3[4];
        _DropTarget.GetComponent<RectTransform>().GetWorldCorners(dropC);

        // GetWorldCorners fills bottom-left at index 0 and top-right at index 2. A left edge at 90
        // against an area edge at 100 shifts the object by +10.
        p.x += penC[0].x < dropC[0].x ? dropC[0].x - penC[0].x
        : 0;

        p.x -= penC[2].x > dropC[2].x ? penC[2].x - dropC[2].x
        : 0;

        // y
        p.y += penC[0].y < dropC[0].y ? dropC[0].y - penC[0].y
        : 0;

        p.y -= penC[2].y > dropC[2].y ? penC[2].y - dropC[2].y
        : 0;

        // 変更結果を反映
        transform.position = p;
      }

      // Fires after clamping, so listeners see the final position.
      m_OnDrag.Invoke(new coreButtonEventData(this.gameObject,null ,eventData,-1));
    }

    #endregion

    /// <summary>.
    /// Gets the drop game object.
    /// </summary>
    /// <returns>The drop game object.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="tar">Target.</param>
    [Obsolete]
    public static GameObject GetDropGameObject(List<GameObject> obj, GameObject tar)
    {
      // Returns tar when the list contains it, otherwise null.
      return obj.FirstOrDefault(a => a.Equals( tar ));
    }

    /// <summary>
    /// Gets the drop game object.
    /// </summary>
    /// <returns>The drop game object.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="tar">Target.</param>
    [Obsolete]
    public static GameObject GetDropGameObject(GameObject[] obj, GameObject tar)
    {
      return GetDropGameObject(new List<GameObject>(obj), tar);
    }

    /// <summary>
    /// Gets the drop game object.
    /// </summary>
    /// <returns>The drop game object.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="tar">Tar.</param>
    [Obsolete]
    public static GameObject GetDropGameObject(GameObject obj, GameObject tar)
    {
      bool f = obj.Equals( tar );
      return f ? obj: null;
    }

    /// <summary>
    /// Sets the target.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void SetDropTarget(GameObject obj)
    {
      // A null argument keeps the current drop area, but the start position is recorded again
      // either way. Call this once the object is at its home position.
      if(obj != null)
      {
        _DropTarget = obj;
      }
      m_startPos = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
    }

    /// <summary>
    /// Sets the target.
    /// </summary>
    /// <param name="p">T.</param>
    public void SetPrentTarget(Transform p)
    {
      _ParentBack = p;
    }

    #region ステータス機能

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake(){
      // The home position and parent are captured here. Layout changes after Awake need
      // SetDropTarget or SetPrentTarget to update them.
      m_startPos = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
      _ParentBack = transform.parent;
    }

    #endregion
  }
}
