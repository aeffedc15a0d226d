/*
 * Forwards each pointer entry onto its object to an inspector-set coreButtonEvent, passing the
 * object as source, no drop target, the pointer data and buttonIndex.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
 
namespace CoreSystem
{
    // コア共通Expander(※勝手に命名しているので正しい言い方ではない)
    // マウスが乗った時に発生するイベントを登録できる拡張UIクラス
    [AddComponentMenu("Core/Expander/coreEventEnterExpander")]
    [DisallowMultipleComponent]
    public class coreEventEnterExpander : MonoBehaviour, IPointerEnterHandler  {
        // インデックスの番号を登録可能
	    public int buttonIndex;

        // OnEnterイベントを設定可能に
        [SerializeField]
        private coreButtonEvent m_OnEnter;

        void Update() {
        }

        // マウスが枠内に入ると発生するイベント
        public void OnPointerEnter(PointerEventData eventData) {
            m_OnEnter.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
        }
    }

}
