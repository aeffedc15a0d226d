using UnityEngine;
using UnityEngine.EventSystems;


namespace CoreSystem
{
  /// <summary>
  /// core drop reciever.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreDropReciever")]
  [DisallowMultipleComponent]
  public class coreDropReciever:MonoBehaviour,IDropHandler
  {
    /// <summary>
    /// The parent.
    /// </summary>
    [SerializeField]
    private coreDropMasterReciever _parent;
    /// <summary>
    /// The button index.
    /// </summary>
    public int buttonIndex = -1;

    [SerializeField]
    private coreButtonEvent m_OnDrop = new coreButtonEvent();


    /// <summary>
    /// Adds the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void AddEndDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnDrop.AddListener(ev);
    }

    /// <summary>
    /// Removes the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void RemoveEndDrag( UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      m_OnDrop.RemoveListener(ev);
    }

    /// <summary>
    /// Sets the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetEndDrag(UnityEngine.Events.UnityAction<coreButtonEventData> ev)
    {
      // RemoveAllListeners clears only listeners added from code. Listeners wired in the Inspector
      // still fire.
      m_OnDrop.RemoveAllListeners();
      m_OnDrop.AddListener(ev);
    }

    /// <summary>
    /// Sets the end drag.
    /// </summary>
    /// <param name="ev">Ev.</param>
    public void SetEndDrag( coreButtonEvent ev)
    {
      // Swaps the event object itself. Listeners added to the previous one stop receiving drops.
      m_OnDrop = ev;
    }

    /// <summary>
    /// Raises the drop event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrop(PointerEventData eventData)
    {
      // Only left-button drops count, which matches the drag side.
      if(eventData.button != PointerEventData.InputButton.Left)
        return;

      if(_parent != null)
      {
        // The drop flag is raised before the listeners run. ResetDrag runs only after they return.
        _parent.IsDroping = true;
      }

      // The dragged object comes from the parent receiver, or is null when there is none.
      // buttonIndex is -1 unless it has been set.
      m_OnDrop.Invoke(new coreButtonEventData(_parent != null ? _parent.DrugTarget : null,this.gameObject ,eventData,buttonIndex));

      if(_parent != null)
      {
        _parent.ResetDrag();
      }
    }
  }
}
