/*
 * Applies the shared coreExpanderBase behaviour to a Scrollbar and adds nothing of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreScrollbarExpander")]
    [RequireComponent(typeof(Scrollbar))]
    [DisallowMultipleComponent]
    public class coreScrollbarExpander : coreExpanderBase<Scrollbar>
    {

    }
}
