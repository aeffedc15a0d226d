/*
 * A Selectable whose OnSelect invokes a plain UnityEvent without data and does not call the base
 * OnSelect, so the Selectable's own select handling is replaced.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
 
namespace CoreSystem
{
    // コア共通Expander(※勝手に命名しているので正しい言い方ではない)
    // セレクトが当たった時のイベントを登録できる拡張UIクラス
    [AddComponentMenu("Core/Expander/coreEventSelectExpander")]
    [DisallowMultipleComponent]
    public class coreEventSelectExpander : Selectable {
        // セレクトが当たった時のイベント
        [SerializeField]
        private UnityEvent m_OnSelect;

        void Update() {
        }

        public override void OnSelect(BaseEventData eventData) {
            m_OnSelect.Invoke();
        }
	}

}
