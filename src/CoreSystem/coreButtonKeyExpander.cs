/*
 * A selected button that maps raw input to Inspector-bound UnityEvents each frame while
 * isKeyEnable is set. Input comes from the Vertical and Horizontal axes and from the HomeMode,
 * ResetMode, LeftButton and RightButton buttons. Only the first matching input in a fixed priority
 * order fires. m_KeyLock then blocks every further event until no axis is past the dead zone and
 * none of the four buttons is held. Start is overridden as empty, so the base class's Start does
 * not run.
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
  /// core button key expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreButtonKeyExpander")]
  [RequireComponent(typeof(Button))]
  [DisallowMultipleComponent]
  public class coreButtonKeyExpander:coreButtonExpander
  {
    /// <summary>
    /// The parent control.
    /// </summary>
    [SerializeField] protected GameObject m_ParentControl;
    /// <summary>
    /// The onup key.
    /// </summary>
    [SerializeField] protected UnityEvent m_OnUpKey;
    /// <summary>
    /// The ondown key.
    /// </summary>
    [SerializeField] protected UnityEvent m_OnDownKey;
    /// <summary>
    /// The onleft key.
    /// </summary>
    [SerializeField] protected UnityEvent m_OnLeftKey;
    /// <summary>
    /// The onright key.
    /// </summary>
    [SerializeField] protected UnityEvent m_OnRightKey;
    /// <summary>
    /// Fired by the named input buttons; these are only checked after all four axis directions are
    /// inside the dead zone.
    /// </summary>
    [SerializeField] protected UnityEvent m_OnHomeKey;
    [SerializeField] protected UnityEvent m_OnResetKey;
    [SerializeField] protected UnityEvent m_OnLKey;
    [SerializeField] protected UnityEvent m_OnRKey;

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
        // Priority is up, down, left, right, Home, Reset, L, R. For example, pushing up while
        // holding HomeMode fires only the up event. Any input that is still held keeps the lock
        // set, so pressing a second input never fires until everything is released.
        if ( Input.GetAxisRaw("Vertical") > KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnUpKey.Invoke();
        }
        else if ( Input.GetAxisRaw("Vertical") < -KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnDownKey.Invoke();
        }
        else if ( Input.GetAxisRaw("Horizontal") < -KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnLeftKey.Invoke();
        }
        else if ( Input.GetAxisRaw("Horizontal") > KeyDeadZone )
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnRightKey.Invoke();
        }
        else if ( Input.GetButton("HomeMode"))
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnHomeKey.Invoke();
        }
        else if ( Input.GetButton("ResetMode"))
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnResetKey.Invoke();
        }
        else if ( Input.GetButton("LeftButton"))
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnLKey.Invoke();
        }
        else if ( Input.GetButton("RightButton"))
        {
          if(m_KeyLock)return;
          m_KeyLock = true;
          m_OnRKey.Invoke();
        }
        else
        {
          // Reached only with every axis within 0.1 of zero and no watched button held, which
          // rearms the next press. This happens only while the button is still selected.
          m_KeyLock = false;
        }
      }
    }


    #endregion
  }
}
