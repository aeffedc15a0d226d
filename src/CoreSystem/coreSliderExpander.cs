/*
 * Applies coreExpanderBase to a Slider and switches off the base's click, enter and exit handling
 * in ResetControlComponents.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreSliderExpander")]
    [RequireComponent(typeof(Slider))]

    [DisallowMultipleComponent]
    public class coreSliderExpander : coreExpanderBase<Slider> {


        public override void ResetControlComponents()
        {
            base.m_enableClick = false;

            base.m_enableEnter = false;
            base.m_enableExit = false;
        }





    }
}
