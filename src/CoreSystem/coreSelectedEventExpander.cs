/*
 * A Selectable that remembers which item in its group was last chosen and moves focus back there.
 * Items register by GameObject name through AddSelect and report selections through SetSelect.
 * SetSelect writes the name into slot _staticCount of a static array and raises _OnSelect with the
 * item's buttonIndex. When this object is selected, OnSelect resolves a target from the stored
 * name, then SelectSelectable, then a navigation neighbour, and gives it focus through
 * CoreModalControl. The static array outlives any one instance, so a new instance with the same
 * slot index resumes the earlier choice.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreSelectedEventExpander")]
    [DisallowMultipleComponent]
    public class coreSelectedEventExpander : Selectable
    {
        /// <summary>
        /// Shared by every instance; _staticCount must be between 0 and 24 or indexing throws.
        /// </summary>
        public static string[] _backendSelects = new string[25];




        [SerializeField]
        protected coreButtonEvent _OnSelect;


        /// <summary>
        /// Slot 0 is still written by SetSelect, but GetSelectObjectBack never reads it back. Only
        /// positive counts restore a remembered item.
        /// </summary>
        [SerializeField]
        private int _staticCount = 0;

        public Selectable SelectSelectable;
        [SerializeField]
        protected PositionSide _IsDefault;
        /// <summary>
        /// Keyed by GameObject name, so two items with the same name collide and the last one
        /// registered wins.
        /// </summary>
        Dictionary<string,Selectable> _selectLists=new Dictionary<string, Selectable>();


        public void AddSelect(Selectable s)
        {
            _selectLists[s.gameObject.name]=s;

        }



        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);

            Debug.Log("_backendSelects[" + _staticCount + "]=" + _backendSelects[_staticCount]);

            // The stored name takes priority; SelectSelectable is only the fallback when nothing
            // matching is registered.
            SelectSelectable = GetSelectObjectBack(SelectSelectable);
            if (SelectSelectable == null)
            {
                SelectSelectable = ScanNavigation();
            }
            else
            {
                // A remembered item that has since been hidden is replaced by a navigation
                // neighbour.
                if (!SelectSelectable.gameObject.activeSelf)
                {
                    SelectSelectable = ScanNavigation();
                }

            }
            if (SelectSelectable!=null){
                CoreModalControl.SetfocusActiveSelect(SelectSelectable.gameObject);

            }

        }

        public IEnumerator ThrowEventInvoke()
        {
            // Waits one end-of-frame before calling Select on the remembered item.
            yield return new WaitForEndOfFrame();
          if (SelectSelectable!=null)
                SelectSelectable.Select();

        }

        public void SetSelect(GameObject s)
        {
            SetSelect(s.GetComponent<Selectable>());

        }
        public void SetSelect(Selectable s)
        {
            // Records the name first so the choice can be restored later, then raises _OnSelect.
            _backendSelects[_staticCount] = s.gameObject.name;

            SelectSelectable = s;



            SelectedEvent(SelectSelectable);
        }

        public Selectable GetSelectObjectBack(Selectable s)
        {
            // Trace: with _staticCount 2 and slot 2 holding "Item3", the Selectable registered as
            // "Item3" is returned. If that name is not registered, s is returned instead, and s
            // may be null.
            if (_staticCount > 0)
            {
                if (!string.IsNullOrEmpty(_backendSelects[_staticCount]))
                {

                    Selectable ss;
                    _selectLists.TryGetValue(_backendSelects[_staticCount], out ss);

                    return ss != null ? ss : s;
                }
                else
                {
                    return s;
                }




            }
            else
            {
                return s;
            }

        }
        public Selectable GetSelectObjectBack()
        {
            return GetSelectObjectBack(null);

        }


        public void SetSelect()
        {
            SelectedEvent(SelectSelectable);

        }

        /// <summary>
        /// Steps to the neighbour in direction p when one is linked, otherwise stays put;
        /// SelectSelectable must already be set. The event is raised even when nothing moved.
        /// </summary>
        public void SetSelect(PositionSide p)
        {
            switch (p)
            {
                case PositionSide.Up:
                    SelectSelectable = SelectSelectable.navigation.selectOnUp != null ? SelectSelectable.navigation.selectOnUp : SelectSelectable;

                    break;
                case PositionSide.Down:
                    SelectSelectable = SelectSelectable.navigation.selectOnDown != null ? SelectSelectable.navigation.selectOnDown : SelectSelectable;

                    break;
                case PositionSide.Left:
                    SelectSelectable = SelectSelectable.navigation.selectOnLeft != null ? SelectSelectable.navigation.selectOnLeft : SelectSelectable;

                    break;
                case PositionSide.Right:
                    SelectSelectable = SelectSelectable.navigation.selectOnRight != null ? SelectSelectable.navigation.selectOnRight : SelectSelectable;

                    break;


            }

            SelectedEvent(SelectSelectable);


        }
        public void SetSelectFoucs(PositionSide p)
        {
            SetSelect( p);
           CoreModalControl.SetfocusActiveSelect(SelectSelectable.gameObject);


        }

        /// <summary>
        /// Tries the neighbour named by _IsDefault first. If that is empty, it takes the first
        /// linked neighbour in the order up, down, left, right, and returns null when none is
        /// linked.
        /// </summary>
        protected Selectable ScanNavigation()
        {
            Selectable s = null;
            switch (_IsDefault)
            {
                case PositionSide.Up:
                    s = navigation.selectOnUp;
                    break;
                case PositionSide.Down:
                    s = navigation.selectOnDown;
                    break;
                case PositionSide.Left:
                    s = navigation.selectOnLeft;
                    break;
                case PositionSide.Right:
                    s = navigation.selectOnRight;
                    break;
            }

            if (s == null)
            {
                if (navigation.selectOnUp != null)
                {
                    s = navigation.selectOnUp;
                }
                else if (navigation.selectOnDown != null)
                {
                    s = navigation.selectOnDown;
                }
                else if (navigation.selectOnLeft != null)
                {
                    s = navigation.selectOnLeft;
                }
                else if (navigation.selectOnRight != null)
                {
                    s = navigation.selectOnRight;
                }



            }

            return s;


        }

        protected void SelectedEvent(Selectable s)
        {
            if (_OnSelect != null && s != null)
            {
                coreButtonEventData d = new coreButtonEventData();

                d.selectTarget = s.gameObject;

                // The target must carry a coreExpanderEventBase, because its buttonIndex is read
                // without a null check.
                d.buttonIndex = s.GetComponent<coreExpanderEventBase>().buttonIndex;

                _OnSelect.Invoke(d);
            }
        }

        public void SetSelectSelectable(Selectable s)
        {
            SelectSelectable = s;
        }
        public void SetSelectSelectable(GameObject s)
        {
            SelectSelectable = s.GetComponent<Selectable>();
        }


        /// <summary>
        /// Moves to the left neighbour, raises _OnSelect and also triggers that neighbour's click
        /// through ICallButtonEvent. Without a neighbour nothing happens. SetSelectSRight does the
        /// same to the right.
        /// </summary>
        public void SetSelectSLeft()
        {
            var s = SelectSelectable.navigation.selectOnLeft;
            if (s != null)
            {
                SelectSelectable = s;
                SelectedEvent(SelectSelectable);
                s.GetComponent<ICallButtonEvent>().ExecuteClick();

            }


        }
        public void SetSelectSRight()
        {
            var s = SelectSelectable.navigation.selectOnRight;
            if (s != null)
            {
                SelectSelectable = s;
                SelectedEvent(SelectSelectable);
                s.GetComponent<ICallButtonEvent>().ExecuteClick();
            }

        }



    }




}
