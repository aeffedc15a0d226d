using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using DG.Tweening;

namespace CoreSystem
{
  /// <summary>
  /// core button drug expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/coreButtonDrugExpander")]
  [RequireComponent(typeof(coreButtonExpander))]
  [RequireComponent(typeof(CanvasGroup))]
  [DisallowMultipleComponent]
  public class coreButtonDrugExpander: coreDrugExpanderBase<coreButtonExpander,Button>,IBeginDragHandler, IDragHandler, IEndDragHandler
  {
  }
}
