/*
 * Builds explicit navigation links for a list of Selectables at Awake. SetNavigation drops entries
 * whose own GameObject is inactive, then passes the rest to NavigationSetters. It builds a
 * horizontal chain, a vertical chain, or a grid shaped by _row with _navigation applied to its
 * sides. For the chains, _loop supplies the wrap-around targets. Call SetNavigation again after
 * showing or hiding items so the links match what is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreNavigationSetExpander")]
    [DisallowMultipleComponent]
    public class coreNavigationSetExpander : MonoBehaviour
    {



        public enum PositionSides
        {
            Vertical,
            Horizontal,
            Matrix
        }

        [SerializeField]
        private Selectable[] _select;
        [SerializeField]
        private bool _loop;

        [SerializeField]
        private int _row;
        [SerializeField]
        private Navigation _navigation;

        [SerializeField]
        private PositionSides _selectSide = PositionSides.Horizontal;



        void Awake()
        {
            SetNavigation();


        }
        public void SetNavigation()
        {

            // The count is checked before filtering, so fewer than two active entries can still
            // reach the setters.
            if (_select.Length > 1)
            {


                // The wrap targets come from the unfiltered array, taken before inactive entries
                // are removed.
                Selectable topSelect = _loop ? _select[_select.Length - 1] : null;
                Selectable bottomSelect = _loop ? _select[0] : null;
                var newSelect = new List<Selectable>();

                foreach (var s in _select)
                {
                    // activeSelf reads only the object's own flag, so an item under an inactive
                    // parent is still included.
                    if (s.gameObject.activeSelf)
                    {
                        newSelect.Add(s);
                    }
                }

                switch (_selectSide)
                {
                    case PositionSides.Horizontal:
                        NavigationSetters.HorizontalSetter(newSelect.ToArray(), topSelect, bottomSelect);

                        break;
                    case PositionSides.Vertical:
                        NavigationSetters.VerticalSetter(newSelect.ToArray(), topSelect, bottomSelect);

                        break;

                    case PositionSides.Matrix:

                        // The Matrix layout does not use _loop; its edges come from the serialized
                        // _navigation passed to SideSetterSelectable.
                        NavigationSetters.SetterSelectable(newSelect.ToArray(), _row);
                        NavigationSetters.SideSetterSelectable(newSelect.ToArray(), _navigation, false);

                        break;

                }

            }
        }





    }
}
