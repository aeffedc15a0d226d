/*
 * While this button is the EventSystem's selected object and isKeyEnable is set, raw Vertical and
 * Horizontal axis input is turned each frame into a click on one of four configured objects
 * through CoreModalControl.ExecuteEventClick. m_KeyLock makes one push produce one click: it is
 * set on the first frame past the dead zone and cleared only when both axes are back inside it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using DG.Tweening;

namespace CoreSystem
{
  /// <summary>
  /// core button key button expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreButtonKeyButtonExpander")]
  [RequireComponent(typeof(Button))]
  [DisallowMultipleComponent]
  public class coreButtonKeyButtonExpander:coreButtonExpander
  {
    /// <summary>
    /// The parent control.
    /// </summary>
    [SerializeField] protected GameObject m_ParentControl;
    /// <summary>
    /// The onup key.
    /// </summary>
    [SerializeField] protected GameObject m_OnUpKey;
    /// <summary>
    /// The ondown key.
    /// </summary>
    [SerializeField] protected GameObject m_OnDownKey;
    /// <summary>
    /// The onright key.
    /// </summary>
    [SerializeField] protected GameObject m_OnRightKey;
    /// <summary>
    /// The onleft key.
    /// </summary>
    [SerializeField] protected GameObject m_OnLeftKey;

    /// <summary>
    /// The m_ key lock.
    /// </summary>
    bool m_KeyLock;
    /// <summary>
    /// キー操作を有効にする.
    /// </summary>
    public bool isKeyEnable = true;
    /// <summary>
    /// キーデッドゾーン.
    /// </summary>
    private float KeyDeadZone = 0.1f;

    #region UnityEngine implementation

    /// <summary>
    /// Left empty, so the base Start logic is not run.
    /// </summary>
    protected override void Start ()
    {
    }

    private void Update()
    {
      if(isKeyEnable)
      {
        OnKeyCheck();
      }
    }

    public void OnKeyCheck()
    {
      if(EventSystem.current.currentSelectedGameObject == gameObject)
      {
        // Vertical is tested first, so a diagonal push fires only up or down. With the 0.1 dead
        // zone, a raw value of 0.05 is ignored and 0.5 fires.
        if ( Input.GetAxisRaw("Vertical") > KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          CoreModalControl.ExecuteEventClick(m_OnUpKey);
        }
        else if ( Input.GetAxisRaw("Vertical") < -KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          CoreModalControl.ExecuteEventClick(m_OnDownKey);
        }  else if ( Input.GetAxisRaw("Horizontal") > KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          CoreModalControl.ExecuteEventClick(m_OnRightKey);
        }
        else if ( Input.GetAxisRaw("Horizontal") < -KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          CoreModalControl.ExecuteEventClick(m_OnLeftKey);
        }

        else
        {
          // This runs only while this button is selected. If the selection moves away while the
          // stick is held, the lock stays set until this button is selected again with the axes
          // neutral.
          m_KeyLock = false;
        }
      }
    }

    #endregion
  }
}
