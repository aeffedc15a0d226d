/*
 * Runs the base pointer-enter handling and then passes m_SelectThrow to
 * CoreModalControl.Instance.SetSelect. Start is overridden as empty, so the base class's Start
 * never runs for this component.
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
  /// core button expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreButtonExpander")]
  [RequireComponent(typeof(Button))]
  [DisallowMultipleComponent]
  public class coreButtonExpander:coreExpanderBase<Button>
  {
    private GameObject goFocusSelect;
    [SerializeField]
    protected GameObject m_SelectThrow;

    #region UnityEngine implementation

    protected override void Start ()
    {
    }

    #endregion

    #region IPointerEnterHandler implementation

    public override void OnPointerEnter(PointerEventData eventData)
    {
      base.OnPointerEnter(eventData);

      // With nothing assigned, hovering only triggers the base behaviour.
      if(m_SelectThrow != null)
      {
        // フォーカスセレクトの更新
        CoreModalControl.Instance.SetSelect(m_SelectThrow);
      }
    }

    #endregion
  }
}
