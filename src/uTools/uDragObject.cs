/*
 * Moves a UI element by pointer drag. Each OnDrag adds the drag delta to the current local
 * position and starts a 0.02 second uTweenPosition to the result. Successive drag events therefore
 * glide the element in small steps rather than jumping it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace uTools {
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
    public class uDragObject : MonoBehaviour, IDragHandler
    {
        public RectTransform target;
        private RectTransform cacheTarget
        {
            get
            {
                // With no target assigned, the component's own RectTransform is stored in target
                // and used from then on.
                if (target == null) target = GetComponent<RectTransform>();
                return target;
            }
        }
		// Use this for initialization
		void Start () {
		
		}
		void Update () {
		
		}
		public void OnDrag (PointerEventData eventData)
		{
			Vector3 pos=cacheTarget.localPosition;
			// Only x and y change; z keeps its current value.
			Vector3 ep=pos + new Vector3(eventData.delta.x, eventData.delta.y);
			uTweenPosition.Begin (gameObject, pos, ep, 0.02f);
		}
}
}
