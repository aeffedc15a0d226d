/*
 * Adds drag handling to a toggle through coreDrugExpanderBase, using the coreToggleExpander and
 * Toggle on the same object; a CanvasGroup is also required.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreToggleDrugExpander")]
    [RequireComponent(typeof(coreToggleExpander))]
    [RequireComponent(typeof(CanvasGroup))]
    [DisallowMultipleComponent]
    public class coreToggleDrugExpander : coreDrugExpanderBase<coreToggleExpander, Toggle>, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
    }

}
