/*
 * Forwards each pointer click on its object to an inspector-set coreButtonEvent, passing the
 * object as source, no drop target, the pointer data and buttonIndex.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
 
namespace CoreSystem
{
    // コア共通Expander(※勝手に命名しているので正しい言い方ではない)
    // クリックイベントを登録できる拡張UIクラス
    [AddComponentMenu("Core/Expander/coreEventClickExpander")]
    [DisallowMultipleComponent]
    public class coreEventClickExpander : MonoBehaviour, IPointerClickHandler {

        // インデックスの番号を登録可能
	    public int buttonIndex;

        // OnClickイベントを設定可能に
        [SerializeField]
        private coreButtonEvent m_OnClick;

        void Update() {
        }

        // クリック時に発生するイベント
        public void OnPointerClick(PointerEventData eventData) {
            m_OnClick.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
        }
    }

}
