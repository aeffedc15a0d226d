/*
 * Goes on each item of a coreSelectedEventExpander. In Awake it registers the item's Selectable by
 * name; on selection it reports itself so the expander can remember and restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreSelectedEventReciever")]

    [DisallowMultipleComponent]
    public class coreSelectedEventReciever : MonoBehaviour, ISelectHandler
    {

        [SerializeField]
        private coreSelectedEventExpander _reciever;

        private void Awake()
        {
            if (_reciever != null)
            {
                _reciever.AddSelect(GetComponent<Selectable>());
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (_reciever != null)
            {
                var s = GetComponent<Selectable>();

                _reciever.SetSelect(s);
            }
        }

        /// <summary>
        /// Registration happens only in Awake, so a receiver assigned here later reports selections
        /// but is never added to the expander's lookup.
        /// </summary>
        public void SetReciever(coreSelectedEventExpander rc)
        {
            _reciever = rc;
        }
    }
}
