/*
 * Forwards UI event-system selection to a registered receiver with this object's RectTransform.
 * Set must run first; otherwise OnSelect dereferences a null receiver and throws.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// プルダウン選択時にコールバックを呼ぶ
/// </summary>
public class ObjectRectActiveReciever : MonoBehaviour, ISelectHandler
{

    private IObjectRectActiveReciever _objectRectActiveReciever;
    private RectTransform _rectTransform;

    public void Set(IObjectRectActiveReciever o)
    {
        _objectRectActiveReciever = o;

        _rectTransform = this.GetComponent<RectTransform>();
    }


    #region ISelectHandler 実装

    /// <summary>
    /// オブジェクト取得時の処理
    /// プルダウン選択時、EventSystemsの呼び出し呼び出されるコールバック
    /// </summary>
    /// <param name="eventData"></param>
    public void OnSelect(BaseEventData eventData)
    {
        _objectRectActiveReciever.SetScreenFoucas(_rectTransform);
    }

    #endregion
}
