/*
 * Keeps a selected element visible inside a clipping area by moving its container. Start caches
 * the element's parent as the block and the block's parent as the viewport, so the hierarchy must
 * be element, then block, then viewport. On selection, SetScreenFoucas compares world-space
 * corners and shifts the block so the element's rectangle falls inside the viewport.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreListInnerExpander")]
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public class coreListInnerExpander : MonoBehaviour, ISelectHandler
    {
        private RectTransform _parent;

        private RectTransform _block;
        private RectTransform _target;

        // Use this for initialization
        void Start()
        {
            _block = gameObject.transform.parent.GetComponent<RectTransform>();
            _parent = _block.transform.parent.GetComponent<RectTransform>();

            _target = gameObject.GetComponent<RectTransform>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnSelect(BaseEventData eventData)
        {
            SetScreenFoucas();
        }

        public void SetScreenFoucas()
        {
            // Both references are set only in Start, so a selection before Start does nothing.
            if (_block != null && _parent != null)
            {
                Vector3[] wCorners0 = new Vector3[4];
                gameObject.GetComponent<RectTransform>().GetWorldCorners(wCorners0);
                Vector3[] wCorners1 = new Vector3[4];
                _parent.GetWorldCorners(wCorners1);

                Vector3 s = _block.transform.position;
                // GetWorldCorners puts bottom-left at index 0 and top-right at index 2. For
                // example, an element right edge at x=110 against a viewport right edge at x=100
                // moves the block 10 units left.
                s.x = wCorners0[2].x > wCorners1[2].x ? s.x - (wCorners0[2].x - wCorners1[2].x) : s.x;

                // The left-edge check runs after the right-edge check. For an element wider than
                // the viewport, the left edge therefore wins; the same holds for the bottom edge
                // on the y axis.
                s.x = wCorners0[0].x < wCorners1[0].x ? s.x + (wCorners1[0].x - wCorners0[0].x) : s.x;
                s.y = wCorners0[2].y > wCorners1[2].y ? s.y - (wCorners0[2].y - wCorners1[2].y) : s.y;

                s.y = wCorners0[0].y < wCorners1[0].y ? s.y + (wCorners1[0].y - wCorners0[0].y) : s.y;


                _block.transform.position = s;


            }
        }



    }

}
