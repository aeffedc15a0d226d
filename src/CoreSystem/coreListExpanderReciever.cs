/*
 * Forwards UI selection from this object to a coreListExpander. Set stores the expander and caches
 * the RectTransform, so nothing is forwarded until Set has been called. When this object is
 * selected, OnSelect passes its own Selectable to the expander's SetSelect. GetSelectDirection
 * resolves selectDirection to the matching navigation neighbour. ThrowEventInvoke calls the
 * expander's SetDataUpperEvent with that direction one end-of-frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreListExpanderReciever")]
    [DisallowMultipleComponent]
    public class coreListExpanderReciever : MonoBehaviour, ISelectHandler
    {
        private coreListExpander _reciever;

        private RectTransform _rectTransform;
        public coreListExpander.SelectDirect selectDirection;
        public int listIndex=-1;
        public void Set(coreListExpander o)
        {
            _reciever = o;

            _rectTransform = GetComponent<RectTransform>();
        }

        public void OnSelect(BaseEventData eventData)
        {
            // The reference stays null until Set runs, so a selection before then is dropped.
            if (_reciever!=null)
            {
                var s = GetComponent<Selectable>();

                _reciever.SetSelect(s);
            }

        }



        private Selectable GetSelectDirection(Selectable s)
        {
            if (s == null)
            {
                return null;
            }
            switch (selectDirection)
            {
                case coreListExpander.SelectDirect.up:
                    return s.navigation.selectOnUp;
                case coreListExpander.SelectDirect.down:
                    return s.navigation.selectOnDown;
                case coreListExpander.SelectDirect.left:
                    return s.navigation.selectOnLeft;
                case coreListExpander.SelectDirect.right:
                    return s.navigation.selectOnRight;
                // For any value other than the four directions, the Selectable passed in is
                // returned unchanged.
                default:
                    return s;
            }
        }

        IEnumerator ThrowEventInvoke(Selectable sc)
        {
            // Defers SetDataUpperEvent until the current frame has finished rendering.
            yield return new WaitForEndOfFrame();
            _reciever.SetDataUpperEvent(selectDirection);


        }





    }


}
